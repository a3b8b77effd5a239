using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Server message item</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class ServerMessageItem
    {

        /// <summary>Server message alias</summary>
        [DataMember]
        public string alias { get; set; }

        /// <summary>Server message address</summary>
        [DataMember]
        public string address { get; set; }

        /// <summary>Server message port</summary>
        [DataMember]
        public string port { get; set; }

        /// <summary>
        /// Server login. This reply mirrors SaveServerMessageReq except for secret, which has no
        /// member here, so the client secret is never sent back. Port stays a string, as in the
        /// request, and uses the same field names.
        /// </summary>
        [DataMember]
        public string login { get; set; }

        /// <summary>Server message pwd</summary>
        [DataMember]
        public string pwd { get; set; }

        /// <summary>Server message security</summary>
        [DataMember]
        public string security { get; set; }

        /// <summary>Server message auth</summary>
        [DataMember]
        public string auth { get; set; }

        /// <summary>Server message protocol</summary>
        [DataMember]
        public string protocol { get; set; }

        /// <summary>Server message client id</summary>
        [DataMember]
        public string clientid { get; set; }

        /// <summary>Server message tenant id</summary>
        [DataMember]
        public string tenantid { get; set; }
    }

    /// <summary>Server message list result</summary>
    [DataContract]
    [DoNotInstrument]
    public class ServerMessageListRep : ErrorRep
    {

        /// <summary>List of server message items</summary>
        [DataMember]
        public List<ServerMessageItem> list { get; set; }
    }
}
