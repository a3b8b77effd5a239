using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    // Request/reply classes of the files to sign operations (ISIGN signfile*, signtranslist,
    // signcopyrightsget) and the file row of the monitor file history (signmonhstfile).
    public partial class SIGN : ISIGN
    {
        public class SignFileCheckCertReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cn { get; set; }
        }

        public class SignFileCheckCertRep
        {
            public Erreur error;
        }

        public class SignFileSealReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = false, Description = "Common Name")]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cn { get; set; }
        }

        /// <summary>
        /// The seal of one file: the value the signer's certificate signs, computed with the
        /// file's seal algorithm (FileInfo.sealalgo).
        /// </summary>
        public class FileSeal
        {
            public string guid;
            public string reference;
            public string sealalgo;
            public string seal;
        }

        public class SignFileSealRep
        {
            public Erreur error;
            public List<FileSeal> seallist;
        }

        /// <summary>
        /// The signature of one file, made from its seal (SignFileSealRep).
        /// </summary>
        public class FileSignature
        {
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "9ea9d1a5-3d51-444e-b540-b247ab595c59", Required = true, Description = "File GUID")]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string guid { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "123", Required = true, Description = "File reference")]
            public int reference { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "TUlJQ3R6Q0NBWitn", Required = false, Description = "Signature (base64 encoded)")]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string signature { get; set; }
        }

        /// <summary>
        /// An internal signature gives the signature password (pwd); a real signature gives the
        /// certificate (cn) and one signature per file.
        /// </summary>
        public class SignFileSignReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [DataMember]
            [RegularExpression("[A-Za-z0-9+/=]{1,20}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "cGFzc3dvcmQ=", Required = false, Description = "Password for internal signature (base64 encoded)")]
            public string pwd { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = false, Description = "Common Name")]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cn { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "List of file signatures")]
            public List<FileSignature> signatures { get; set; }
        }

        public class SignFileSignRep
        {
            public Erreur error;
        }

        public class SignFileAFStatusReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "File reference/guid")]
            public FileRef fileref { get; set; }
        }

        public class SignFileAFStatusRep
        {
            public Erreur error;
            public string status;
            public string description;
        }

        public class SignFileRefuseReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "Wrong amount", Required = false, Description = "Reason of the refusal")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string reason { get; set; }
        }

        public class SignFileRefuseRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Files to sign and signed files are archived with the flag and text FileInfo carries
        /// (arcflag, arctext).
        /// </summary>
        public class SignFileArchiveReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SIGNED", Required = false, Description = "Type of file list")]
            [EnsureElementInList(new string[] { "TOSIGN", "SIGNED" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string typlist { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "1 for Sent, 2 for Stopped, 3 for Returned")]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string arcflag { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "Sent by mail", Required = false, Description = "Archive text")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string arctext { get; set; }
        }

        public class SignFileArchiveRep
        {
            public Erreur error;
        }

        public class SignFilePurgeReq
        {
            public WidgetParams widgetparams;
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Description = "List of file reference/guid")]
            public List<FileRef> references { get; set; }
        }

        public class SignFilePurgeRep
        {
            public Erreur error;
        }

        /// <summary>
        /// One transaction of a file, with the fields SignFileListTransFilter filters on.
        /// </summary>
        public class TransInfo
        {
            public string debtor;
            public string dbic;
            public string daccount;
            public string creditor;
            public string cbic;
            public string caccount;
            public string reference;
            public string reason;
            public string ecoreason;
            public string dateexec;
            public string amount;
            public string currency;
            public string urgent;
        }

        public class SignTransListReq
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
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public SignFileListTransFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "DEBTOR", Required = false, Description = "Sorted column : REFERENCE (default), DEBTOR, DACCOUNT, CREDITOR, CACCOUNT, REASON, DATEEXEC, AMOUNT, CURRENCY")]
            [EnsureElementInList(new string[] { "REFERENCE", "DEBTOR", "DACCOUNT", "CREDITOR", "CACCOUNT", "REASON", "DATEEXEC", "AMOUNT", "CURRENCY" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { get; set; } = "REFERENCE";
            [DataMember]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { get; set; } = "DESC";
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { get; set; } = 1000;
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { get; set; } = 1;
        }

        public class SignTransListRep
        {
            public Erreur error;
            public List<TransInfo> translist;
            public int totalRecords;
        }

        public class SignCopyrightsGetReq
        {
            public WidgetParams widgetparams;
        }

        public class SignCopyrightsGetRep
        {
            public Erreur error;
            public string copyrights;
        }

        /// <summary>
        /// A row of the file history list, with the columns SignMonHstFileReq sorts on.
        /// </summary>
        public class MonFileInfo
        {
            public string guid;
            public string reference;
            public string refext;
            public string depositdate;
            public string bank;
            public string service;
            public string typeservice;
            public string entity;
            public string signint;
            public string status;
            public List<string> dateexeclist;
            public string hasreject;
        }
    }
}
