using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Contact item</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class ContactItem
    {
        /// <summary>Contact alias</summary>
        [DataMember]
        public string alias { get; set; }

        /// <summary>Contact email</summary>
        [DataMember]
        public string email { get; set; }

    }

    /// <summary>Contact list result</summary>
    [DataContract]
    [DoNotInstrument]
    public class ContactListRep : ErrorRep
    {

        /// <summary>Contact list</summary>
        [DataMember]
        public List<ContactItem> list { get; set; }

    }
}
