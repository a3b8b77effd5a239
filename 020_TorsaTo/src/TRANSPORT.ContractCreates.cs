/*
 * Declares the request bodies a client sends to create a transport contract, nested inside the
 * TRANSPORT service class. TrsprtAdmRefContractCreateReq carries the shared keys (protocol,
 * partner, service, client, validity dates, link) and one optional sub-object field for most
 * protocol names. The FTP, HTTP, X400, pesitd and pesite request classes defined here are among
 * those sub-objects. Members hold only annotations: DataAnnotations attributes and
 * EnsureElementInList bound the strings, and SwaggerWcfProperty feeds the published API
 * description. Coded settings are strings such as "0"/"1" rather than booleans or enums, and
 * several have initializers, so an object built with new starts from a set value.
 */
namespace TorsaTo
{
    using Sage.SCDTSCommonLib;
    using SwaggerWcf.Attributes;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    public partial class TRANSPORT : ITRANSPORT
    {
        public partial class TrsprtAdmRefContractFtpCreateReq
        {
            /// <summary>
            /// StringLengthAttribute counts characters and treats null as valid, so every optional
            /// text field in these classes may be left out. The format token here (HHMMSS) is only
            /// a sample; nothing in this class checks its content.
            /// </summary>
            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HHMMSS", Required = false, Description = "Read time format")]
            public string readtimefmt { get; set; }

            /// <summary>
            /// The 100-character cap applies to the whole path string. C:\\TEMP\\WRITE is 13
            /// characters, since the doubled backslashes are C# escapes and not part of the value.
            /// </summary>
            [DataMember, StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\WRITE", Required = false, Description = "write directory")]
            public string writedirectory { get; set; }

            /// <summary>
            /// Checked separately from writedirectory; no attribute limits the length of the two
            /// joined together.
            /// </summary>
            [DataMember, StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            /// <summary>
            /// At 512 characters this is the widest text limit in this class; the other text fields
            /// allow 100 or 255.
            /// </summary>
            [DataMember, StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Write command before send")]
            public string writecmdbeforesend { get; set; }

            /// <summary>
            /// The local and remote command file paths share the 255 limit and are validated
            /// independently, so filling one does not require the other.
            /// </summary>
            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\LOCAL.TXT", Required = false, Description = "Write local command file")]
            public string writelocalcmdfile { get; set; }

            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\REMOTE.TXT", Required = false, Description = "Write remote command file")]
            public string writeremotecmdfile { get; set; }

            /// <summary>
            /// The date pattern is a free string of up to 255 characters; AAAAMMJJ is only the
            /// sample in the API description and is not matched against anything here.
            /// </summary>
            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "AAAAMMJJ", Required = false, Description = "write date format")]
            public string writedatefmt { get; set; }

            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HHMMSS", Required = false, Description = "Write time format")]
            public string writetimefmt { get; set; }

            /// <summary>
            /// Yes/no switches are strings restricted by EnsureElementInList to "0" or "1", so
            /// values such as "true" or "yes" are not in the list. The initializer sets "0", so an
            /// untouched switch on an object made with new reads as off.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Enhanced scripting : 0 for NO, 1 for YES")]
            public string scriptenhanced { get; set; } = "0";

            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Read delete file : 0 for NO, 1 for YES")]
            public string readdeletefile { get; set; } = "0";

            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Read check date time : 0 for NO, 1 for YES")]
            public string readcheckdatetime { get; set; } = "0";

            /// <summary>
            /// No rule in this class requires writelocalcmdfile or writeremotecmdfile to be filled
            /// when this switch is "1".
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write send command file after : 0 for NO, 1 for YES")]
            public string writesendcmdfile { get; set; } = "0";

            /// <summary>
            /// Write-side counterpart of readcheckdatetime; both start at "0" and are set
            /// independently.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write check date time : 0 for NO, 1 for YES")]
            public string writecheckdatetime { get; set; } = "0";
        }

        /// <summary>
        /// Unlike the FTP block, this class is not partial, so all of its members are the ones
        /// below. They cover credentials, login and logout script names, the read and write query
        /// strings, and two optional lists.
        /// </summary>
        public class TrsprtAdmRefContractHttpCreateReq
        {
            /// <summary>
            /// The user is capped at 20 characters and the password at 80. Both are optional, so a
            /// request may omit credentials altogether.
            /// </summary>
            [DataMember, StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }

            [DataMember, StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }

            /// <summary>
            /// Script names such as "CNX" and "DEC" are limited to 12 characters. The limit applies
            /// to the name, not to any script text.
            /// </summary>
            [DataMember, StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CNX", Required = false, Description = "Login script")]
            public string scriptbegin { get; set; }

            [DataMember, StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "DEC", Required = false, Description = "Logout script")]
            public string scriptend { get; set; }

            /// <summary>
            /// Unlike the 0/1 switches, scriptengine has no initializer, so it stays null unless
            /// sent. The listed values are JScript and VBScript.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "JScript", "VBScript" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "VBScript", Required = false, Description = "Script engine : JScript or VBScript")]
            public string scriptengine { get; set; }

            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Enhanced scripting : 0 for NO, 1 for YES")]
            public string scriptenhanced { get; set; } = "0";

            /// <summary>
            /// scriptvars is a public field rather than a property and has no SwaggerWcfProperty.
            /// It has no initializer, so it starts null, and readers must handle a missing list as
            /// well as an empty one.
            /// </summary>
            [DataMember] public List<ContractScriptVariableReq> scriptvars;

            /// <summary>
            /// The sample ?MODE=PUT&amp;SERVICE=SVC1&amp;FILENAME=FIL1 is 36 characters, well
            /// within the 100 limit.
            /// </summary>
            [DataMember, StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "?MODE=PUT&SERVICE=SVC1&FILENAME=FIL1", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Selects multipart/form-data for the read side. It is "0" on an object created with
            /// new.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Read use multipart/formdata : 0 for NO, 1 for YES")]
            public string readmultipart { get; set; } = "0";

            /// <summary>
            /// An optional list with no element-level validation attribute here; like scriptvars,
            /// it starts null.
            /// </summary>
            [DataMember] public List<ContractInfoHttpParam> readparams { get; set; }

            /// <summary>
            /// Shares readfile's 100-character limit; the sample ?MODE=GET&amp;SERVICE=SVC2 is 22
            /// characters.
            /// </summary>
            [DataMember, StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "?MODE=GET&SERVICE=SVC2", Required = false, Description = "Write file")]
            public string writefile { get; set; }
        }

        /// <summary>
        /// The write-side members describe an outgoing message: object, text, address, importance,
        /// criteria, acknowledgment, type and version. The read-side members give an address, an
        /// attachment name and a search. Coded choices are digit strings whose meaning is stated
        /// only in each Description.
        /// </summary>
        public class TrsprtAdmRefContractX400CreateReq
        {
            /// <summary>
            /// The object is limited to 100 characters, while body text and both addresses allow
            /// 256.
            /// </summary>
            [DataMember, StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OBJECT", Required = false, Description = "Write object")]
            public string writeobject { get; set; }

            [DataMember, StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BODY", Required = false, Description = "Write body")]
            public string writetext { get; set; }

            /// <summary>
            /// Address text is only length-checked; no attribute here checks its syntax.
            /// </summary>
            [DataMember, StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TEXT", Required = false, Description = "Write X400 address")]
            public string writeaddress { get; set; }

            /// <summary>
            /// Importance is "0", "1" or "2" (Low, Normal, High); the initializer picks "1",
            /// Normal.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Write importance : 0 for Low, 1 for Normal, 2 for High")]
            public string writeimportance { get; set; } = "1";

            /// <summary>
            /// Diffusion criteria start at "0", which the Description maps to Normal.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Write diffusion criteria : 0 for Normal, 1 for Personal, 2 for Private")]
            public string writecriteria { get; set; } = "0";

            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write recept acknowlegment : 0 for NO, 1 for YES")]
            public string writereceptack { get; set; } = "0";

            /// <summary>
            /// Only the four codes 0 to 3 are listed; the initializer sets "0", PEDI in the
            /// Description.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write message type : 0 for PEDI, 1 for IA5TEXT, 2 for BINARY, 3 for BINARY(FTAM)")]
            public string writemsgtype { get; set; } = "0";

            /// <summary>
            /// The Description ties the version to binary message types, but nothing here links it
            /// to writemsgtype, so it is accepted whatever type is chosen.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Write version (for binary message type) : 0 for 1984, 1 for 1988")]
            public string writeversion { get; set; } = "0";

            [DataMember, StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TEXT", Required = false, Description = "Read X400 address")]
            public string readaddress { get; set; }

            /// <summary>
            /// The attachment name is limited to 50 characters, tighter than the 255 used for FTP
            /// paths. The sample C:\\TEMP\\PJ.TXT is 14 characters.
            /// </summary>
            [DataMember, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\TEMP\\PJ.TXT", Required = false, Description = "Read attachment name")]
            public string readpjname { get; set; }

            /// <summary>
            /// The search string may have up to 50 characters; readsearchflag below says where it
            /// is looked for.
            /// </summary>
            [DataMember, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TOSEARCH", Required = false, Description = "Search string")]
            public string readsearchstr { get; set; }

            /// <summary>
            /// Per the Description, 0 searches the object, 1 the body and 2 both; the initializer
            /// sets "0".
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Search flag : 0 for Object only, 1 for body only, 2 for both")]
            public string readsearchflag { get; set; } = "0";
        }

        /// <summary>
        /// Settings for the pesitd protocol value. The class has the same member names and defaults
        /// as TrsprtAdmRefContractPesiteCreateReq, but most text limits are lower, so a value
        /// accepted there may be rejected here.
        /// </summary>
        public class TrsprtAdmRefContractPesitdCreateReq
        {
            /// <summary>
            /// Client identifiers are capped at 16 characters here against 24 in pesite. A
            /// 20-character client name therefore passes there and fails here.
            /// </summary>
            [DataMember, StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI3", Required = false, Description = "Client (Pi3)")]
            public string dempi3 { get; set; }

            [DataMember, StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI3B", Required = false, Description = "Client (Pi3b)")]
            public string dempi3b { get; set; }

            /// <summary>
            /// The password is capped at 8 characters, half of the 16 allowed in pesite.
            /// </summary>
            [DataMember, StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI5", Required = false, Description = "Password (Pi5)")]
            public string ctlaccpi5 { get; set; }

            [DataMember, StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI4", Required = false, Description = "Server (Pi3b)")]
            public string servpi4 { get; set; }

            [DataMember, StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI4B", Required = false, Description = "Server (Pi4b)")]
            public string servpi4b { get; set; }

            /// <summary>
            /// The preconnect message limit is 24 in both variants.
            /// </summary>
            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PRECONNECT", Required = false, Description = "Preconnect message")]
            public string preconnectmsg { get; set; }

            /// <summary>
            /// Connection and selection messages allow 64 characters here against 254 in pesite.
            /// </summary>
            [DataMember, StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CONNEC PI99", Required = false, Description = "Connection message (Pi99)")]
            public string connmsgpi99 { get; set; }

            [DataMember, StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SELEC PI9", Required = false, Description = "Selection message (Pi99)")]
            public string selnmsgpi99 { get; set; }

            /// <summary>
            /// The initializer switches the preconnect message on ("1"). Most other 0/1 switches in
            /// these classes start at "0".
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Send preconnect message : 0 for NO, 1 for YES")]
            public string preconnectmsgflag { get; set; } = "1";

            /// <summary>
            /// The file name limit is 76 in both variants.
            /// </summary>
            [DataMember, StringLength(76, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI12", Required = false, Description = "File name (Pi12)")]
            public string filenamepi12 { get; set; }

            /// <summary>
            /// RegularExpressionAttribute must match the whole value, so the type is one to five
            /// digits. "00000" and "42" pass, while "123456" and "4A" fail. That attribute does not
            /// check null or empty strings.
            /// </summary>
            [DataMember, RegularExpression("[0-9]{1,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "00000", Required = false, Description = "File type (Pi11)")]
            public string filetypepi11 { get; set; } = "00000";

            /// <summary>
            /// The compression codes 0 to 3 follow the Description; the initializer sets "0", NONE.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE")]
            public string compresspi21 { get; set; } = "0";
        }

        /// <summary>
        /// Settings for the pesite protocol value, with the wider limits set against the pesitd
        /// request.
        /// </summary>
        public class TrsprtAdmRefContractPesiteCreateReq
        {
            /// <summary>
            /// Client names here may be up to 24 characters; "PI3" and "PI3B" are samples.
            /// </summary>
            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI3", Required = false, Description = "Client (Pi3)")]
            public string dempi3 { get; set; }

            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI3B", Required = false, Description = "Client (Pi3b)")]
            public string dempi3b { get; set; }

            /// <summary>
            /// The password may be up to 16 characters here.
            /// </summary>
            [DataMember, StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI5", Required = false, Description = "Password (Pi5)")]
            public string ctlaccpi5 { get; set; }

            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI4", Required = false, Description = "Server (Pi3b)")]
            public string servpi4 { get; set; }

            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI4B", Required = false, Description = "Server (Pi4b)")]
            public string servpi4b { get; set; }

            [DataMember, StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PRECONNECT", Required = false, Description = "Preconnect message")]
            public string preconnectmsg { get; set; }

            /// <summary>
            /// Connection and selection messages may run to 254 characters.
            /// </summary>
            [DataMember, StringLength(254, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CONNEC PI99", Required = false, Description = "Connection message (Pi99)")]
            public string connmsgpi99 { get; set; }

            [DataMember, StringLength(254, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SELEC PI9", Required = false, Description = "Selection message (Pi99)")]
            public string selnmsgpi99 { get; set; }

            /// <summary>
            /// Starts at "1", like its pesitd twin.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Send preconnect message : 0 for NO, 1 for YES")]
            public string preconnectmsgflag { get; set; } = "1";

            [DataMember, StringLength(76, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PI12", Required = false, Description = "File name (Pi12)")]
            public string filenamepi12 { get; set; }

            /// <summary>
            /// Follows the same one-to-five-digit rule as in pesitd, with "00000" set by the
            /// initializer.
            /// </summary>
            [DataMember, RegularExpression("[0-9]{1,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "00000", Required = false, Description = "File type (Pi11)")]
            public string filetypepi11 { get; set; } = "00000";

            [DataMember, EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE")]
            public string compresspi21 { get; set; } = "0";
        }

        public partial class TrsprtAdmRefContractCreateReq
        {
            /// <summary>
            /// Protocol is mandatory: RequiredAttribute rejects null, empty and whitespace-only
            /// strings. The accepted names are the 14 lowercase values listed. swiftpnp2 and
            /// alliancelite2 have no matching sub-object field in this class.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] {
            "etebac3",
            "ftp",
            "sftp",
            "padef",
            "swiftpnp2",
            "alliancelite2",
            "http",
            "ebics",
            "file",
            "ext",
            "pesitd",
            "pesite",
            "x400",
            "mail"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")]
            [Required]
            public string protocol { get; set; }

            /// <summary>
            /// Partner, service and client share one rule. RegularExpressionAttribute needs the
            /// whole value to match, so an alias is one to eight uppercase letters or digits. "BNP"
            /// passes, while "bnp", "BN-P" and the nine-character "ABCDEFGHI" fail. Required
            /// catches an omitted or empty alias, which the pattern alone would let through.
            /// </summary>
            [DataMember, RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner alias")]
            [Required]
            public string partner { get; set; }

            /// <summary>
            /// The service alias follows the partner rule, for example "V160".
            /// </summary>
            [DataMember, RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "V160", Required = true, Description = "Service alias")]
            [Required]
            public string service { get; set; }

            /// <summary>
            /// The client alias follows the same rule, for example "SAGE".
            /// </summary>
            [DataMember, RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client alias")]
            [Required]
            public string client { get; set; }

            /// <summary>
            /// Optional and capped at 31 characters; the sample "Name of CONTRACT1" is 17.
            /// </summary>
            [DataMember, StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Name of CONTRACT1", Required = false, Description = "Description")]
            public string description { get; set; }

            /// <summary>
            /// Dates are carried as strings. DataTypeAttribute only tags them as DateTime and does
            /// not check that the text is yyyy-MM-dd, so "20/11/2020" passes these attributes.
            /// </summary>
            [DataMember, DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "From date : yyyy-MM-dd for a date")]
            public string valfromdate { get; set; }

            /// <summary>
            /// Nothing here compares valtodate with valfromdate, so these attributes do not reject
            /// an end date before the start date.
            /// </summary>
            [DataMember, DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "To date : yyyy-MM-dd for a date")]
            public string valtodate { get; set; }

            /// <summary>
            /// The per-protocol blocks are public fields with no initializer. On an object built
            /// with new, all twelve are null, so code reading one must check it for null first.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractFileCreateReq file;

            [DataMember]
            public TrsprtAdmRefContractMailCreateReq mail;

            [DataMember]
            public TrsprtAdmRefContractEtebac3CreateReq etebac3;

            [DataMember]
            public TrsprtAdmRefContractExtCreateReq ext;

            [DataMember]
            public TrsprtAdmRefContractPadefCreateReq padef;

            [DataMember]
            public TrsprtAdmRefContractFtpCreateReq ftp;

            /// <summary>
            /// The http block brings the scriptvars and readparams lists, which are themselves null
            /// until sent.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractHttpCreateReq http;

            [DataMember]
            public TrsprtAdmRefContractSftpCreateReq sftp;

            [DataMember]
            public TrsprtAdmRefContractEbicsCreateReq ebics;

            [DataMember]
            public TrsprtAdmRefContractX400CreateReq x400;

            [DataMember]
            public TrsprtAdmRefContractPesitdCreateReq pesitd;

            [DataMember]
            public TrsprtAdmRefContractPesiteCreateReq pesite;

            /// <summary>
            /// The link alias is limited to 8 characters but, unlike partner, service and client,
            /// has no pattern, so lowercase letters and symbols pass. It is optional.
            /// </summary>
            [DataMember, StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EBICS", Required = false, Description = "Link alias")]
            public string link { get; set; }
        }
    }
}
