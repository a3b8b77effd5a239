/*
 * Defines the request and response shapes that the Rights service uses for site and user
 * administration, nested inside the partial Rights class. Request types expose DataMember
 * properties whose DataAnnotations attributes (Required, StringLength, Range, list checks) set the
 * accepted input. They also carry SwaggerWcfProperty metadata that gives an example and a
 * description for the published API description. Response types are plain public fields that pair
 * an Erreur slot with the returned data. The only logic here is EnsureElementMaxSizeAttribute,
 * which checks the length of every element in the string lists of site codes and user names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.DirectoryServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace PrilaNia
{
    public partial class Rights : IRights
    {
        // Structures pour CreateSite
        public class CreateSiteRep
        {
            /// <summary>
            /// Response to site creation, holding only the Erreur result and no site data.
            /// </summary>
            public Erreur error;
        }
        // Structures pour EditSite
        public class EditSiteReq
        {
            /// <summary>
            /// The site code is mandatory. Required rejects null and empty strings, and
            /// StringLength with MinimumLength 1 keeps it between 1 and 50 characters, so "SIT1"
            /// (4) passes and a 51-character code fails.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "SIT1", Required = true, Description = "Name, 50 characters max")]
            public string code { get; set; }

        }
        /// <summary>
        /// Returns the stored state of one site: its code, description, type, active flag and last
        /// acting user, plus the users attached to it, next to the error slot.
        /// </summary>
        public class EditSiteRep
        {
            public string code;
            public string desc;
            public string type;
            public bool active;
            public string lastactionuser;
            /// <summary>
            /// Uses the User shape declared below, the same record returned by the user list and
            /// user info responses.
            /// </summary>
            public List<User> users;
            public Erreur error;
        }

        // Structures pour UpdateSite
        public class UpdateSiteReq
        {
            /// <summary>
            /// Identifies the site to update and follows the same 1 to 50 character rule as
            /// EditSiteReq.code.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "SIT1", Required = true, Description = "Name, 50 characters max")]
            public string code { get; set; }

            /// <summary>
            /// Has neither Required nor MinimumLength, so null and "" are accepted; only a
            /// description longer than 50 characters is rejected.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIT1 DESCRIPTION", Required = false, Description = "Description, 50 characters max")]
            public string desc { get; set; }

            /// <summary>
            /// No attribute constrains the list itself, so a null or empty users list passes the
            /// annotations on this property.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public List<UserIn> users { get; set; }
        }
        /// <summary>
        /// Response to a site update, holding only the Erreur result.
        /// </summary>
        public class UpdateSiteRep
        {
            public Erreur error;
        }

        // Structures pour ActivateSite
        public class ActivateSiteReq
        {
            /// <summary>
            /// Required rejects a null list, then EnsureElementMaxSize checks each code.
            /// ["SITE1","SITE2"] passes, ["SITE1",""] fails on the empty element, and any code over
            /// 50 characters fails. An empty list [] passes both checks.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "[\"SITE1\",\"SITE2\"]", Required = true, Description = "Sites array")]
            public List<string> siteslist { get; set; }
        }
        /// <summary>
        /// Response to site activation, holding only the Erreur result.
        /// </summary>
        public class ActivateSiteRep
        {
            public Erreur error;
        }

        // Structures pour DeactivateSite
        public class DeactivateSiteReq
        {
            /// <summary>
            /// Same list rule as ActivateSiteReq.siteslist: non-null, and each code 1 to 50
            /// characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "[\"SITE1\",\"SITE2\"]", Required = true, Description = "Sites array")]
            public List<string> siteslist { get; set; }
        }
        /// <summary>
        /// Response to site deactivation, holding only the Erreur result.
        /// </summary>
        public class DeactivateSiteRep
        {
            public Erreur error;
        }
        // Structures pour GetUserList
        public class User
        {
            /// <summary>
            /// User is the output record for one account, returned in RetourUserList,
            /// RetourUserInfos and EditSiteRep. Its fields are public fields without DataMember
            /// attributes.
            /// </summary>
            public string name;
            public string description;
            public int securitylevel;
            public string lang;
            public string email;
            /// <summary>
            /// Holds the same integer code that DataUserCreate.user_authenticationtype accepts as
            /// input, in the range 0 to 5.
            /// </summary>
            public int authenticationtype;
            public bool authenticatex509;
            /// <summary>
            /// Dates are carried as strings rather than DateTime, and the lock limit is split into
            /// a date string and a separate time string (lockedtilldate and lockedtilltime below).
            /// </summary>
            public string validtilldate;
            public bool active;
            public string lastactionuser;
            public bool isvirtual;
            public bool issecurityleveldefined;
            public bool islanguagedefined;
            /// <summary>
            /// A bool here, while DataUserUpdate and DataUserCreate take the same setting as the
            /// string "0" or "1".
            /// </summary>
            public bool twofactorauthlevel;
            public string tfasecretcodevalid;
            public string lockedtilldate;
            public string lockedtilltime;
            /// <summary>
            /// Profiles and sites attached to this user. RetourUserList can also carry the full
            /// profile and site lists at its top level.
            /// </summary>
            public Profile[] profiles;
            public Site[] sites;
        }
        /// <summary>
        /// Response to a user listing: the users plus the profile and site arrays that the
        /// DataUserList flags ask for.
        /// </summary>
        public class RetourUserList
        {
            public Erreur error;
            public User[] users;
            public Profile[] profiles;
            public Site[] sites;
        }
        public class DataUserList
        {
            /// <summary>
            /// The SwaggerWcfProperty Required = true only affects the API description. No
            /// DataAnnotations Required is applied, and an unset bool reads as false.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = true, Description = "Get profiles list, false is the default value")]
            public bool bGetProfileList { get; set; }
            /// <summary>
            /// Same as bGetProfileList, but for the site list.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = true, Description = "Get sites list, false is the default value")]
            public bool bGetSiteList { get; set; }
        }


        // Structures pour DeleteUserList
        public class EnsureElementMaxSizeAttribute : ValidationAttribute
        {
            /// <summary>
            /// Inclusive upper limit for each element's length, set once by the constructor. This
            /// file applies it with 50 for site codes and 128 for user names.
            /// </summary>
            private readonly int _maxSize;
            public EnsureElementMaxSizeAttribute(int maxSize)
            {
                _maxSize = maxSize;
            }
            /// <summary>
            /// Casts the value to List&lt;string&gt; and walks it in order. The first element with
            /// length 0 or above _maxSize makes the result false. With a limit of 128,
            /// ["USER1","USER2"] (lengths 5 and 5) returns true and a 129-character name returns
            /// false.
            /// </summary>
            public override bool IsValid(object value)
            {
                // The as cast yields null for any value that is not a List<string>, so such values
                // skip the element checks entirely.
                List<string> list = value as List<string>;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Zero length is rejected alongside over-long elements, so each element
                        // must be 1 to _maxSize characters.
                        if ((list[i].Length == 0) ||
                            (list[i].Length > _maxSize))
                            return false;
                    }
                }
                // Reached for null values, non-list values, empty lists and lists whose elements
                // all fit. A null list is therefore left for [Required] to reject.
                return true;
            }
        }
        public class DataUserDelete
        {
            /// <summary>
            /// Names of the users to delete. The list must be non-null and each name 1 to 128
            /// characters, so ["USER1",""] fails on the second entry.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementMaxSize(128, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "[\"USER1\",\"USER2\"]", Required = true, Description = "Users array")]
            public List<string> userslist { get; set; }
        }

        // Structures pour GetUserInfos
        public class UserInfosRules
        {
            /// <summary>
            /// Setup rules returned in RetourUserInfos, which DataUserInfos.bGetRules asks for.
            /// These first fields set password rules: minimum digits, capital letters and length,
            /// history depth, and whether a password may match the user name.
            /// </summary>
            public int iAccountsMinDigitsInPassword;
            public int iAccountsMinCapLettersInPassword;
            public int iAccountsMinPasswordLength;
            public int iAccountsCheckPasswordsHistoryLength;
            public bool bAccountsCheckPasswordsDifferFromUserName;
            /// <summary>
            /// The default password setting is returned as plain text inside the rules.
            /// </summary>
            public string sAccountsDefaultPassword;
            /// <summary>
            /// Authentication option switches: custom LDAP server, the two identity provider
            /// versions, SAML, and whether SAML uses the mail address.
            /// </summary>
            public bool bUseCustomLDAPServer;
            public bool bSageIDEnabled;
            public bool bSageIDV2Enabled;
            public bool bSAMLEnabled;
            public bool bSAMLUseMail;
            /// <summary>
            /// One bActivate flag per administration area (users, sites, profiles, bank export,
            /// report and delete, workflow, procedure control).
            /// </summary>
            public bool bActivateUsers;
            public bool bActivateSites;
            public bool bActivateProfiles;
            public bool bActivateBankexport;
            public bool bActivateBankreport;
            public bool bActivateBankdelete;
            public bool bActivateWorkflow;
            public bool bActivateCtrlproc;
            /// <summary>
            /// One bFourEyes flag per area, covering users, sites, profiles, parameters,
            /// conception, correspondences, third-party list and the bank areas.
            /// </summary>
            public bool bFourEyesUsers;
            public bool bFourEyesSites;
            public bool bFourEyesProfiles;
            public bool bFourEyesParams;
            public bool bFourEyesConception;
            public bool bFourEyesCorrespondances;
            public bool bFourEyesThdpartlist;
            public bool bFourEyesBankexport;
            public bool bFourEyesBankreport;
            public bool bFourEyesBankdelete;
        }
        /// <summary>
        /// Response for a single user: the user record, plus the rules when DataUserInfos.bGetRules
        /// asks for them.
        /// </summary>
        public class RetourUserInfos
        {
            public Erreur error;
            public User user;
            public UserInfosRules rules;
        }
        public class DataUserInfos
        {
            /// <summary>
            /// Has no Required and no MinimumLength, so null and "" pass; only names longer than
            /// 128 characters are rejected.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER1", Required = false, Description = "Name, 128 characters max")]
            public string username { get; set; }

            /// <summary>
            /// An unset bool reads as false, which is the documented default of not returning the
            /// rules.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Get setup rules, false is the default value")]
            public bool bGetRules { get; set; }

            /// <summary>
            /// Asks for the profile and site lists together. It also defaults to false when absent.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Get profiles and sites list, false is the default value")]
            public bool bGetProfilsAndSites { get; set; }
        }

        // Structures pour UpdateUserInfos
        public class RetourUserUpdate
        {
            /// <summary>
            /// Response to a user update, holding only the Erreur result.
            /// </summary>
            public Erreur error;
        }

        public class ProfileIn
        {
            /// <summary>
            /// Profile name as sent in user_profiles lists, required and 1 to 50 characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
            public string name { get; set; }
        }
        public class SiteIn
        {
            /// <summary>
            /// Site name as sent in user_sites lists, with the same 1 to 50 character rule as
            /// ProfileIn.name.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "SIT1", Required = true, Description = "Name, 50 characters max")]
            public string name { get; set; }
        }
        public class DataUserUpdate
        {
            /// <summary>
            /// Identifies the user to update. Required plus MinimumLength 1 keep it between 1 and
            /// 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "USER1", Required = true, Description = "Name, 128 characters max")]
            public string user_name { get; set; }

            /// <summary>
            /// Only the 50-character maximum is enforced here, since there is no Required or
            /// MinimumLength, so null and "" both pass.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER1 DESCRIPTION", Required = false, Description = "Description, 50 characters max, default is empty")]
            public string user_description { get; set; }

            /// <summary>
            /// Initialized to 10. The accepted set lists "0", "2" and "10", whereas
            /// DataUserCreate.user_securitylevel lists only "0" and "2".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "0", "2", "10" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level : 0 for Standard user, 2 for Level-1 security administrator, 10 (default) for profile (or site) language for NT or LDAP virtual user")]
            public int user_securitylevel { get; set; } = 10;

            /// <summary>
            /// Initialized to true, which the description gives as the default.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Don't use profile (or site) security level for NT or LDAP virtual user, true is the default value")]
            public bool user_issecurityleveldefined { get; set; } = true;

            /// <summary>
            /// Initialized to "00". The accepted set includes "00", which the create request's
            /// language list does not.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementInList(new string[] { "07", "09", "0A", "0C", "10", "16", "00" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
                Example = "0C",
                Required = false,
                Description = "Language : '0C' for French, '09' for English, '0A' for Spanish, '07' for German, '10' for Italian, '16' for Portuguese, '00' (default) for profile (or site) language for NT or LDAP virtual user")]
            public string user_lang { get; set; } = "00";

            /// <summary>
            /// Initialized to true, which the description gives as the default.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Don't use profile (or site) language for NT or LDAP virtual user, true is the default value")]
            public bool user_islanguagedefined { get; set; } = true;

            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "user1@company.example", Required = false, Description = "Email address, 255 characters max")]
            public string user_email { get; set; }

            /// <summary>
            /// DataType(DataType.DateTime) only adds metadata and accepts any value, so no
            /// annotation here checks the yyyy-MM-dd format.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Activate validity period : yyyy-MM-dd for a date OR '' for none")]
            public string user_validtilldate { get; set; }

            /// <summary>
            /// A string rather than a bool, limited by the attribute to "0" or "1". It has no
            /// initializer, so it stays null unless the request sets it.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Double authentication : '0' for false, '1' for true")]
            public string user_twofactorauthlevel { get; set; }

            /// <summary>
            /// An unset bool reads as false, so the reset happens only when the request asks for
            /// it.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Reset double authentication, false is the default value")]
            public bool user_reinittwofactorauth { get; set; }

            /// <summary>
            /// Ten characters is exactly the length of a yyyy-MM-dd date such as "2018-11-19", and
            /// "MAX" (3) and "" (0) also fit.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "2018-11-19", Required = false, Description = "yyyy-MM-dd for a date OR 'MAX' for permanently OR '' for none)")]
            public string user_lockedtilldate { get; set; }

            /// <summary>
            /// Six characters without separators, as in the example "181530". Longer values such as
            /// "18:15:30" (8) are rejected.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(6, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "181530", Required = false, Description = "Time with no separator")]
            public string user_lockedtilltime { get; set; }

            /// <summary>
            /// Initialized to the empty string, and at most 50 characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "newpwd", Required = false, Description = "Password, 50 characters max")]
            public string user_password { get; set; } = "";

            /// <summary>
            /// Neither list has an attribute on this property, so null or empty lists pass here.
            /// Each entry is a ProfileIn or SiteIn with its own name rule.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public List<ProfileIn> user_profiles { get; set; }

            [System.Runtime.Serialization.DataMember]
            public List<SiteIn> user_sites { get; set; }
        }

        // Structures pour CreateUserInfos
        public class DataUserCreate
        {
            /// <summary>
            /// Name of the user to create, required and 1 to 128 characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "USER1", Required = true, Description = "Name, 128 characters max")]
            public string user_name { get; set; }

            /// <summary>
            /// Initialized to the empty string. Only the 50-character maximum applies, so "" is
            /// accepted.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER1 DESCRIPTION", Required = false, Description = "Description, 50 characters max, default is empty")]
            public string user_description { get; set; } = "";

            /// <summary>
            /// An int that keeps the C# default of 0 unless set. The accepted set is "0" and "2",
            /// so 10, which updates allow, is not listed for creation.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level : 0 (default) for Standard user, 2 for Level-1 security administrator")]
            public int user_securitylevel { get; set; }

            /// <summary>
            /// Initialized to "09". Unlike the update request, the list has no "00" entry.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementInList(new string[] { "07", "09", "0A", "0C", "10", "16"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
                Example = "0C",
                Required = false, 
                Description = "Language : '0C' for French, '09' (default) for English, '0A' for Spanish, '07' for German, '10' for Italian, '16' for Portuguese")]
            public string user_lang { get; set; } = "09";

            /// <summary>
            /// Initialized to the empty string, and capped at 255 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "user1@company.example", Required = false, Description = "Email address, 255 characters max")]
            public string user_email { get; set; } = "";

            /// <summary>
            /// An unset int reads as 0, the lowest value Range(0, 5) allows, so 5 passes and 6 or
            /// -1 fail.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Authentication type : 0 for Standard, 1 for Windows, 2 for LDAP, 3 for Sage ID, 4 for SAML, 5 for SageID V2 (CloudID)")]
            public int user_authenticationtype { get; set; }

            /// <summary>
            /// An unset bool reads as false, the documented default.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Authenticate with X509 certificate, false is the default value")]
            public bool user_authenticatex509 { get; set; }

            /// <summary>
            /// Initialized to the empty string, which means no validity period. As with the update
            /// request, DataType does not check the date format.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Activate validity period : yyyy-MM-dd for a date OR '' for none, empty is the default value")]
            public string user_validtilldate { get; set; } = "";

            /// <summary>
            /// Initialized to true. The shape allows both this flag and user_password to be sent.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Select the default password, true is the default value")]
            public bool user_isdefaultpassword { get; set; } = true;

            /// <summary>
            /// Initialized to the empty string, and at most 50 characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "newpwd", Required = false, Description = "Password, 50 characters max")]
            public string user_password { get; set; } = "";

            /// <summary>
            /// Initialized to "0" and limited by the attribute to "0" or "1".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Double authentication : '0' (default) for false, '1' for true")]
            public string user_twofactorauthlevel { get; set; } = "0";

            /// <summary>
            /// Profiles and sites to attach at creation. No attribute applies to either list on
            /// these properties.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public List<ProfileIn> user_profiles { get; set; }

            [System.Runtime.Serialization.DataMember]
            public List<SiteIn> user_sites { get; set; }
        }

        // Structures pour DeactivateUserInfos
        public class DataUserDeactivate
        {
            /// <summary>
            /// Users to deactivate, following the same list rule as DataUserDelete: non-null, and
            /// each name 1 to 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementMaxSize(128, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "[\"USER1\",\"USER2\"]", Required = true, Description = "Users array")]
            public List<string> userslist { get; set; }
        }
        /// <summary>
        /// Response to user deactivation, holding only the Erreur result.
        /// </summary>
        public class RetourUserDeactivate
        {
            public Erreur error;
        }

        // Structures pour ActivateUserInfos
        public class DataUserActivate
        {
            /// <summary>
            /// Users to activate, with the same non-null list and 1 to 128 character element rule.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [EnsureElementMaxSize(128, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "[\"USER1\",\"USER2\"]", Required = true, Description = "Users array")]
            public List<string> userslist { get; set; }
        }
        /// <summary>
        /// Response to user activation, holding only the Erreur result.
        /// </summary>
        public class RetourUserActivate
        {
            public Erreur error;
        }

        // Structures pour ChangeUserPassword
        public class RetourUserChangePassword
        {
            /// <summary>
            /// Response to a password change, holding only the Erreur result.
            /// </summary>
            public Erreur error;
        }
        public class DataUserChangePassword
        {
            /// <summary>
            /// Required and 1 to 50 characters. Only length is checked by the annotations.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "oldpwd", Required = true, Description = "Old password, 50 characters max")]
            public string old_password { get; set; }

            /// <summary>
            /// Required and 1 to 50 characters. The password rules reported in UserInfosRules
            /// (digits, capitals, history) are not expressed as attributes here.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "newpwd", Required = true, Description = "New password, 50 characters max")]
            public string new_password { get; set; }
        }

        // Structures pour ExecGetUserDomains
        public class RetourUserDomains
        {
            /// <summary>
            /// Returns the domain names found, together with the local computer name, next to the
            /// error slot.
            /// </summary>
            public Erreur error;
            public List<string> domain_names;
            public string local_computer;
        }
        public class DataUserDomains
        {
            /// <summary>
            /// Initialized to -1, which lies outside Range(0, 5), so a value left at -1 fails
            /// validation. The range accepts 0 to 5, while the description names 1 and 2.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Authentication type : 1 for Windows, 2 for LDAP")]
            public int authenticationtype { get; set; } = -1;
        }

        // Structures pour ExecGetUserDomainComputer
        public class RetourUserDomainUsers
        {
            /// <summary>
            /// Response listing the users of one domain, next to the error slot.
            /// </summary>
            public Erreur error;

            public List<string> domain_users;
        }
        public class DataUserDomainUsers
        {
            /// <summary>
            /// Domain to enumerate, required and 1 to 128 characters long.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "HOSTPC01", Required = true, Description = "Domain, 128 characters max")]
            public string domain { get; set; }

            /// <summary>
            /// Uses the same -1 initial value and 0 to 5 range as
            /// DataUserDomains.authenticationtype.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Authentication type : 1 for Windows, 2 for LDAP")]
            public int authenticationtype { get; set; } = -1;
        }

        // Structures pour ExecValidateDomainUser
        public class RetourValidateDomainUser
        {
            /// <summary>
            /// validated carries the outcome of the user check, next to the error slot.
            /// </summary>
            public Erreur error;
            public bool validated;
        }
        public class DataUserValidateDomainUser
        {
            /// <summary>
            /// Required and 1 to 128 characters. The source literal "CORPDOM\\ADMIN" is the
            /// 13-character CORPDOM\ADMIN, so the backslash counts as one character.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [SwaggerWcfProperty(Example = "CORPDOM\\ADMIN", Required = true, Description = "User name, 128 characters max")]
            public string user_name { get; set; }

            /// <summary>
            /// Uses the same -1 initial value and 0 to 5 range as
            /// DataUserDomains.authenticationtype.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Range(0, 5, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Authentication type : 1 for Windows, 2 for LDAP")]
            public int authenticationtype { get; set; } = -1;
        }

        // Structures pour ExecUpdateAuthenticationParametersLDAP
        public partial class DataParamsUpdateLDAP
        {
            /// <summary>
            /// Despite the b prefix this is an int, which Range limits to 0 or 1. An unset value
            /// reads as 0.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Range(0, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Also use customized LDAP server : 0 (default) for false, 1 for true")]
            public int bUseCustomLDAPServer { get; set; }

            /// <summary>
            /// Host name of the custom LDAP server, at most 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "MYCOMPUTER", Required = false, Description = "Host, 128 characters max")]
            public string sCustomLDAPServerHost { get; set; }

            /// <summary>
            /// At most 128 characters. The description ties it to credentials type 3, but no
            /// attribute here makes it mandatory.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "cn=manager,dc=maxcrc,dc=com", Required = false, Description = "Bind DN, Mandatory if iCustomLDAPServerCredentialsType = 3")]
            public string sCustomLDAPServerBindDN { get; set; }

            /// <summary>
            /// At most 50 characters, and like the bind DN it has no attribute that requires it.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "secret", Required = false, Description = "Bind Password, Mandatory if iCustomLDAPServerCredentialsType = 3")]
            public string sCustomLDAPServerBindPassword { get; set; }

            /// <summary>
            /// Search base for the custom server, at most 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "dc=maxcrc,dc=com", Required = false, Description = "DN Base")]
            public string sCustomLDAPServerBaseDN { get; set; }

            /// <summary>
            /// Attribute and class names used to find users and groups, each limited to 50
            /// characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "cn", Required = false, Description = "User ID attribute")]
            public string sCustomLDAPServerUserIDName { get; set; }

            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "person", Required = false, Description = "User objectClass")]
            public string sCustomLDAPServerUserObjectClass { get; set; }

            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "groupOfNames", Required = false, Description = "Group objectClass")]
            public string sCustomLDAPServerGroupObjectClass { get; set; }

            [System.Runtime.Serialization.DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "member", Required = false, Description = "Group members attribute")]
            public string sCustomLDAPServerGroupMemberAttribute { get; set; }

            /// <summary>
            /// Host of the secondary LDAP server, with the same 128-character limit as the custom
            /// host.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "MYCOMPUTER", Required = false, Description = "Host, 128 characters max")]
            public string sSecondaryLDAPServerHost { get; set; }

            /// <summary>
            /// At most 128 characters. The description ties it to the secondary credentials type 3,
            /// and no attribute enforces that.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "cn=manager,dc=maxcrc,dc=com", Required = false, Description = "Bind DN, Mandatory if iSecondaryLDAPServerCredentialsType = 3")]
            public string sSecondaryLDAPServerBindDN { get; set; }
        }
    }
}
