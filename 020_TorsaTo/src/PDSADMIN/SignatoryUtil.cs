/*
 * Declares the data that the admin service exchanges for signatories, signatory groups and RSSP
 * entries. This covers list, create, update, get and delete requests, and replies that inherit
 * ErrorRep. Requests carry SwaggerWcf attributes for the API description and DataAnnotations or
 * library attributes for lengths, ranges and allowed values, while several reply and parameter
 * types are plain public fields with no limits. Create and update share SignatoryDataParams under
 * a member written @params, because params is a C# keyword. The get-data reply returns the same
 * certificate, alert and ebics content but reports the password only as the flag haspwd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// Signatory data param in signatory get request
    /// </summary>
    public class SignatoryGrpListReq
    {
        /// <summary>
        /// filter is optional, and its type SignatoryGrpFilter is shared with SignatoryGrpParams.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Required = false, Description = "Data filter")]
        public SignatoryGrpFilter filter { get; set; }
        /// <summary>
        /// CODE is the only accepted sort column, and the initializer already sets it.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "CODE", Required = false, Description = "Sorted column : CODE (default)")]
        [EnsureElementInList(new string[] { "CODE" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string sortedColumn { get; set; } = "CODE";
        /// <summary>
        /// The initializer sets DESC when no order is sent.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string sortOrder { get; set; } = "DESC";
        /// <summary>
        /// These are the same inclusive bounds as the log list: pageSize runs from 1 to 1000, and
        /// currentPage from 1 to 100000.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        public int pageSize { get; set; } = 1000;
        [DataMember]
        [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        public int currentPage { get; set; } = 1;
    }
    /// <summary>
    /// Ebics id data param in signatory create/update request
    /// </summary>
    public class SignatoryIdEbics
    {
        /// <summary>
        /// All five identifiers are required and length-capped: partner, service and client at 8,
        /// iduser at 35 and certif at 256. "BANK01" (6 characters) fits and "BANK00001" (9) fails,
        /// and Required also rejects an empty or whitespace-only string.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "BANK01", Required = true, Description = "Partner")]
        [Required]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string partner { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "SCT03", Required = true, Description = "Service")]
        [Required]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string service { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "CLIENT01", Required = true, Description = "Client")]
        [Required]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string client { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "CN01", Required = true, Description = "Certificate")]
        [Required]
        [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string certif { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "IDUSER01", Required = true, Description = "Id user")]
        [Required]
        [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string iduser { get; set; }
    }

    /// <summary>
    /// Carries the same five identifiers as SignatoryIdEbics plus time, auth and encrypt, all
    /// strings with no validation attributes, and it is the type used for the ebics lists in
    /// SignatoryDataParams and SignatoryGetDataRep.
    /// </summary>
    public class SignatoryIdEbicsItem
    {
        public string partner { get; set; }
        public string service { get; set; }
        public string client { get; set; }
        public string certif { get; set; }
        public string iduser { get; set; }
        public string time { get; set; }
        public string auth { get; set; }
        public string encrypt { get; set; }
    }
    /// <summary>
    /// Signatory data params in signatory create/update request
    /// </summary>
    public class SignatoryDataParams
    {
        /// <summary>
        /// certif holds CertInfo entries, each pairing a cn with an rssp value.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "CN01", Required = false, Description = "Certificate")]
        public List<CertInfo> certif { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Required = false, Description = "Certificate expiration alert")]
        public bool expiralert { get; set; }
        /// <summary>
        /// expirdays accepts 0 to 999 inclusive, so 0 passes and 1000 fails, and as an int it is 0
        /// when absent.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "30", Required = false, Description = "Certificate expiration alert days")]
        [Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        public int expirdays { get; set; }
        /// <summary>
        /// password is optional and capped at 128 characters, and a null password passes
        /// StringLength.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "a", Required = false, Description = "Password")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string password { get; set; }
        /// <summary>
        /// ebics entries are SignatoryIdEbicsItem, which carries no length or required limits of
        /// its own.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Required = false, Description = "Id Ebics data")]
        public List<SignatoryIdEbicsItem> ebics { get; set; }
    }
    /// <summary>
    /// Signatory data params in signatory create request
    /// </summary>
    public class SignatoryCreateReq
    {
        /// <summary>
        /// code is required and at most 128 characters, and Required also rejects an empty or
        /// whitespace-only code.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "SIGN1", Required = true, Description = "Signatury code")]
        [Required]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string code { get; set; }

        /// <summary>
        /// The @ prefix lets the keyword params serve as the member name, and Required here rejects
        /// a missing block but does not itself check the members inside it.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Required = true, Description = "Signatory Data")]
        [Required]
        public SignatoryDataParams @params { get; set; }
    }
    /// <summary>
    /// Signatory data params in signatory update request
    /// </summary>
    public class SignatoryUpdateReq
    {
        /// <summary>
        /// Same shape and limits as SignatoryCreateReq, so the two requests differ only by type.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "SIGN1", Required = true, Description = "Signatury code")]
        [Required]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string code { get; set; }

        [DataMember]
        [SwaggerWcfProperty(Required = true, Description = "Signatory Data")]
        [Required]
        public SignatoryDataParams @params { get; set; }

    }

    /// <summary>
    /// Signatory params in signatory get data request
    /// </summary>
    public class SignatoryGetDataReq
    {
        /// <summary>
        /// Names one signatory by code, with the same required, 128-character limit as create and
        /// update.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "SIGN1", Required = true, Description = "Signatury code")]
        [Required]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string code { get; set; }
    }
    /// <summary>
    /// Filter
    /// </summary>
    public class SignatoryFilter
    {
        /// <summary>
        /// A public field with no limits, and findsigncode is the only criterion.
        /// </summary>
        public string findsigncode;
    }

    /// <summary>
    /// Signatory params
    /// </summary>
    public class SignatoryParams
    {
        /// <summary>
        /// Unlike the request types, these are public fields with no initializers or range
        /// attributes, so pageSize and currentPage are 0 and sortOrder is null unless set.
        /// </summary>
        public string sortedColumn;
        public string sortOrder;
        public int pageSize;
        public int currentPage;
        public SignatoryFilter filter;
    }
    
    /// <summary>
    /// Signatory
    /// </summary>
    public class Signatory
    {
        /// <summary>
        /// Every member is a string, nbcertif and nbidebics included.
        /// </summary>
        public string code;
        public string nbcertif;
        public string motdepasse;
        public string nbidebics;
    }
    /// <summary>
    /// User
    /// </summary>
    public class Utilisateur
    {
        /// <summary>
        /// A user as carried in SignatoryDataRep.userslist: a name and a description.
        /// </summary>
        public string name;
        public string description;
    }
    /// <summary>
    /// Signatory
    /// </summary>
    public class SignatoryDel
    {
        /// <summary>
        /// Three unconstrained string fields, where partner and client share names with
        /// SignatoryIdEbicsItem and protocol has no counterpart there.
        /// </summary>
        public string partner;
        public string protocol;
        public string client;
    }

    /// <summary>
    /// Liste de résultat signatory
    /// </summary>
    public class SignatoryListRep : ErrorRep
    {
        public int totalRecords;
        public List<Signatory> signatorylist;
    }
    /// <summary>
    /// Signatory group params
    /// </summary>
    public class SignatoryGrpParams
    {
        /// <summary>
        /// Field-only mirror of SignatoryGrpListReq without its initializers, so an unset sortOrder
        /// is null rather than DESC.
        /// </summary>
        public string sortedColumn;
        public string sortOrder;
        public int pageSize;
        public int currentPage;
        public SignatoryGrpFilter filter;
    }
    /// <summary>
    /// Signer Group infos
    /// </summary>
    public class SignerGrp
    {
        /// <summary>
        /// Used inside SignatoryGrp.signers, and code is required and up to 128 characters.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "SIGN1", Required = true, Description = "Signatury code")]
        [Required]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string code { get; set; }
        /// <summary>
        /// typesec is an int, so Required cannot fail on it, and an omitted value is 0.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "2", Required = false, Description = "Security type -> 0:*, 1:X509 certificates, 2:Password ")]
        [Required]
        [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
        public int typesec { get; set; }
        /// <summary>
        /// id is optional and capped at 128 characters, and null passes.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "SIGN1", Required = false, Description = "Signatury code")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string id { get; set; }
    }
    /// <summary>
    /// Signatory infos
    /// </summary>
    public class SignatoryGrp
    {
        /// <summary>
        /// A group name with its signers, both public fields without limits.
        /// </summary>
        public string name;
        public List<SignerGrp> signers;
    }
    /// <summary>
    /// Signatory group list rep
    /// </summary>
    public class SignatoryGrpListRep : ErrorRep
    {
        public int totalRecords;
        public List<SignatoryGrp> signatorygrplist;
    }

    /// <summary>
    /// Signatory data rep
    /// </summary>
    public class SignatoryDataRep : ErrorRep
    {
        /// <summary>
        /// Four lists: users as Utilisateur name and description pairs, and srvclist, clientlist
        /// and partnerlist as plain strings.
        /// </summary>
        public List<Utilisateur> userslist;
        public List<string> srvclist;
        public List<string> clientlist;
        public List<string> partnerlist;
    }

    /// <summary>
    /// Signatory create rep
    /// </summary>
    public class SignatoryCreateRep : ErrorRep
    {
    }
    /// <summary>
    /// Signatory update rep
    /// </summary>
    public class SignatoryUpdateRep : ErrorRep
    {
    }

    /// <summary>
    /// Information of certificate
    /// </summary>
    public class CertInfo
    {
        /// <summary>
        /// Both members are unconstrained strings, so a certificate entry sent in
        /// SignatoryDataParams is not length-checked by this type.
        /// </summary>
        public string cn { get; set; }
        public string rssp { get; set; }
    }

    /// <summary>
    /// Infos RSSP
    /// </summary>
    public class RSSPInfo
    {
        /// <summary>
        /// One alias and url pair as listed in AdmRSSPListRep.
        /// </summary>
        public string alias { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// ADM RSSP List rep
    /// </summary>
    public class AdmRSSPListRep : ErrorRep
    {
        public List<RSSPInfo> list { get; set; }
    }

    /// <summary>
    /// ADM RSSP Save req
    /// </summary>
    public class SaveAdmRSSPReq
    {
        /// <summary>
        /// alias is required, non-empty and at most 30 characters, so "RSSP 1" (6 characters, space
        /// included) fits.
        /// </summary>
        [Required]
        [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "RSSP 1", Required = true, Description = "RSSP alias")]
        public string alias { get; set; }
        /// <summary>
        /// url is only length-checked, up to 512 characters, and no pattern attribute is applied to
        /// it.
        /// </summary>
        [Required]
        [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "https://RSSP1", Required = true, Description = "RSSP base url")]
        public string url { get; set; }
    }

    /// <summary>
    /// Delete req
    /// </summary>
    public class DeleteAdmRSSPListReq
    {
        /// <summary>
        /// EnsureElementMaxSize receives 50, which its message names as the per-element length
        /// limit, and Required rejects a null list.
        /// </summary>
        [Required]
        [EnsureElementMaxSize(50, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = new string[] { "RSSP 1", "RSSP 2" }, Required = true, Description = "RSSP (aliases) to delete")]
        public List<string> aliases { get; set; }
    }

    /// <summary>
    /// ADM SIGNATORY Tenant List rep
    /// </summary>
    public class AdmSignatoryTenantListRep : ErrorRep
    {
        public List<string> list { get; set; }
    }

    /// <summary>
    /// Signatory get data rep
    /// </summary>
    public class SignatoryGetDataRep : ErrorRep
    {
        /// <summary>
        /// Mirrors SignatoryDataParams except that the password string is replaced by haspwd, so
        /// the reply states whether a password exists without returning it.
        /// </summary>
        public List<CertInfo> certif { get; set; }
        public bool expiralert { get; set; }
        public int expirdays { get; set; }
        public bool haspwd { get; set; }
        public List<SignatoryIdEbicsItem> ebics { get; set; }
    }

    /// <summary>
    /// Signatory delete req
    /// </summary>
    public class SignatoryDeleteReq
    {
        /// <summary>
        /// Each signatory code goes through EnsureElementMaxSize with 255, a wider bound than the
        /// 128 allowed on code elsewhere, and Required rejects only a null list.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = new string[] {"SIGN1", "SIGN2"}, Required = true, Description = "Signatories list")]
        [Required]
        [EnsureElementMaxSize(255, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
        public List<string> signlist { get; set; }
    }

    /// <summary>
    /// Signatory delete rep
    /// </summary>
    public class SignatoryDeleteRep : ErrorRep
    {
    }
}
