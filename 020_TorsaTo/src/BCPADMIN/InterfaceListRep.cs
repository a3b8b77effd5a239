using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Interface list result</summary>
    [DataContract]
    [DoNotInstrument]
    public class InterfaceListRep : ErrorRep
    {

        /// <summary>List of contract interface</summary>
        [DataMember]
        public string[] list { get; set; }

    }

}
