/*
 * Request and reply types for a signing service, nested inside the partial SIGN class so that they
 * share its namespace. They cover certificate and file ticket exchanges, file listing with
 * filters, sorting and paging, file edition and unlock, and sending files. Request classes carry
 * DataAnnotations and SwaggerWcf attributes, so lengths, patterns, ranges and value lists are
 * declared on the type itself. Reply classes are plain public fields, each with an Erreur member
 * beside its payload. Create replies carry a guid and the matching Get requests require one, so
 * the types pair up into create-then-fetch exchanges.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.IO;
using System.Security.Cryptography;
using DTSGED;
using DORTAREN.SERVEROBRLib;
using Newtonsoft.Json;
using Belmemex.client;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using System.Reflection.Emit;
using SwaggerWcf.Attributes;
using System.ComponentModel.DataAnnotations;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        public partial class SignCertificateEbicsTicketCreateReq
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only strings, and StringLength caps the
            /// issuer at 798 characters. Both checks come from the declared attributes, so they
            /// hold for every caller that runs DataAnnotations validation.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "ISSUER", Required = true, Description = "Issuer")]
            [StringLength(798, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string issuer { get; set; }
            /// <summary>
            /// RegularExpressionAttribute only accepts a match that spans the whole string, so only
            /// uppercase letters and digits are allowed. A lowercase digit such as "ab12" fails,
            /// while "AB12" passes. An empty string passes the pattern check but is stopped by
            /// Required above.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "C6C02637B899397844A7F7A1991283730E750266ACE9FC395724A8E3544128820B92567A1CAC13C7D27BAC35CC72708FC5A4475F3CFDA73171CA7CB250AE402F934579278BD8FBA2010BEADACBF4C2421630E211183978D206B89DC2D2B4A229292E659998F05CB88A8D4E1F60E31E7F6B46AF19F60CA91BDFDDDEDBB2685103BF7B1DEFB4402A32592B155CD4E15C99BD69FB7A7FE3A5FC71BD70A4588EADA32B0BCA6429AC3309FF9DF38E3626A98B94753AD3C6D5B9FF535253BCBF49B895B45DB77E20AA43F49E7B742B7359FF23A6998E993B56B2FE4258FE02B8EE29E9CBAB11F47C2CED67B510FF8D1A5844C7DD9EF65768FF86E65780A03EF3075B5D", Required = true, Description = "Modulus")]
            [RegularExpression("[A-Z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string modulus { get; set; }
            /// <summary>
            /// This uses the same whole-string uppercase-and-digit pattern as the modulus. "010001"
            /// passes, but "01000a" is rejected because of the lowercase letter.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "010001", Required = true, Description = "Modulus")]
            [RegularExpression("[A-Z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string exponent { get; set; }
        }

        /// <summary>
        /// Request that asks for the result of an earlier certificate ticket, identified by the
        /// guid that the Create reply returned.
        /// </summary>
        public class SignCertificateEbicsTicketGetReq
        {
            /// <summary>
            /// Letters, digits and hyphens, from 1 to 50 characters, all matched against the whole
            /// value. The 36-character example guid fits, while a value with braces or a space
            /// fails.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "Edition guid")]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string guid { get; set; }
        }

        /// <summary>
        /// Reply to a certificate ticket creation. The guid goes into the later Get request, and
        /// refreshtime is a string whose format these types do not fix.
        /// </summary>
        public class SignCertificateEbicsTicketCreateRep
        {
            public Erreur error;
            public string guid;
            public string refreshtime;
        }

        /// <summary>
        /// Reply to a certificate ticket Get. The file content and the edit count are both strings,
        /// and error carries the failure case.
        /// </summary>
        public class SignCertificateEbicsTicketGetRep
        {
            public Erreur error;
            public string filecontent;
            public string editcount;
        }

        /// <summary>
        /// Name and description pair, listed in SignFileListRep so that clients can fill a bank
        /// filter.
        /// </summary>
        public class Bank
        {
            public string name;
            public string description;
        }

        public class Client
        {
            public string name;
            public string description;
        }

        public class Service
        {
            public string name;
            public string description;
        }

        /// <summary>
        /// Amount statistics for one file, kept as strings together with their currency. The list
        /// reply has one entry per element of FileInfo.amountlist.
        /// </summary>
        public class Amount
        {
            public string min;
            public string max;
            public string average;
            public string total;
            public string currency;
        }

        /// <summary>
        /// Two signature slots, each with its own date, all stored as strings.
        /// </summary>
        public class SignInfos
        {
            public string sign1;
            public string date1;
            public string sign2;
            public string date2;
        }

        /// <summary>
        /// One row of the file list. Nearly every value is a string, flags and counts included, so
        /// the client has to parse them. Several values come as a list plus a separate count field,
        /// for example creditorlist with creditornb. Each count is its own string and is not worked
        /// out from its list here.
        /// </summary>
        public class FileInfo
        {
            public string guid;
            public string reference;
            public string refant;
            public string refext;
            public string depositdate;
            public string bank;
            public string service;
            public string typeservice;
            public List<string> creditorlist;
            public string creditornb;
            public List<string> caccountlist;
            public string caccountnb;
            public List<string> debtorlist;
            public string debtornb;
            public List<string> daccountlist;
            public string daccountnb;
            public string signint;
            public List<string> dateexeclist;
            public List<Amount> amountlist;
            public string nbtrn;
            public string nbtrnvisible;
            public string urgent;
            public string canedit;
            public string candelete;
            public string canunlock;
            public string locktype;
            public string hasreject;
            public string secprot;
            public string pki;
            public string sealalgo;
            public string ctrlaf;
            public string vps;
            public string vfs;
            public string vc;
            public string arcflag;
            public string arctext;
            public SignInfos signinfos;
            public string signcert;
        }

        /// <summary>
        /// One entry in a user certificate's ebics list. It records the part, uid, init flag,
        /// service and client as strings.
        /// </summary>
        public class UserEbicsCert
        {
            public string part;
            public string uid;
            public string initflag;
            public string service;
            public string client;
        }

        /// <summary>
        /// Certificate summary for the current user. It holds dates as strings, a list of
        /// UserEbicsCert entries, and the rssp and url values.
        /// </summary>
        public class UserCert
        {
            public string name;
            public string serial;
            public string receive;
            public string expire;
            public List<UserEbicsCert> ebics;
            public string rssp;
            public string url;
        }

        /// <summary>
        /// Reply to a file list request. It holds the page of files, an int totalRecords, the
        /// user's certificates, and the service, bank and currency lists used for filters, all
        /// beside the error.
        /// </summary>
        public class SignFileListRep
        {
            public List<FileInfo> filelist;
            public int totalRecords;
            public string userpwd;
            public List<UserCert> usercerts;
            public Erreur error;
            public List<Service> services;
            public List<Bank> banks;
            public List<Ccy> currencies;
        }

        /// <summary>
        /// Filters on the transactions inside a file. Every member is optional, so null means that
        /// criterion is not set. StringLength and the value-list check both accept null.
        /// </summary>
        public class SignFileListTransFilter
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "DEB", Required = false, Description = "Debtor name")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string debtor { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Debtor BIC")]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string dbic { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "111112222255555555555", Required = false, Description = "Debtor account")]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string daccount { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "CRED", Required = false, Description = "Creditor name")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string creditor { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Creditor BIC")]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cbic { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "111112222255555555555", Required = false, Description = "Creditor account")]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string caccount { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "REF1", Required = false, Description = "Reference")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string reference { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "MOT1", Required = false, Description = "Reason")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string reason { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "ECO", Required = false, Description = "Economical reason")]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string ecoreason { get; set; }
            /// <summary>
            /// DataTypeAttribute only marks the kind of data and does not check the format. A value
            /// that is not in yyyy-MM-dd form therefore passes validation and reaches later code as
            /// an unparsed string.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string dateexecfrom { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string dateexecto { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency code")]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string currency { get; set; }
            /// <summary>
            /// DataType.Currency is a hint as well. Amounts stay strings and are not range-checked
            /// by these attributes, so "10000.00" and "abc" both pass.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "10000.00", Required = false, Description = "Amount from (included)")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            public string amountfrom { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "20000.00", Required = false, Description = "Amount to (included)")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            public string amountto { get; set; }
            /// <summary>
            /// The accepted list is given to EnsureElementInList, and only "0" and "1" are in it.
            /// Null passes, because the property is not Required.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Urgent : 0 for NO, 1 for YES")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string urgent { get; set; }
        }

        /// <summary>
        /// One generic condition of the form field, operator, values. The field name is only
        /// limited to 30 characters and is not checked against a list of columns.
        /// </summary>
        public class FilterCondition
        {
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string field { get; set; }
            /// <summary>
            /// There are twelve accepted operators. eqdate is listed apart from eq, and the gt,
            /// gte, lt and lte operators sit beside the text operators contains, startswith and
            /// endswith.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "eq", Required = false, Description = "Type of operator")]
            [EnsureElementInList(new string[] { "eq", "neq", "contains", "startswith", "endswith", "isnull", "isnotnull", "gt", "gte", "lt", "lte", "eqdate" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string op { get; set; }
            /// <summary>
            /// This is a list, so operators that take several values can use one condition. The
            /// values themselves are not validated.
            /// </summary>
            [DataMember]
            public List<string> values { get; set; }
        }

        /// <summary>
        /// Top-level filter for the file list. Only typlist is required. Every other member narrows
        /// the result when set and is ignored when it is null.
        /// </summary>
        public class SignFileListFilter
        {
            /// <summary>
            /// Chooses which list to query. Only TOSIGN, SIGNED and ARCHIVED are accepted, and
            /// Required rejects a missing value.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "TOSIGN", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "TOSIGN", "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            /// <summary>
            /// Generic conditions that sit beside the named filter members below. An empty or null
            /// list adds none.
            /// </summary>
            [DataMember]
            public List<FilterCondition> value { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank name")]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string bank { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service name")]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string service { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "REFEXT", Required = false, Description = "External reference")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string refext { get; set; }
            /// <summary>
            /// Accepts a bare "i" or "r", or one of those letters followed by a two-digit pair from
            /// 01, 11, 02, 12 or 22, which makes twelve values in all. For example, "r12" is
            /// accepted and "r21" is rejected.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "i01", Required = false, Description = "Signature : i for Internal, r for Real, i01 for Internal (0/1) or r12 for Real (1/2)")]
            [EnsureElementInList(new string[] { "i", "r", "i01", "i11", "i02", "i12", "i22", "r01", "r11", "r02", "r12", "r22" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string signint { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Deposit date from : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string depositdatefrom { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Deposit date to (excluded) : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string depositdateto { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string dateexecfrom { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            public string dateexecto { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "10000.00", Required = false, Description = "Amount from (included)")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            public string amountfrom { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "20000.00", Required = false, Description = "Amount to (included)")]
            [DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            public string amountto { get; set; }
            /// <summary>
            /// Only "1", "2" or "3" are accepted, and it applies to the archive flag found on
            /// FileInfo.arcflag.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "1 for Sent, 2 for Stopped, 3 for Returned")]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string arcflag { get; set; }
            /// <summary>
            /// Nested transaction filter. Its own attributes are declared on
            /// SignFileListTransFilter.
            /// </summary>
            [DataMember]
            public SignFileListTransFilter filtertrans { get; set; }
        }

        /// <summary>
        /// Context for the calling widget, with account restrictions and two role flags. It is a
        /// public field with no DataMember or validation attributes, unlike the validated members
        /// of the requests that hold it.
        /// </summary>
        public class WidgetParams
        {
            public string authorizedaccounts;
            public string accountvalue;
            public string bicvalue;
            public bool isuserferate;
            public bool isuseradmin;
        }

        /// <summary>
        /// File list request. Its property initializers give the defaults for paging and sorting
        /// when the caller leaves them out, starting at page 1 with up to 1000 rows sorted on
        /// REFERENCE.
        /// </summary>
        public class SignFileListReq
        {
            public WidgetParams widgetparams;
            /// <summary>
            /// The filter is not marked Required, so a request may arrive with no filter at all.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public SignFileListFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            /// <summary>
            /// Fourteen columns are accepted. The initializer sets REFERENCE, which is in the list,
            /// so the default always passes validation.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : REFERENCE (default), REFEXT, DEPOSITDATE, BANK, SERVICE, DEBTORLIST, DACCOUNTLIST, CREDITORLIST, CACCOUNTLIST, SIGNINT, DATEEXECLIST, NBTRN, URGENT, AMOUNTLIST")]
            [EnsureElementInList(new string[] { "REFERENCE", "REFEXT", "DEPOSITDATE", "BANK", "SERVICE", "DEBTORLIST", "DACCOUNTLIST", "CREDITORLIST", "CACCOUNTLIST", "SIGNINT", "DATEEXECLIST", "NBTRN", "URGENT", "AMOUNTLIST" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "REFERENCE";
            [DataMember]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Range is inclusive at both ends. 1 and 1000 pass, while 0 or 1001 fail with the
            /// "between 1 and 1000" message.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// The page number is checked the same way, with an inclusive range from 1 to 100000.
            /// Paging starts at 1, not 0.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Identifies a file by both its guid and its numeric reference. Edition, ticket, unlock
        /// and send requests all use it.
        /// </summary>
        public class FileRef
        {
            /// <summary>
            /// Uses the same 1 to 50 character pattern of letters, digits and hyphens as the other
            /// guids, so the lowercase example guid with its hyphens passes.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "9ea9d1a5-3d51-444e-b540-b247ab595c59", Required = false, Description = "File GUID")]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string guid { get; set; }
            /// <summary>
            /// Required cannot fail on a non-nullable int. No value here is null, so the attribute
            /// never rejects a reference.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "123", Required = false, Description = "File reference")]
            public int reference { get; set; }
        }

        /// <summary>
        /// Asks for an edition of one file to be created. The reply's guid is then used in
        /// SignFileEditionGetReq to fetch the content.
        /// </summary>
        public class SignFileEditionCreateReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "TOSIGN", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "TOSIGN", "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "File reference/guid")]
            public FileRef fileref { get; set; }
        }

        /// <summary>
        /// Fetches a file edition. The request repeats the typlist and fileref of the create
        /// request, and adds the edition guid that the create reply returned.
        /// </summary>
        public class SignFileEditionGetReq
        {
            public WidgetParams widgetparams;            
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "TOSIGN", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "TOSIGN", "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "File reference/guid")]
            public FileRef fileref { get; set; }
            /// <summary>
            /// The edition guid is required and uses the same pattern as the other guids, so it
            /// matches what SignFileEditionCreateRep.guid carries.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "Edition guid")]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string guid { get; set; }
        }

        /// <summary>
        /// Reply to edition creation, with the same field shape as the certificate ticket create
        /// reply.
        /// </summary>
        public class SignFileEditionCreateRep
        {
            public Erreur error;
            public string guid;
            public string refreshtime;
        }

        /// <summary>
        /// Reply to an edition Get, with the same shape as the certificate ticket Get reply:
        /// content, edit count and error.
        /// </summary>
        public class SignFileEditionGetRep
        {
            public Erreur error;
            public string filecontent;
            public string editcount;
        }

        /// <summary>
        /// Creates a ticket covering several files at once, which is why it holds a list of
        /// references instead of a single fileref.
        /// </summary>
        public class SignFileTicketCreateReq
        {
            public WidgetParams widgetparams;
            /// <summary>
            /// TOSIGN is missing from the accepted values here, so tickets can only be requested
            /// for signed or archived files.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNED", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            /// <summary>
            /// Required only rejects a null list. An empty list passes the attribute, and each
            /// FileRef inside it is described by its own class.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
        }

        /// <summary>
        /// Fetches the ticket result. It sends the same list type and reference list as the create
        /// request together with the guid that the create reply returned.
        /// </summary>
        public class SignFileTicketGetReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNED", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "Edition guid")]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string guid { get; set; }
        }

        /// <summary>
        /// Unlocks a set of files. Unlike ticket requests, it accepts all three list types.
        /// </summary>
        public class SignFileUnlockReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "TOSIGN", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "TOSIGN", "SIGNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
        }

        /// <summary>
        /// Reply to an unlock. It only carries the error, so a successful unlock returns no
        /// payload.
        /// </summary>
        public class SignFileUnlockRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Sends a set of files. There is no typlist member, so only the references pick the files.
        /// </summary>
        public class SignFileSendReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
        }

        /// <summary>
        /// Reply to a send. Like the unlock reply, it only carries the error.
        /// </summary>
        public class SignFileSendRep
        {
            public Erreur error;
        }

        public partial class SignFileHCA
        {
            /// <summary>
            /// Common name for the signing certificate, optional and at most 256 characters. Null
            /// passes both attributes.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = false, Description = "Common Name")]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cn { get; set; }
        }
    }
}
