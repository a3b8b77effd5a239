/*
 * Describes the exit-monitor list request and reply, and a request to delete rows. The list
 * request has no members, the reply returns ExitMonItem rows, and deletion names rows by their
 * integer id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    public class ExitMonListReq
    {        
    }

    public class ExitMonItem
    {
        public int id { get; set; }

        public string code { get; set; }

        public string type { get; set; }

        public string label { get; set; }

        public string date { get; set; }

        public string machine { get; set; }

        public string session { get; set; }

        public string connection { get; set; }

        public string reference { get; set; }

        public string partner { get; set; }

        public string service { get; set; }

        public string client { get; set; }

        public string protocol { get; set; }

        public string extref { get; set; }
    }

    public class ExitMonListRep : ErrorRep
    {
        public List<ExitMonItem> list { get; set; }
    }


    public class ExitMonListDeleteReq
    {
        /// <summary>
        /// Required fails only on a null list, so an empty list passes. The Swagger example is
        /// written as a string, while the member is a List&lt;int&gt;.
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "[1,23,45]", Required = true, Description = "Exit job ref. list")]
        public List<int> ids { get; set; }
    }

}
