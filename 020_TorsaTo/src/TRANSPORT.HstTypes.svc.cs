using static TorsaTo.DTS;
using static LORDENEX.CNTR;
using static LORDENEX.HST;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        /// <summary>
        /// HstStmtListReq class
        /// </summary>
        public partial class HstStmtListReq
        {
            /// <summary>
            /// sortedColumn property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : SERVICE, PARTNER, CLIENT, ACCOUNT, DATEEXEC, STATUS, DATESTATUS (default), AMOUNT, NBREM, NBTRN")]
            [EnsureElementInList(new[] { "SERVICE", "PARTNER", "CLIENT", "ACCOUNT", "DATEEXEC", "STATUS", "DATESTATUS", "AMOUNT", "NBREM", "NBTRN" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "DATESTATUS";

            /// <summary>
            /// sortOrder property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// pageSize property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// currentPage property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// HstStmtListRep class
        /// </summary>
        public class HstStmtListRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// hstlist property
            /// </summary>
            public List<Hst> hstlist;
            /// <summary>
            /// totalRecords property
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// HstService list
            /// </summary>
            public List<LORDENEX.HST.Service> servicelist;
            /// <summary>
            /// HstEntity list
            /// </summary>
            public List<Entity> entitylist;
        }

        /// <summary>
        /// HstStmtRemListFilter class
        /// </summary>
        public class HstStmtRemListFilter
        {
            /// <summary>
            /// Get the SAGEDTS file id
            /// </summary>
            [DataMember(IsRequired = false)]
            [RegularExpression("[A-Za-z0-9\\-]{0,37}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "R211013-150033-785", Required = false, Description = "File id")]
            public string searchfileid { get; set; }

            /// <summary>
            /// Get the reference
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REF123", Required = false, Description = "Reference")]
            public string searchreference { get; set; }
            
            /// <summary>
            /// Get the account
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "1245", Required = false, Description = "Account number")]
            public string searchaccount { get; set; }
                        
            /// <summary>
            /// Get the date exec from
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Operation date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }

            /// <summary>
            /// Get the date exec to
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Operation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
        }

        /// <summary>
        /// HstStmtRemListReq request
        /// </summary>
        public class HstStmtRemListReq
        {
            /// <summary>
            /// filter property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstStmtRemListFilter filter { get; set; }

            /// <summary>
            /// bGetCount property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// sortedColumn property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Sorted column : REFERENCE (default), ACCOUNT, DATEEXEC, NBTRN")]
            [EnsureElementInList(new[] { "REFERENCE", "ACCOUNT", "DATEEXEC", "NBTRN" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "REFERENCE";

            /// <summary>
            /// sortOrder property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// pageSize property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// currentPage property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// HstStmtRemListRep class
        /// </summary>
        public class HstStmtRemListRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// hstremlist property
            /// </summary>
            public List<HstRem> hstremlist;

            /// <summary>
            /// totalRecords property
            /// </summary>
            public int totalRecords;
        }

        /// <summary>
        /// HstStmtTrnListFilter class
        /// </summary>
        public class HstStmtTrnListFilter
        {
            /// <summary>
            /// Get the SAGEDTS file id
            /// </summary>
            [DataMember(IsRequired = false)]
            [RegularExpression("[A-Za-z0-9\\-]{0,37}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "R211013-150033-785", Required = false, Description = "File id")]
            public string searchfileid { get; set; }

            /// <summary>
            /// Get the SAGEDTS internal number
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "0001", Required = false, Description = "Internal remittance number")]
            public string searchhpnum { get; set; }

            /// <summary>
            /// Get the reference
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REF123", Required = false, Description = "Reference")]
            public string searchreference { get; set; }

            /// <summary>
            /// Get the amount 1 type
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }

            /// <summary>
            /// Get the amount 1
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "-2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }

            /// <summary>
            /// Get the amount 2 type
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }

            /// <summary>
            /// Get the amount 2
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }
                        
            /// <summary>
            /// Get the date exec from
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Operation date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }

            /// <summary>
            /// Get the date exec to
            /// </summary>
            [DataMember(IsRequired = false)]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Operation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
        }

        /// <summary>
        /// HstStmtTrnListReq request
        /// </summary>
        public class HstStmtTrnListReq
        {
            /// <summary>
            /// filter property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstStmtTrnListFilter filter { get; set; }

            /// <summary>
            /// bGetCount property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// sortedColumn property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Sorted column : POSITION (default), HPREF, ACCOUNT, AMOUNT, REFERENCE, DATEEXEC")]
            [EnsureElementInList(new[] { "POSITION", "HPREF", "ACCOUNT", "AMOUNT", "REFERENCE", "DATEEXEC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "POSITION";

            /// <summary>
            /// sortOrder property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "ASC";

            /// <summary>
            /// pageSize property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// currentPage property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// HstStmtTrnListRep class
        /// </summary>
        public class HstStmtTrnListRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// hsttrnlist property
            /// </summary>
            public List<HstTrn> hsttrnlist;
            /// <summary>
            /// totalRecords property
            /// </summary>
            public int totalRecords;
        }

        /// <summary>
        /// HstEditionReq request
        /// </summary>
        public class HstEditionReq
        {
            /// <summary>
            /// type property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = "PAY", Required = false, Description = "PAY for Payments or STMT for Statements")]
            [EnsureElementInList(new[] { "PAY", "STMT" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string type { get; set; }

            /// <summary>
            /// reference property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = "R210908-103600-430", Required = true, Description = "Reference")]
            [RegularExpression("[A-Za-z0-9\\-]{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string reference { get; set; }
        }

        /// <summary>
        /// HstEditionRep class
        /// </summary>
        public class HstEditionRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// file property
            /// </summary>
            public string file;
        }

        /// <summary>
        /// HstRelaunchReq request
        /// </summary>
        public class HstRelaunchReq
        {
            /// <summary>
            /// type property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = "PAY", Required = false, Description = "PAY for Payments or STMT for Statements")]
            [EnsureElementInList(new[] { "PAY", "STMT" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string type { get; set; }

            /// <summary>
            /// listref property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = new[] { "R210908-103600-430", "R210908-103904-035" }, Required = true, Description = "Reference list")]
            [EnsureElementRegularExpression("[A-Za-z0-9\\-]{1,18}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            public string[] listref { get; set; }
        }

        /// <summary>
        /// HstRelaunchRep class
        /// </summary>
        public class HstRelaunchRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// BankCntListFilter class
        /// </summary>
        public class BankCntListFilter
        {
            /// <summary>
            /// Get the filtered client
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CIENT", Required = false, Description = "Client name")]
            public string filterclient { get; set; }

            /// <summary>
            /// Get the filtered partner
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Partner name")]
            public string filterpartner { get; set; }

            /// <summary>
            /// Get the filtered protocol
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "swiftnet", "http", "ascii", "xyzmodem", "kermit", "ebics", "file", "ext", "fdw", "pesitd", "pesite", "x400", "mail", "ubs" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
            public string filterprotocol { get; set; }

            /// <summary>
            /// Get the filtered status
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "0: 1: ")]
            public string filterstatus { get; set; }

            /// <summary>
            /// Get the filtered label
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "contract label", Required = false, Description = "Status : FAILED, SUCCESS, WAITING")]
            public string findcntrbylabel { get; set; }

            /// <summary>
            /// Get the filtered reference
            /// </summary>
            [DataMember(IsRequired = false)]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "contract reference", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string findcntrbyref { get; set; }
        }

        /// <summary>
        /// BankCntrListReq request
        /// </summary>
        public class BankCntrListReq
        {
            /// <summary>
            /// filter property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public BankCntListFilter filter { get; set; }

            /// <summary>
            /// sortedColumn property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "LABEL", Required = false, Description = "Sorted column : LABEL (default),CLIENT,BANK,REF,PROTOCOLE,STATUS,SERVICE")]
            [EnsureElementInList(new[] { "LABEL", "CLIENT", "BANK", "REF", "STATUS" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "LABEL";

            /// <summary>
            /// sortOrder property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// pageSize property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// currentPage property
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// BankCntListRep class
        /// </summary>
        public class BankCntrListRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// totalRecords property
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// bankcntrlist property
            /// </summary>
            public List<BankCntr> bankcntrlist;
        }

        /// <summary>
        /// BankCntrDataRep class
        /// </summary>
        public class BankCntrDataRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// clientlist property
            /// </summary>
            public List<Client> clientlist;
            /// <summary>
            /// partnerlist property
            /// </summary>
            public List<Partner> partnerlist;
            /// <summary>
            /// servicelist property
            /// </summary>
            public List<LORDENEX.CNTR.Service> servicelist;
            /// <summary>
            /// fileformatlist property
            /// </summary>
            public List<FileFormat> fileformatlist;
            /// <summary>
            /// users property
            /// </summary>
            public List<User> users;
        }

        /// <summary>
        /// BankCntrCreateReq request
        /// </summary>
        public class BankCntrCreateReq
        {
            /// <summary>
            /// cntrdata property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string cntrdata { get; set; }

            /// <summary>
            /// cntrprot property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [EnsureElementInList(new[] { "ebics", "sftp", "swiftnet" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Banking communication contract")]
            public string cntrprot { get; set; }
        }

        /// <summary>
        /// BankCntrCreateRep class
        /// </summary>
        public class BankCntrCreateRep
        {
            /// <summary>
            /// Error property
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// BankCntrUpdateReq class
        /// </summary>
        public class BankCntrUpdateReq
        {
            /// <summary>
            /// cntrdata property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string cntrdata { get; set; }

            /// <summary>
            /// cntrprot property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [EnsureElementInList(new[] { "ebics", "sftp", "swiftnet" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Banking communication contract")]
            public string cntrprot { get; set; }
        }

        /// <summary>
        /// BankCntrUpdateRep class
        /// </summary>
        public class BankCntrUpdateRep
        {
            /// <summary>
            /// Error property
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// BankCntrUpdateGetDataReq class
        /// </summary>
        public class BankCntrUpdateGetDataReq
        {
            /// <summary>
            /// client property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CIENT", Required = true, Description = "Client name")]
            public string client { get; set; }

            /// <summary>
            /// partner property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner name")]
            public string partner { get; set; }

            /// <summary>
            /// protocol property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [EnsureElementInList(new[] { "sftp", "swiftpnp2", "alliancelite2", "swiftnet", "ebics" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Protocole")]
            public string protocol { get; set; }
        }

        /// <summary>
        /// BankCntrUpdateGetDataRep class
        /// </summary>
        public class BankCntrUpdateGetDataRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
            /// <summary>
            /// cntrdata property
            /// </summary>
            public string cntrdata { get; set; }
        }

        /// <summary>
        /// BankCntrOpposition class
        /// </summary>
        public class BankCntrOpposition
        {
            /// <summary>
            /// client property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CIENT", Required = true, Description = "Client name")]
            public string client { get; set; }

            /// <summary>
            /// partner property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner name")]
            public string partner { get; set; }

            /// <summary>
            /// protocol property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [EnsureElementInList(new[] { "sftp", "swiftpnp2", "alliancelite2", "swiftnet", "ebics" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Protocole")]
            public string protocol { get; set; }

            /// <summary>
            /// opposition property
            /// </summary>
            [DataMember(IsRequired = false)]
            [Required]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "In opposition: 1 for yes, 0 for no")]
            public string opposition { get; set; }
        }

        /// <summary>
        /// BankCntrValidReq class
        /// </summary>
        public class BankCntrValidReq
        {
            /// <summary>
            /// validcntr property
            /// </summary>
            public List<BankCntrOpposition> validcntr { get; set; }
        }

        /// <summary>
        /// BankCntrValidRep class
        /// </summary>
        public class BankCntrValidRep
        {
            /// <summary>
            /// error property
            /// </summary>
            public Erreur error;
        }
    }
}
