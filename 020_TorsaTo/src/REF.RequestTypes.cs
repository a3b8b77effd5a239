/*
 * Defines the request and reply shapes for branch and account operations, nested inside the REF
 * service class. Request properties carry data-annotation attributes that state the validation
 * rules, while SwaggerWcfProperty attributes only describe each field for the API documentation.
 * Each reply carries an Erreur field, and the account list replies add their collections beside
 * it. Optional request fields start as null, and the standard length and pattern attributes let
 * null pass, so an omitted optional field is not rejected; only fields marked Required must be
 * present.
 */
using DevTrends.WCFDataAnnotations;
using DORTAREN.SERVEROBRLib;
using static TorsaTo.DTS;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    public partial class REF : IREF
    {
        #region BRANCH
        public partial class RefBranchCreateReq
        {
            /// <summary>
            /// Every field of the create request is optional. StringLength limits only a value that
            /// is present, so a 129-character name fails while a missing name passes.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Branch name", Example = "BANQUE NATIONALE DE PARIS PARIS 8")]
            public string rs { get; set; } = null;
            /// <summary>
            /// The pattern must match the whole value, so a BIC is accepted only as exactly 8 or 11
            /// letters or digits. A null or empty value skips this check.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[a-zA-Z0-9]{8}([a-zA-Z0-9]{3})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "BIC", Example = "BNPAFRPP")]
            public string bic { get; set; } = null;
            /// <summary>
            /// Country has no length or pattern rule here; its only check is the
            /// EnsureCountryCodeInList attribute.
            /// </summary>
            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; } = null;
            /// <summary>
            /// Bank shares the 128-character cap used for the branch name.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Bank code", Example = "BNP")]
            public string bank { get; set; } = null;
        }
        /// <summary>
        /// The create reply holds only an Erreur field and, unlike the requests, has no DataMember
        /// or validation attributes.
        /// </summary>
        public class RefBranchCreateRep
        {
            public Erreur error;
        }
        public class RefBranchUpdateReq
        {
            /// <summary>
            /// Code is the one required field of the branch update and does not appear in the
            /// create request; it is capped at 20 characters.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "BNPHAUSSMANN")]
            public string code { get; set; }
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Branch name", Example = "BANQUE NATIONALE DE PARIS")]
            public string rs { get; set; } = null;
            /// <summary>
            /// The update request uses the same whole-value BIC pattern as the create request, so
            /// only 8 or 11 letters or digits pass.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[a-zA-Z0-9]{8}([a-zA-Z0-9]{3})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "BIC", Example = "BNPAFRPP")]
            public string bic { get; set; } = null;
            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; } = null;
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Bank code", Example = "BNP")]
            public string bank { get; set; } = null;
        }
        public class RefBranchUpdateRep
        {
            public Erreur error;
        }
        public class RefBranchDeleteReq
        {
            /// <summary>
            /// Required rejects a null list but lets an empty list through. Each element is held to
            /// 20 characters, the same cap as code in the update request.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementMaxSize(20, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Branch list", Example = new string[] { "BARCFRPPXXX", "BREDFRPPXXX" })]
            public List<string> branches { get; set; }
        }
        public class RefBranchDeleteRep
        {
            public Erreur error;
        }

        #endregion BRANCH

        #region ACCOUNT

        /// <summary>
        /// Flat account record used by RefAccountListRep. Every field, including nbtrans, is a
        /// plain string that starts as null, and none has a validation attribute.
        /// </summary>
        public class RefAccount
        {
            public string company = null;
            public string branch = null;
            public string format = null;
            public string accnum = null;
            public string ibankey = null;
            public string currency = null;
            public string description = null;
            public string ibancountry = null;
            public string nbtrans = null;
        }
        /// <summary>
        /// Pairs an Erreur with the list of RefAccount records.
        /// </summary>
        public class RefAccountListRep
        {
            public Erreur error;
            public List<RefAccount> accounts;
        }
        /// <summary>
        /// Carries three separate lists, of RefCompany, RefBranch and Ccy items, beside the Erreur.
        /// </summary>
        public class RefAccountListFiltersRep
        {
            public Erreur error;
            public List<RefCompany> companies;
            public List<RefBranch> branches;
            public List<Ccy> currencies;
        }
        /// <summary>
        /// The create and update account requests carry the same fields with the same rules. A rule
        /// changed in one is not applied to the other unless it is repeated there.
        /// </summary>
        public class RefAccountCreateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Company code", Example = "SAGE")]
            public string company { get; set; }
            /// <summary>
            /// Branch is capped at 20 characters, matching the branch code in RefBranchUpdateReq
            /// and RefBranchDeleteReq.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Branch code", Example = "BNPAFRPPXXX")]
            public string branch { get; set; }
            /// <summary>
            /// Format must be one of the two listed values, Local or IBAN, as checked by
            /// EnsureElementInListCase.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInListCase(new string[2] { "Local", "IBAN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Account format : Local or IBAN", Example = "Local")]
            public string format { get; set; }
            /// <summary>
            /// Required already rejects an empty string, and the pattern must match the whole
            /// value. Together they make accnum 1 to 30 uppercase letters or digits: the 23-digit
            /// example passes, while a value with a lowercase letter or a space fails.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{0,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Local account number", Example = "20041010051111122222428")]
            public string accnum { get; set; }
            /// <summary>
            /// The IBAN key is optional. When present, the whole value must be at most two digits,
            /// so 7 or 76 pass and 123 fails.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]{0,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "IBAN key", Example = "FR")]
            public string ibankey { get; set; } = null;
            /// <summary>
            /// Currency is required and is then checked by EnsureCurrencyCodeInList; it has no
            /// length rule of its own.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureCurrencyCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Currency code", Example = "EUR")]
            public string currency { get; set; }
            /// <summary>
            /// Description allows up to 255 characters, longer than the 128 allowed for company.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Account description", Example = "ACCOUNT DESCRIPTION")]
            public string description { get; set; } = null;
        }
        public class RefAccountCreateRep
        {
            public Erreur error;
        }
        /// <summary>
        /// Unlike RefBranchUpdateReq, this request has no extra code field. Its fields and rules
        /// are identical to RefAccountCreateReq.
        /// </summary>
        public class RefAccountUpdateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Company code", Example = "SAGE")]
            public string company { get; set; }
            [Required]
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Branch code", Example = "BNPAFRPPXXX")]
            public string branch { get; set; }
            [Required]
            [DataMember]
            [EnsureElementInListCase(new string[2] { "Local", "IBAN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Account format : Local or IBAN", Example = "Local")]
            public string format { get; set; }
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{0,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Local account number", Example = "20041010051111122222428")]
            public string accnum { get; set; }
            [DataMember]
            [RegularExpression(@"[\d]{0,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "IBAN key", Example = "FR")]
            public string ibankey { get; set; } = null;
            [Required]
            [DataMember]
            [EnsureCurrencyCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Currency code", Example = "EUR")]
            public string currency { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Account description", Example = "ACCOUNT DESCRIPTION")]
            public string description { get; set; } = null;
        }
        public class RefAccountUpdateRep
        {
            public Erreur error;
        }
        public class RefAccountDeleteReq
        {
            /// <summary>
            /// Each account element is limited to 30 characters, the same maximum as the accnum
            /// pattern, but elements get no pattern check, so lowercase letters pass here. A null
            /// list fails Required; an empty list does not.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementMaxSize(30, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Account list", Example = new string[] { "20041010051111122222428", "20051010051111122222432" })]
            public List<string> accounts { get; set; }
        }
        public class RefAccountDeleteRep
        {
            public Erreur error;
        }

        #endregion ACCOUNT
    }
}
