using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Bfl test response</summary>
    [DataContract]
    [MessageInspector]
    public class ExitBflTestRep : ErrorRep
    {
        /// <summary>Bfl result</summary>
        [DataMember]
        public string result { get; set; }
    }
}
