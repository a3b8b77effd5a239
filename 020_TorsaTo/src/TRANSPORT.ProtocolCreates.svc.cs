/*
 * Declares the request bodies that the TRANSPORT service takes when it creates a transport
 * contract. There is one nested class per channel kind: EBICS, file, mail, ETEBAC3, external
 * program, PADEF, SFTP and FTP, plus a script variable entry used by the FTP body. Each class is a
 * plain property bag, and its rules live in attributes: StringLength caps text length,
 * EnsureElementInList names the allowed codes, RegularExpression limits numeric text and Required
 * marks mandatory fields. SwaggerWcfProperty only feeds the generated API description. Yes/no
 * options are strings holding "0" or "1", several with a default from the property initializer.
 */
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region TRSPRTADMRefContractEbicsCreateReq
        public partial class TrsprtAdmRefContractEbicsCreateReq
        {
            /// <summary>
            /// Caps the reconciliation session name at 8 characters, so "CNX" passes and a
            /// 9-character name fails. StringLength sets no minimum and lets null through, so
            /// leaving the value out is accepted.
            /// </summary>
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CNX", Required = false, Description = "EBICS write reconciliation session")]
            public string writereccnx { get; set; }

            /// <summary>
            /// No count, length or list attribute is attached, so this list passes the attributes
            /// shown with any number of entries, including none or null.
            /// </summary>
            [DataMember]
            public List<ContractInfoParam> writeparams { get; set; }

            /// <summary>
            /// A two-value string flag, "0" or "1", rather than a boolean, in the same form as the
            /// other yes/no options here. It starts at "0" when the object is built with new.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "EBICS connection test mode : 0 for NO, 1 for YES")]
            public string testmode { get; set; } = "0";

            /// <summary>
            /// Same "0"/"1" form; per its description, "1" asks for different transport
            /// certificates for each signatory.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "EBICS connection use different transport certificates for signatories : 0 for NO, 1 for YES")]
            public string autocert { get; set; } = "0";

            /// <summary>
            /// Accepts only the four listed words; the initializer gives "NONE".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "NONE", "TODAY", "YESTERDAY", "FIXE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "NONE", Required = false, Description = "EBICS period type : NONE (default), TODAY, YESTERDAY or FIXE")]
            public string readperiodtype { get; set; } = "NONE";

            /// <summary>
            /// Same two-value form. No attribute links this flag to writereccnx, so "1" is accepted
            /// even when no session name is given.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "EBICS write reconciliation flag : 0 for NO, 1 for YES")]
            public string writerecflag { get; set; } = "0";
        }
        #endregion

        #region TRSPRTADMRefContractFileCreateReq
        /// <summary>
        /// Request for a file-based contract: a read file and a write file of up to 256 characters
        /// each, plus two "0"/"1" options for the source and the target.
        /// </summary>
        public class TrsprtAdmRefContractFileCreateReq
        {
            /// <summary>
            /// The 256-character limit counts the whole string, so a full path must fit within it,
            /// not just the file name.
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Same 256-character limit as readfile.
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            /// <summary>
            /// Per its description, "1" asks for the read source to be deleted; defaults to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Delete source : 0 for NO, 1 for YES")]
            public string readdeletesrc { get; set; } = "0";

            /// <summary>
            /// Per its description, "1" allows overwriting the write target; defaults to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Overwrite target : 0 for NO, 1 for YES")]
            public string writeoverwritetarget { get; set; } = "0";
        }
        #endregion

        #region TRSPRTADMRefContractMailCreateReq
        /// <summary>
        /// Request for a mail-based contract. The write side holds subject, body and address; the
        /// read side holds emitter address, attachment name, and a search string with a scope code.
        /// </summary>
        public class TrsprtAdmRefContractMailCreateReq
        {
            /// <summary>
            /// Subject text is limited to 100 characters.
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OBJECT", Required = false, Description = "Object")]
            public string writeobject { get; set; }

            /// <summary>
            /// Body is limited to 255 characters. A longer text fails validation; nothing in this
            /// class shortens it.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TEXT", Required = false, Description = "Body")]
            public string writetext { get; set; }

            /// <summary>
            /// Up to 512 characters. StringLength checks only length, so no attribute here checks
            /// that the text is a well-formed address.
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "to@gmail.com", Required = false, Description = "Sender address")]
            public string writeaddress { get; set; }

            /// <summary>
            /// Same 512-character cap, and the same absence of any format check, as writeaddress.
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "from@gmail.com", Required = false, Description = "Emitter address")]
            public string reademitaddress { get; set; }

            /// <summary>
            /// Up to 255 characters; the example shows a full path may be given, not only a bare
            /// name.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\PJ.TXT", Required = false, Description = "Attachment name")]
            public string readpjname { get; set; }

            /// <summary>
            /// Search text of up to 50 characters; readsearchflag below chooses where it is looked
            /// for.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TOSEARCH", Required = false, Description = "Search string")]
            public string readsearchstr { get; set; }

            /// <summary>
            /// A three-value code rather than a flag. Per its description, "0" searches the subject
            /// only, "1" the body only and "2" both; defaults to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Search flag : 0 for Object only, 1 for body only, 2 for both")]
            public string readsearchflag { get; set; } = "0";
        }
        #endregion

        #region TrsprtAdmRefContractEtebac3CreateReq
        /// <summary>
        /// Request for an ETEBAC3 contract: three parameter strings of at most 72 characters each,
        /// with no defaults and no fixed codes.
        /// </summary>
        public class TrsprtAdmRefContractEtebac3CreateReq
        {
            /// <summary>
            /// Capped at 72 characters; the 8-character example leaves room for longer parameter
            /// strings up to that limit.
            /// </summary>
            [DataMember]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12345678", Required = false, Description = "Write parameters")]
            public string writeparams { get; set; }

            /// <summary>
            /// Read parameters, with the same 72-character cap.
            /// </summary>
            [DataMember]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12345678", Required = false, Description = "Read parameters")]
            public string readparams { get; set; }

            /// <summary>
            /// Recall parameters share the read prefix and the same 72-character limit.
            /// </summary>
            [DataMember]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12345678", Required = false, Description = "Recall parameters")]
            public string readrecall { get; set; }
        }
        #endregion

        #region TrsprtAdmRefContractExtCreateReq
        /// <summary>
        /// Request for a contract driven by an external program. It holds write and read parameters
        /// with their files, each capped at 256 characters, plus overwrite and delete options in
        /// "0"/"1" form.
        /// </summary>
        public class TrsprtAdmRefContractExtCreateReq
        {
            /// <summary>
            /// Allows 256 characters, against 72 for the ETEBAC3 parameters. A 100-character value
            /// valid here would therefore fail if sent as ETEBAC3 parameters.
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12345678", Required = false, Description = "Write parameters")]
            public string writeparams { get; set; }

            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\FILEOUT.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12345678", Required = false, Description = "Read parameters")]
            public string readparams { get; set; }

            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\FILEIN.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Same overwrite option as the file contract, default "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Overwrite target : 0 for NO, 1 for YES")]
            public string writeoverwritetarget { get; set; } = "0";

            /// <summary>
            /// Same delete-source option as the file contract, default "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Delete source : 0 for NO, 1 for YES")]
            public string readdeletesrc { get; set; } = "0";
        }
        #endregion

        #region TrsprtAdmRefContractPadefCreateReq
        /// <summary>
        /// Request for a PADEF contract. It holds a connection identity (URL, contract, user, PIN),
        /// a read side choosing entity, file type, reference and period, and a write side
        /// describing records by size, amount position and length, and currency.
        /// </summary>
        public class TrsprtAdmRefContractPadefCreateReq
        {
            /// <summary>
            /// Plain text of up to 256 characters; nothing here checks that it is a well-formed
            /// URL.
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "URL", Required = false, Description = "Url")]
            public string url { get; set; }

            /// <summary>
            /// Contract and user are each capped at 30 characters.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CTR", Required = false, Description = "Contract")]
            public string contract { get; set; }

            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }

            /// <summary>
            /// Held as a plain string like the other fields, capped at 30 characters.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PIN", Required = false, Description = "Pin")]
            public string pin { get; set; }

            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RENTITY", Required = false, Description = "Read entity")]
            public string readentity { get; set; }

            /// <summary>
            /// Limited to 10 characters; the 7-character example fits.
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RENTITY", Required = false, Description = "Read file type")]
            public string readfiletype { get; set; }

            /// <summary>
            /// Per its description, this is used with readperiodtype "FIXE". DataType marks the
            /// value as a date-time for metadata but is not a format check, and no StringLength or
            /// RegularExpression is attached. The yyyy-MM-dd shape is therefore only stated in the
            /// description.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Read period date (FIXE) : yyyy-MM-dd for a date")]
            public string readperioddate { get; set; }

            /// <summary>
            /// Per its description, this is used with "YESTERDAY". The limit is 4 characters, so
            /// "2024" fits exactly and a fifth character fails.
            /// </summary>
            [DataMember]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "2024", Required = false, Description = "Read period calendar (YESTERDAY)")]
            public string readperiodcalendar { get; set; }

            /// <summary>
            /// Read and write references each allow up to 30 characters.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RREF", Required = false, Description = "Read reference")]
            public string readreference { get; set; }

            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WENTITY", Required = false, Description = "Write entity")]
            public string writeentity { get; set; }

            /// <summary>
            /// Write file type, limited to 10 characters like the read one.
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WENTITY", Required = false, Description = "Write file type")]
            public string writefiletype { get; set; }

            /// <summary>
            /// RegularExpression must match the whole value, so "1024" passes, while "10a4" and the
            /// 10-digit "1234567890" fail; null or empty passes. With at most 9 digits, any
            /// accepted value is at most 999999999, below the Int32 maximum.
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1024", Required = false, Description = "Write record size")]
            public string writerecordsize { get; set; }

            /// <summary>
            /// Same 0-to-9-digit rule: "8" passes, and "-8" fails because the minus sign is not a
            /// digit.
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "8", Required = false, Description = "Write amount size")]
            public string writeamountlength { get; set; }

            /// <summary>
            /// Same digit rule, e.g. "15" passes. No attribute relates position or length to
            /// writerecordsize, so a position beyond the record size is still accepted.
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "15", Required = false, Description = "Write amount position")]
            public string writeamountpos { get; set; }

            /// <summary>
            /// Up to 10 characters; the example is a three-letter currency code.
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Write currency")]
            public string writecurrency { get; set; }

            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WREF", Required = false, Description = "Write reference")]
            public string writereference { get; set; }

            /// <summary>
            /// The four period words, defaulting to "NONE". Per their descriptions, readperioddate
            /// goes with "FIXE" and readperiodcalendar with "YESTERDAY", but no attribute ties them
            /// together.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "NONE", "TODAY", "YESTERDAY", "FIXE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "NONE", Required = false, Description = "Read period type : NONE (default), TODAY, YESTERDAY or FIXE")]
            public string readperiodtype { get; set; } = "NONE";
        }
        #endregion

        #region ContractScriptReq
        /// <summary>
        /// One script variable for the FTP contract's scriptvars list: the script it belongs to,
        /// its name, its value and a type code. All four properties carry Required. Under default
        /// Required settings, each must be present and not empty or white space.
        /// </summary>
        public class ContractScriptVariableReq
        {
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IN.SIN", Required = false, Description = "Script file name")]
            public string script { get; set; }

            /// <summary>
            /// An empty name fails Required, and a 51-character name fails StringLength.
            /// </summary>
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VAR", Required = false, Description = "Variable name")]
            public string name { get; set; }

            /// <summary>
            /// Value of up to 240 characters. Per its description, type "3" marks it as a password,
            /// yet it is still held as a plain string.
            /// </summary>
            [Required]
            [StringLength(240, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VAR", Required = false, Description = "Variable value")]
            public string value { get; set; }

            /// <summary>
            /// One of the four codes "0" to "3". There is no default, so Required fails when the
            /// value is omitted.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Variable type : 0 for Alphanumeric, 1 for Numeric, 2 for Date, 3 for Password ")]
            public string type { get; set; }
        }
        #endregion

        #region TrsprtAdmRefContractSftpCreateReq
        /// <summary>
        /// Request for an SFTP contract. It holds credentials and a key file with an authentication
        /// type code. The read side has a directory, pre-receive command, file, and delete or
        /// rename options; the write side has a directory, pre-send command, file and command-file
        /// options.
        /// </summary>
        public class TrsprtAdmRefContractSftpCreateReq
        {
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }

            /// <summary>
            /// Up to 80 characters. No attribute makes it mandatory when authtype needs a password.
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }

            /// <summary>
            /// Key file path of up to 260 characters, the same cap as the directories.
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\SSHFILE.PEM", Required = false, Description = "Private key file")]
            public string sshfile { get; set; }

            /// <summary>
            /// Key file password of up to 80 characters; per its description, it is used with
            /// authtype "4" or "5".
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PWDFILE", Required = false, Description = "Private key file password")]
            public string sshpwd { get; set; }

            /// <summary>
            /// Only "0", "1", "4" and "5" are listed, so "2" or "3" fails. There is no default, so
            /// the value stays null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Authentication type : 0 for NONE, 1 for PASSWORD, 4 for SSH FILE, 5 for both")]
            public string authtype { get; set; }

            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\READ", Required = false, Description = "Read directory")]
            public string readdirectory { get; set; }

            /// <summary>
            /// Command text of up to 512 characters, run before receiving per its description.
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Read command before receive")]
            public string readcmdbeforerecv { get; set; }

            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// "0"/"1" option, default "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Read delete file : 0 for NO, 1 for YES")]
            public string readdeletefile { get; set; } = "0";

            /// <summary>
            /// When "1", readnewfilename below gives the new name. No attribute requires that name
            /// to be set.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Read rename file : 0 for NO, 1 for YES")]
            public string readrenamefile { get; set; } = "0";

            /// <summary>
            /// Up to 255 characters, five fewer than the 260 allowed for readfile.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RENAMED.TXT", Required = false, Description = "Read renamed file")]
            public string readnewfilename { get; set; }

            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\WRITE", Required = false, Description = "write directory")]
            public string writedirectory { get; set; }

            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Write command before send")]
            public string writecmdbeforesend { get; set; }

            /// <summary>
            /// Write file name, up to 260 characters.
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            /// <summary>
            /// Per its description, "1" sends a command file after the write, and the two
            /// properties below name the local and remote command files, each up to 255 characters.
            /// Defaults to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write send command file after : 0 for NO, 1 for YES")]
            public string writesendcmdfile { get; set; } = "0";

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\LOCAL.TXT", Required = false, Description = "Write local command file")]
            public string writelocalcmdfile { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\REMOTE.TXT", Required = false, Description = "Write remote command file")]
            public string writeremotecmdfile { get; set; }
        }
        #endregion

        #region TrsprtAdmRefContractFtpCreateReq
        public partial class TrsprtAdmRefContractFtpCreateReq
        {
            /// <summary>
            /// A public field, not a property, with no Required, length or count attribute, so any
            /// number of entries or none passes here. Each entry's rules are the attributes on
            /// ContractScriptVariableReq.
            /// </summary>
            [DataMember]
            public List<ContractScriptVariableReq> scriptvars;

            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }

            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }

            /// <summary>
            /// Account, capped at 80 characters like user and password.
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ACCOUNT", Required = false, Description = "Account")]
            public string account { get; set; }

            /// <summary>
            /// Must be one of the two listed engine names; there is no default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "JScript", "VBScript" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "VBScript", Required = false, Description = "Script engine : JScript or VBScript")]
            public string scriptengine { get; set; }

            /// <summary>
            /// Login and logout script names are capped at 12 characters, below the 50 allowed for
            /// a script name in ContractScriptVariableReq. A name valid there can therefore be too
            /// long here.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CNX", Required = false, Description = "Login script")]
            public string scriptbegin { get; set; }

            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "DEC", Required = false, Description = "Logout script")]
            public string scriptend { get; set; }

            /// <summary>
            /// Read directory and read file allow 100 characters each here, against 260 in the SFTP
            /// request.
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\READ", Required = false, Description = "Read directory")]
            public string readdirectory { get; set; }

            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Command text of up to 512 characters, the same cap as in the SFTP request.
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Read command before receive")]
            public string readcmdbeforerecv { get; set; }

            /// <summary>
            /// Date format mask of up to 255 characters; the example gives it as a pattern of
            /// letters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "AAAAMMJJ", Required = false, Description = "Read date format")]
            public string readdatefmt { get; set; }
        }
        #endregion
    }
}
