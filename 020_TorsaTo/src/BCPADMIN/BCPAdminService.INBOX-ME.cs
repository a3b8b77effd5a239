/*
 * Describes inbox messages, their attached files, and assignment of a file to a contract. Messages
 * are named by request references in the form R, 6 digits, hyphen, 6 digits, hyphen, 3 digits. One
 * reference leads to a list of attached files, and each file's guid is the key for fetching its
 * content or assigning it. Assignment choices come as a partner, service and client tree for one
 * protocol, whose codes fit the optional fields of AdmInboxAssignReq.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>
    /// id is an unrestricted string here, while the delete and attached-file requests limit ids to
    /// the R reference pattern.
    /// </summary>
    public class AdmInboxListItem
    {
        public string id { get; set; }

        public string priority { get; set; }

        public string criteria { get; set; }

        public string date { get; set; }

        public string sender { get; set; }

        public string reference { get; set; }

        public string protocol { get; set; }

        public string subject { get; set; }
    }

    public class AdmInboxListRep : ErrorRep
    {
        public List<AdmInboxListItem> list { get; set; }
    }


    public class AdmInboxListDeleteReq
    {
        /// <summary>
        /// The anchored pattern needs exactly 18 characters: "R241128-114057-648" passes, while
        /// "R241128-114057-64" fails. The error text ties 1000 to a maximum item count.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementRegularExpression("^R[0-9]{6}-[0-9]{6}-[0-9]{3}$", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new string[] { "R241128-114057-648" }, Required = true, Description = "job request list")]
        public string[] ids { get; set; }
    }

    public class AdmInboxAttachedFileListReq
    {
        /// <summary>
        /// A single reference, checked with the same anchored pattern as AdmInboxListDeleteReq.ids.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression("^R[0-9]{6}-[0-9]{6}-[0-9]{3}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "R241128-114057-648", Required = true, Description = "job request list")]
        public string id { get; set; }
    }

    /// <summary>
    /// The guid here is the value that AdmInboxAttachedFileReq and AdmInboxAssignReq accept to name
    /// one file.
    /// </summary>
    public class AdmInboxAttachedFileItem
    {
        public string request { get; set; }

        public string id { get; set; }

        public string filename { get; set; }

        public string partner { get; set; }

        public string service { get; set; }

        public string client { get; set; }

        public string guid { get; set; }
    }

    public class AdmInboxAttachedFileListRep : ErrorRep
    {
        public List<AdmInboxAttachedFileItem> list { get; set; }
    }

    public class AdmInboxAttachedFileReq
    {
        /// <summary>
        /// Accepts 32 hex digits grouped 8-4-4-4-12, with each hyphen and each surrounding brace
        /// optional. Both "3d07895c-f925-4e64-93c6-ba19e3d1cb23" and the same 32 digits without
        /// hyphens pass.
        /// </summary>
        [Required]
        [DataMember]
        [RegularExpression("^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "3d07895c-f925-4e64-93c6-ba19e3d1cb23", Required = true, Description = "guid of file")]
        public string guid { get; set; }
    }

    public class AdmInboxAttachedFileRep : ErrorRep
    {
        public string filecontent { get; set; }
    }


    /// <summary>
    /// The contract selection tree has partners holding services, which hold clients, all as codes.
    /// It has no protocol level, unlike AdmComJobPartnerItem; the protocol is set by
    /// AssignContractSelectionReq instead.
    /// </summary>
    public class AssignContractSelectionClientItem
    {
        public string code { get; set; }
    }
    public class AssignContractSelectionServiceItem
    {
        public string code { get; set; }

        public List<AssignContractSelectionClientItem> clients { get; set; }
    }
    public class AssignContractSelectionPartnerItem
    {
        public string code { get; set; }

        public List<AssignContractSelectionServiceItem> services { get; set; }
    }

    public class AssignContractSelectionListRep : ErrorRep
    {
        public List<AssignContractSelectionPartnerItem> list { get; set; }
    }

    public class AssignContractSelectionReq
    {
        [Required]
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]        
        public string protocol { get; set; }
    }

    /// <summary>
    /// Only protocol and guid are Required. Partner, service and client pass when null, but when
    /// given they follow the same patterns as the partner, service and client fields of
    /// AdmComJobListFilter.
    /// </summary>
    public class AdmInboxAssignReq
    {
        [Required]
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]        
        public string protocol { get; set; }        

        [Required]
        [DataMember]
        [RegularExpression("^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "3d07895c-f925-4e64-93c6-ba19e3d1cb23", Required = true, Description = "guid of file")]
        public string guid { get; set; }        

        [DataMember]
        [RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Partner alias")]
        public string partner { get; set; }

        [DataMember]
        [RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "VIR_160", Required = false, Description = "Service alias")]
        public string service { get; set; }

        [DataMember]
        [RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Client alias")]
        public string client { get; set; }
    }

}
