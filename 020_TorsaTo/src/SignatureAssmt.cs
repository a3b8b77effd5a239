using DevTrends.WCFDataAnnotations;
using TorsaTo.PDSADMIN;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;

namespace TorsaTo
{
    public partial class SIGN
    {
        /// <summary>
        /// TransportAddSendFile235
        /// </summary>
        public partial class SignAddSendFileReq
        {

            /// <summary>
            /// Use internal signature workflow.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false,
                Description = "Use internal signature workflow.")]
            public bool useinternalworkflow { get; set; } = true;

            /// <summary>
            /// Use automatic preparation.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false,
                Description = "Use automatic preparation.")]
            public bool useprepauto { get; set; } = true;


        }

        /// <summary>
        /// TransportAddFollowFile
        /// </summary>
        public class SignAddFollowFileReq
        {
            ///<summary>
            /// filename
            ///</summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string id { get; set; }


            /// <summary>
            /// history
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description = "Get history : true or false (default)")]
            public bool history { get; set; }

            /// <summary>
            /// File reference number
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description = "Get file reference number : true or false (default)")]
            public bool reftfi { get; set; }


        }

        /// <summary>
        /// TransportAddFollowFile
        /// </summary>
        public class SignAddFollowFileRep
        {
            /// <summary>
            /// Erreur
            /// </summary>
            public Erreur error;
            /// <summary>
            /// The workflow id.
            /// </summary>
            public string rid;

            /// <summary>
            /// brefus: True = one user has refused, 
            /// False = nobody has yet refused
            /// </summary>
            public bool refusals;

            /// <summary>
            /// brefus: True = one user has refused, 
            /// False = nobody has yet refused
            /// </summary>
            public bool rejects;

            /// <summary>
            /// State of the workflow.
            /// </summary>
            public string state;

            /// <summary>
            /// Reference number of the file, for instance the wire transfer number.
            /// Bank log details.
            /// </summary>
            public string reftfi;
        }

        /// <summary>
        /// SignCurrencyListReq
        /// </summary>
        public class CurrencyListRep
        {
            /// <summary>
            /// Contains all the response fields of the webservice relative to data processing status.
            /// </summary>
            public Erreur error { get; set; }
            /// <summary>
            /// Currency list
            /// </summary>
            public List<DORTAREN.SERVEROBRLib.Ccy> currencies { get; set; }
        }

        /// <summary>
        /// Request of SignatoryGrpDeleteReq.
        /// </summary>
        public class SignatoryGrpDeleteProdReq : SignatoryGrpDeleteReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of CreateSignatoryGroup.
        /// </summary>
        public class SignatoryGrpCreateProdReq : SignatoryGrpCreateReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// SignatoryGrpUpdateReq
        /// </summary>
        public class SignatoryGrpUpdateProdReq : SignatoryGrpUpdateReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryGrpGetDataReq.
        /// </summary>
        public class SignatoryGrpGetDataProdReq : SignatoryGrpGetDataReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryGrView.
        /// </summary>
        public class SignatoryGrpListProdReq : SignatoryGrpListReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryView
        /// </summary>
        public class SignatoryListProdReq : SignatoryListReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Data request related to SignatoryView
        /// </summary>
        public class SignatoryDataReq
        {
            /// <summary>
            /// UM user names filter
            /// </summary>
            public List<string> um_users;
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup;
        }

        /// <summary>
        /// Data response related to SignatoryView
        /// </summary>
        public class SignatoryProdDataRep : SignatoryDataRep
        {
            /// <summary>
            /// Signatory group list
            /// </summary>
            public List<string> grouplist;
            /// <summary>
            /// Remote signing server accounts list
            /// </summary>
            public List<RSSPInfo> rssplist;
            /// <summary>
            /// Profiles list
            /// </summary>
            public List<string> profiles;
        }

        /// <summary>
        /// Request of SignatoryGetDataReq.
        /// </summary>
        public class SignatoryGetDataProdReq : SignatoryGetDataReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryUpdate.
        /// </summary>
        public class SignatoryUpdateProdReq : SignatoryUpdateReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryCreate.
        /// </summary>
        public class SignatoryCreateProdReq : SignatoryCreateReq
        {
            /// <summary>
            /// Group list, 21 characters max
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(21, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            public List<string> groups { get; set; }

            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// Request of SignatoryDelete.
        /// </summary>
        public class SignatoryDeleteProdReq : SignatoryDeleteReq
        {
            /// <summary>
            /// Workgroup, 21 characters max
            /// </summary>
            public string workgroup { get; set; }
        }

        /// <summary>
        /// output class of office_signatory_domains_ids
        /// </summary>
        public class RetourUserDomains
        {
            /// <summary>
            /// Processing status of the call. The domain names and the local computer name are
            /// returned alongside it in the same reply.
            /// </summary>
            public Erreur error; // mandatory

            /// <summary>
            /// List of domain names
            /// </summary>
            public List<string> domain_names;

            /// <summary>
            /// Name of local computer
            /// </summary>
            public string local_computer;
        }


        /// <summary>
        /// DataGetUserDomains
        /// </summary>
        public class DataUserDomains
        {
            /// <summary>
            /// Authentication type
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Authentication type : 1 for Windows, 2 for LDAP")]
            public int authenticationtype { get; set; } = -1;

        }

        /// <summary>
        /// RetourUserDomainUsers
        /// </summary>
        public class RetourUserDomainUsers
        {
            /// <summary>
            /// Processing status of the call, returned together with the list of domain users.
            /// </summary>
            public Erreur error; // mandatory
            /// <summary>
            /// List of domain users
            /// </summary>
            public List<string> domain_users;
        }


        /// <summary>
        /// DataUserDomainUsers
        /// </summary>
        public class DataUserDomainUsers
        {
            /// <summary>
            /// Domain, 128 characters max
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.",
                MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "MYDOMAIN", Required = true, Description = "Domain, 128 characters max")]
            public string domain { get; set; }

            /// <summary>
            /// Authentication type
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true,
                Description = "Authentication type : 0 for Standard, 1 for Windows, 2 for LDAP, 3 for SageID, 4 for SageID V2, 5 for SAML")]
            public int authenticationtype { get; set; } = -1;

        }

        /// <summary>
        /// RetourValidateDomainUser
        /// </summary>
        public class RetourValidateDomainUser
        {
            /// <summary>
            /// Processing status of the call. The validated flag is returned beside it, so a caller
            /// needs both to read the outcome.
            /// </summary>
            public Erreur error; // mandatory
            /// <summary>
            /// The user is validated
            /// </summary>
            public bool validated;
        }

        /// <summary>
        /// DataUserValidateDomainUser
        /// </summary>
        public class DataUserValidateDomainUser
        {
            /// <summary>
            /// User name, 128 characters max
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.",
                MinimumLength = 1)]
            [SwaggerWcfProperty(Example = @"MYDOMAIN\ADMIN", Required = true, Description = "User name, 128 characters max")]
            public string user_name { get; set; }

            /// <summary>
            /// Authentication type : 0 for Standard, 1 for Windows, 2 for LDAP, 3 for SageID, 4 for SageID V2, 5 for SAML
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true,
                Description = "Authentication type : 0 for Standard, 1 for Windows, 2 for LDAP, 3 for SageID, 4 for SageID V2, 5 for SAML")]
            public int authenticationtype { get; set; } = -1;

        }

        /// <summary>
        /// Element type of UserCreateReq.user_profiles. The name must be 1 to 50 characters, so an
        /// empty name fails validation.
        /// </summary>
        public class ProfileIn
        {
            /// <summary>
            /// Name, 50 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.",
                MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
            public string name { get; set; }
        }

        /// <summary>
        /// Request of office_signatory_create.
        /// </summary>
        public class UserCreateReq
        {
            /// <summary>
            /// Name, 128 characters max
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.",
                MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "USER1", Required = true, Description = "Name, 128 characters max")]
            public string user_name { get; set; }

            /// <summary>
            /// Security level : '0' (default) for Standard user, '2' for Level-1 security administrator.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false,
                Description = "Security level : 0 (default) for Standard user, 2 for Level-1 security administrator")]
            public int user_securitylevel { get; set; }

            /// <summary>
            /// Authentication type : '0' for Standard, '1' for Windows, '2' for LDAP, '3' for Sage ID, '4' for SAML, '5' for SageID V2.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false,
                Description = "Authentication type : 0 for Standard, 1 for Windows, 2 for LDAP, 3 for Sage ID, 4 for SAML, 5 for SageID V2 (CloudID)")]
            public int user_authenticationtype { get; set; }

            /// <summary>
            /// Certificate
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description = "Authenticate with X509 certificate, false is the default value")]
            public bool user_authenticatex509 { get; set; }

            /// <summary>
            /// Profiles
            /// </summary>
            [DataMember]
            public List<ProfileIn> user_profiles { get; set; }

            /// <summary>
            /// Description, 50 characters max, default is empty
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER1 DESCRIPTION", Required = false,
                Description = "Description, 50 characters max, default is empty")]
            public string user_description { get; set; } = "";

            /// <summary>
            /// Language : '0C' for French, '09' (default) for English, '0A' for Spanish, '07' for German, '10' for Italian, '16' for Portuguese.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "07", "09", "0A", "0C", "10", "16" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0C", Required = false,
                Description = "Language : '0C' for French, '09' (default) for English, '0A' for Spanish, '07' for German, '10' for Italian, '16' for Portuguese")]
            public string user_lang { get; set; } = "09";

            /// <summary>
            /// Email address, 255 characters max, default is empty
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "user1@mail.example", Required = false,
                Description = "Email address, 255 characters max")]
            public string user_email { get; set; } = "";

            /// <summary>
            /// Activate validity period : yyyy-MM-dd for a date OR '' for none, empty is the default value
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false,
                Description = "Activate validity period : yyyy-MM-dd for a date OR '' for none, empty is the default value")]
            public string user_validtilldate { get; set; } = "";

            /// <summary>
            /// Default password : true or false, true is the default value
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false,
                Description = "Select the default password, true is the default value")]
            public bool user_isdefaultpassword { get; set; } = true;

            /// <summary>
            /// Password, 50 characters max, default is empty
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "newpwd", Required = false,
                Description = "Password, 50 characters max")]
            public string user_password { get; set; } = "";

            /// <summary>
            /// Double authentication, '0' (default) for false, '1' for true.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Double authentication : '0' (default) for false, '1' for true")]
            public string user_twofactorauthlevel { get; set; } = "0";
        }

        /// <summary>
        /// Response of office_signatory_create.
        /// </summary>
        public class UserCreateRep
        {
            /// <summary>
            /// Contains all the response fields of the webservice relative to data processing status.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Customization view or filter constant related to office_customization_list
        /// </summary>
        private enum ListCustomizationType
        {
            /// <summary>
            /// Only the view and filter names can arrive from a client. Every request type field
            /// here accepts only "view" or "filter", so "all" can never come from a request.
            /// </summary>
            view = 0,
            /// <summary>
            /// Carries the same name as the "filter" string that the request validators accept.
            /// </summary>
            filter = 1,
            /// <summary>
            /// No request field accepts this value, so it can only be chosen inside the service.
            /// </summary>
            all = 2
        }

        /// <summary>
        /// Structure of item returned by office_customization_list.
        /// </summary>
        public class ListCustomizationItem
        {
            /// <summary>
            /// Identifier of the customization. ListCustomSaveReq and ListCustomDeleteReq take it
            /// back as id, which they limit to letters, digits and hyphens, up to 36 characters.
            /// </summary>
            public string id { get; set; }
            /// <summary>
            /// Label of the customization. On save it is required and limited to 50 characters.
            /// </summary>
            public string label { get; set; }
            /// <summary>
            /// JSON text of the customization. On save it is required and limited to 3000
            /// characters, so an item read here can be sent back unchanged.
            /// </summary>
            public string value { get; set; }
            /// <summary>
            /// Shared flag, as set through ListCustomSaveReq.shared.
            /// </summary>
            public bool shared { get; set; }
            /// <summary>
            /// Ownership flag of the item. No request in this file sets it.
            /// </summary>
            public bool owner { get; set; }
            /// <summary>
            /// Kept as a string rather than ListCustomizationType, so it matches the "view" or
            /// "filter" text used by the request fields.
            /// </summary>
            public string type { get; set; }
            /// <summary>
            /// Default flag, as set through ListCustomSaveReq.isdefault.
            /// </summary>
            public bool isdefault { get; set; }
        }

        /// <summary>
        /// Response of office_customization_list.
        /// </summary>
        public class ListCustomListRep
        {
            /// <summary>
            /// Contains all the response fields of the webservice relative to data processing status.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// List of items
            /// </summary>
            public List<ListCustomizationItem> list { get; set; }
        }

        /// <summary>
        /// Request of office_customization_list.
        /// </summary>
        public class ListCustomListReq
        {
            /// <summary>
            /// Table name, 50 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "my-table", Required = true, Description = "Table name")]
            public string table { get; set; }

            /// <summary>
            /// Type : 'view' 'filter'.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "view", Required = false,
                Description = "Customization type: view or filter")]
            public string type { get; set; }
        }

        /// <summary>
        /// Response of SaveListCustomization.
        /// </summary>
        public class ListCustomSaveRep
        {
            /// <summary>
            /// Contains all the response fields of the webservice relative to data processing status.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// The ID of the customization (guid).
            /// </summary>
            public string id;
        }

        /// <summary>
        /// Request of ListCustomizationsGet.
        /// </summary>
        public class ListCustomSaveReq
        {
            /// <summary>
            /// ID : '' for create or the id returned by ListCustomizationsGet (guid).
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{0,36}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string id { get; set; }

            /// <summary>
            /// Table name, 50 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "my-table", Required = true, Description = "Table name")]
            public string table { get; set; }

            /// <summary>
            /// Label, 50 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "My custom view", Required = true, Description = "Table name")]
            public string label { get; set; }

            /// <summary>
            /// Type : 'view' 'filter'.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "view", Required = true, Description = "Customization type: view or filter")]
            public string type { get; set; }

            /// <summary>
            /// JSON format, 3000 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(3000, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "{}", Required = true, Description = "JSON string")]
            public string value { get; set; }

            /// <summary>
            /// Shared customization for other users (only one shared customization per each type of customization (view or filter) is allowed).
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = false, Required = true, Description = "Customization shared or not")]
            public bool shared { get; set; }

            /// <summary>
            /// Default customization for users (only one default customization per each type of customization (view or filter) is allowed).
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = false, Required = true, Description = "Customization default")]
            public bool isdefault { get; set; }
        }

        /// <summary>
        /// Response of ListCustomizationUserDel.
        /// </summary>
        public class ListCustomDeleteRep
        {
            /// <summary>
            /// Contains all the response fields of the webservice relative to data processing status.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Request of ListCustomizationUserDel.
        /// </summary>
        public class ListCustomDeleteReq
        {
            /// <summary>
            /// ID : the id of the customization to deleted (guid).
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{0,36}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string id { get; set; }

            /// <summary>
            /// Type : 'view' 'filter'.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "view", Required = true, Description = "Customization type: view or filter")]
            public string type { get; set; }
        }

        /// <summary>
        /// Response of office_customization_userfilter_sel_save.
        /// </summary>
        public class ListCustomSelSaveRep
        {
            /// <summary>
            /// Erreur
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Request of office_customization_userfilter_sel_save.
        /// </summary>
        public class ListCustomSelSaveReq
        {
            /// <summary>
            /// Table name, 50 characters max.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "my-table", Required = true, Description = "Table name")]
            public string table { get; set; }

            /// <summary>
            /// ID : '' for create or the id returned by ListCustomizationsGet (guid).
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{0,36}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = false, Description = "It is an guid")]
            public string id { get; set; }

            /// <summary>
            /// Type : 'view' 'filter'.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "view", Required = true, Description = "Customization type: view or filter")]
            public string type { get; set; }
        }
    }
}
