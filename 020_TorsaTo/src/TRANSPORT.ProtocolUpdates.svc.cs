/*
 * Defines the request bodies a caller sends to change a contract's transport settings, one shape
 * per protocol: a URL, contract and PIN form, FTP, HTTP, SFTP and X400. The types are nested
 * inside the TRANSPORT service class and have no methods, no shared state and no required call
 * order; they only carry values. Scalar settings arrive as strings, including numbers and 0/1
 * flags, and their limits live in attributes: length caps, fixed lists of allowed values and
 * digit-only patterns. The SwaggerWcf attributes mark every shown property as not required and
 * give the examples shown in the generated API description. The X400 type is partial, so more
 * members may be declared with it elsewhere.
 */
using Sage.SCDTSCommonLib;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        /// <summary>
        /// Holds the settings for a contract reached by URL with a contract code, user and PIN,
        /// followed by a read side and a write side. Length caps use StringLength, which treats a
        /// null value as valid, so an omitted property passes the check. When a value is too long,
        /// {0} becomes the property name and {1} the cap: a 31-character contract gives "The
        /// attribute 'contract' must be at max 30 characters long." The Data Annotations
        /// RegularExpression check on the three numeric write settings must match the whole string,
        /// so [0-9]{0,9} accepts at most nine digits: "1024" passes, "10a" fails, and "1234567890"
        /// fails because it has ten digits. readperiodtype is restricted to NONE, TODAY, YESTERDAY
        /// or FIXE. readperiodcalendar is capped at four characters, which fits a year such as
        /// "2024". The DataType attribute on readperioddate only marks the value as a date and does
        /// not parse it.
        /// </summary>
        public class TrsprtAdmRefContractPadefUpdateReq
        {
            /// <summary>
            /// Url
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "URL", Required = false, Description = "Url")]
            public string url { get; set; }
            /// <summary>
            /// Contract
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CTR", Required = false, Description = "Contract")]
            public string contract { get; set; }
            /// <summary>
            /// User
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }
            /// <summary>
            /// Pin
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PIN", Required = false, Description = "Pin")]
            public string pin { get; set; }
            /// <summary>
            /// Read entity
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "RENTITY", Required = false, Description = "Read entity")]
            public string readentity { get; set; }
            /// <summary>
            /// Read file type
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "RENTITY", Required = false, Description = "Read file type")]
            public string readfiletype { get; set; }
            /// <summary>
            /// Read period type : NONE (default), TODAY, YESTERDAY or FIXE
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "NONE", "TODAY", "YESTERDAY", "FIXE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "NONE", Required = false, Description = "Read period type : NONE (default), TODAY, YESTERDAY or FIXE")]
            public string readperiodtype { get; set; }
            /// <summary>
            /// Read period date (FIXE) : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Read period date (FIXE) : yyyy-MM-dd for a date")]
            public string readperioddate { get; set; }
            /// <summary>
            /// Read period calendar (YESTERDAY)
            /// </summary>
            [DataMember]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2024", Required = false, Description = "Read period calendar (YESTERDAY)")]
            public string readperiodcalendar { get; set; }
            /// <summary>
            /// Read reference
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "RREF", Required = false, Description = "Read reference")]
            public string readreference { get; set; }
            /// <summary>
            /// Write entity
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WENTITY", Required = false, Description = "Write entity")]
            public string writeentity { get; set; }
            /// <summary>
            /// Write file type
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WENTITY", Required = false, Description = "Write file type")]
            public string writefiletype { get; set; }
            /// <summary>
            /// Write record size
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1024", Required = false, Description = "Write record size")]
            public string writerecordsize { get; set; }
            /// <summary>
            /// Write amount size
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "8", Required = false, Description = "Write amount size")]
            public string writeamountlength { get; set; }
            /// <summary>
            /// Write amount position
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{0,9}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "15", Required = false, Description = "Write amount position")]
            public string writeamountpos { get; set; }
            /// <summary>
            /// Write currency
            /// </summary>
            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Write currency")]
            public string writecurrency { get; set; }
            /// <summary>
            /// Write reference
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WREF", Required = false, Description = "Write reference")]
            public string writereference { get; set; }
        }

        /// <summary>
        /// Holds the settings for an FTP-style contract: credentials, login and logout scripts, and
        /// separate read and write sides, each with a directory, a file, a command to run and date
        /// and time formats. user, password and account are each capped at 80 characters and the
        /// two script names at 12. Directory and file names are capped at 100, so the example
        /// "C:\TEMP\READ" at 12 characters fits easily. Commands are capped at 512 and formats at
        /// 255. Every yes/no option is a string that must be one of "0" or "1", not a bool, so a
        /// caller sends "1" and not true. scriptengine must be one of the two listed names, JScript
        /// or VBScript.
        /// </summary>
        public class TrsprtAdmRefContractFtpUpdateReq
        {
            /// <summary>
            /// A public field rather than a property, serialized through its DataMember attribute.
            /// It has no length or list attribute of its own, so its contents pass through these
            /// checks unchanged. A request that omits it leaves it null, because no initializer is
            /// given.
            /// </summary>
            [DataMember]
            public List<ContractScriptVariableReq> scriptvars;
            /// <summary>
            /// User
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }
            /// <summary>
            /// Password
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }
            /// <summary>
            /// Account
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ACCOUNT", Required = false, Description = "Account")]
            public string account { get; set; }
            /// <summary>
            /// Login script
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CNX", Required = false, Description = "Login script")]
            public string scriptbegin { get; set; }
            /// <summary>
            /// Logout script
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "DEC", Required = false, Description = "Logout script")]
            public string scriptend { get; set; }
            /// <summary>
            /// Enhanced scripting : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Enhanced scripting : 0 for NO, 1 for YES")]
            public string scriptenhanced { get; set; }
            /// <summary>
            /// Script engine : JScript or VBScript
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "JScript", "VBScript" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "VBScript", Required = false, Description = "Script engine : JScript or VBScript")]
            public string scriptengine { get; set; }
            /// <summary>
            /// Read directory
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\READ", Required = false, Description = "Read directory")]
            public string readdirectory { get; set; }
            /// <summary>
            /// Read file
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }
            /// <summary>
            /// Read command before receive
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Read command before receive")]
            public string readcmdbeforerecv { get; set; }
            /// <summary>
            /// Read delete file : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Read delete file : 0 for NO, 1 for YES")]
            public string readdeletefile { get; set; }
            /// <summary>
            /// Read check date time : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Read check date time : 0 for NO, 1 for YES")]
            public string readcheckdatetime { get; set; }
            /// <summary>
            /// Read date format
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "AAAAMMJJ", Required = false, Description = "Read date format")]
            public string readdatefmt { get; set; }
            /// <summary>
            /// Read time format
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "HHMMSS", Required = false, Description = "Read time format")]
            public string readtimefmt { get; set; }
            /// <summary>
            /// write directory
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\WRITE", Required = false, Description = "write directory")]
            public string writedirectory { get; set; }
            /// <summary>
            /// Write file
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }
            /// <summary>
            /// Write command before send
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Write command before send")]
            public string writecmdbeforesend { get; set; }
            /// <summary>
            /// Write send command file after : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Write send command file after : 0 for NO, 1 for YES")]
            public string writesendcmdfile { get; set; }
            /// <summary>
            /// Write local command file
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\LOCAL.TXT", Required = false, Description = "Write local command file")]
            public string writelocalcmdfile { get; set; }
            /// <summary>
            /// Write remote command file
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\REMOTE.TXT", Required = false, Description = "Write remote command file")]
            public string writeremotecmdfile { get; set; }
            /// <summary>
            /// Write check date time : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Write check date time : 0 for NO, 1 for YES")]
            public string writecheckdatetime { get; set; }
            /// <summary>
            /// write date format
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "AAAAMMJJ", Required = false, Description = "write date format")]
            public string writedatefmt { get; set; }
            /// <summary>
            /// Write time format
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "HHMMSS", Required = false, Description = "Write time format")]
            public string writetimefmt { get; set; }
        }

        /// <summary>
        /// Holds the settings for an HTTP contract. It reuses the script settings of the FTP shape
        /// but caps user at 20 characters instead of 80, while the password keeps the 80-character
        /// cap. readfile and writefile hold a query string rather than a path, as the examples
        /// show, capped at 100 characters. For example,
        /// "?MODE=PUT&amp;SERVICE=SVC1&amp;FILENAME=FIL1" is 36 characters long and fits.
        /// readparams is a list with no validation attribute, so any number of entries, or none,
        /// passes here. readmultipart selects multipart/form-data and takes only "0" or "1".
        /// </summary>
        public class TrsprtAdmRefContractHttpUpdateReq
        {
            /// <summary>
            /// Declared the same way as the scriptvars field of the FTP shape: a public field with
            /// no initializer, so it stays null when the request leaves it out. It has no attribute
            /// of its own that limits its size or contents.
            /// </summary>
            [DataMember]
            public List<ContractScriptVariableReq> scriptvars;
            /// <summary>
            /// User
            /// </summary>
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }
            /// <summary>
            /// Password
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }
            /// <summary>
            /// Login script
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CNX", Required = false, Description = "Login script")]
            public string scriptbegin { get; set; }
            /// <summary>
            /// Logout script
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "DEC", Required = false, Description = "Logout script")]
            public string scriptend { get; set; }
            /// <summary>
            /// Enhanced scripting : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Enhanced scripting : 0 for NO, 1 for YES")]
            public string scriptenhanced { get; set; }
            /// <summary>
            /// Script engine : JScript or VBScript
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "JScript", "VBScript" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "VBScript", Required = false, Description = "Script engine : JScript or VBScript")]
            public string scriptengine { get; set; }
            /// <summary>
            /// Read file
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "?MODE=PUT&SERVICE=SVC1&FILENAME=FIL1", Required = false, Description = "Read file")]
            public string readfile { get; set; }
            /// <summary>
            /// Read parameters
            /// </summary>
            [DataMember]
            public List<ContractInfoHttpParam> readparams { get; set; }
            /// <summary>
            /// Read use multipart/formdata : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Read use multipart/formdata : 0 for NO, 1 for YES")]
            public string readmultipart { get; set; }
            /// <summary>
            /// Write file
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "?MODE=GET&SERVICE=SVC2", Required = false, Description = "Write file")]
            public string writefile { get; set; }
        }

        /// <summary>
        /// Holds the settings for an SFTP contract. Credentials can be a password, a private key
        /// file with its own password, or both. authtype accepts only "0", "1", "4" or "5", and 5,
        /// the combined case, equals 1 for password plus 4 for key file. Path-like values are
        /// capped at 260 characters rather than the 100 of the FTP shape, while the renamed file
        /// name and the command files keep 255 and commands 512. readrenamefile takes "0" or "1";
        /// when the file is renamed, readnewfilename holds the new name. Unlike the FTP and HTTP
        /// shapes, this type has no script variables and no script settings.
        /// </summary>
        public class TrsprtAdmRefContractSftpUpdateReq
        {
            /// <summary>
            /// User
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "USER", Required = false, Description = "User")]
            public string user { get; set; }
            /// <summary>
            /// Password
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PWD", Required = false, Description = "Password")]
            public string password { get; set; }
            /// <summary>
            /// Private key file
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\SSHFILE.PEM", Required = false, Description = "Private key file")]
            public string sshfile { get; set; }
            /// <summary>
            /// Private key file password
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PWDFILE", Required = false, Description = "Private key file password")]
            public string sshpwd { get; set; }
            /// <summary>
            /// Authentication type : 0 for NONE, 1 for PASSWORD, 4 for SSH FILE, 5 for both
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Authentication type : 0 for NONE, 1 for PASSWORD, 4 for SSH FILE, 5 for both")]
            public string authtype { get; set; }
            /// <summary>
            /// Read directory
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\READ", Required = false, Description = "Read directory")]
            public string readdirectory { get; set; }
            /// <summary>
            /// Read command before receive
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Read command before receive")]
            public string readcmdbeforerecv { get; set; }
            /// <summary>
            /// Read file
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }
            /// <summary>
            /// Read delete file : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Read delete file : 0 for NO, 1 for YES")]
            public string readdeletefile { get; set; }
            /// <summary>
            /// Read rename file : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Read rename file : 0 for NO, 1 for YES")]
            public string readrenamefile { get; set; }
            /// <summary>
            /// Read renamed file
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "RENAMED.TXT", Required = false, Description = "Read renamed file")]
            public string readnewfilename { get; set; }
            /// <summary>
            /// write directory
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\WRITE", Required = false, Description = "write directory")]
            public string writedirectory { get; set; }
            /// <summary>
            /// Write command before send
            /// </summary>
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CMD", Required = false, Description = "Write command before send")]
            public string writecmdbeforesend { get; set; }
            /// <summary>
            /// Write file
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }
            /// <summary>
            /// Write send command file after : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Write send command file after : 0 for NO, 1 for YES")]
            public string writesendcmdfile { get; set; }
            /// <summary>
            /// Write local command file
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\LOCAL.TXT", Required = false, Description = "Write local command file")]
            public string writelocalcmdfile { get; set; }
            /// <summary>
            /// Write remote command file
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = @"C:\TEMP\REMOTE.TXT", Required = false, Description = "Write remote command file")]
            public string writeremotecmdfile { get; set; }
        }

        public partial class TrsprtAdmRefContractX400UpdateReq
        {
            /// <summary>
            /// Write object
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "OBJECT", Required = false, Description = "Write object")]
            public string writeobject { get; set; }
            /// <summary>
            /// Write body
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BODY", Required = false, Description = "Write body")]
            public string writetext { get; set; }
            /// <summary>
            /// Write X400 address
            /// </summary>
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "TEXT", Required = false, Description = "Write X400 address")]
            public string writeaddress { get; set; }
            /// <summary>
            /// Write importance : 0 for Low, 1 for Normal, 2 for High
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Write importance : 0 for Low, 1 for Normal, 2 for High")]
            public string writeimportance { get; set; }
            /// <summary>
            /// Write diffusion criteria : 0 for Normal, 1 for Personal, 2 for Private
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Write diffusion criteria : 0 for Normal, 1 for Personal, 2 for Private")]
            public string writecriteria { get; set; }
            /// <summary>
            /// Write recept acknowlegment : 0 for NO, 1 for YES
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Write recept acknowlegment : 0 for NO, 1 for YES")]
            public string writereceptack { get; set; }
            /// <summary>
            /// Write message type : 0 for PEDI, 1 for IA5TEXT, 2 for BINARY, 3 for BINARY(FTAM)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Write message type : 0 for PEDI, 1 for IA5TEXT, 2 for BINARY, 3 for BINARY(FTAM)")]
            public string writemsgtype { get; set; }
        }
    }
}
