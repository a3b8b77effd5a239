/*
 * Defines the wire types for the TRANSPORT service's contract administration. There is a creation
 * request that carries a contract's envelope, PKI, record-format and signature settings, and its
 * reply. There is also one update request per transport kind: EBICS, file, mail, ETEBAC3 and an
 * external variant. Every value travels as a string, including coded choices, so a client sends
 * "1" rather than 1. Each member pairs a DataMember marker with validation attributes
 * (EnsureElementInList for fixed code sets, StringLength for length caps) and a SwaggerWcfProperty
 * that supplies the published example and description. The types hold no logic, so the attributes
 * take effect only when something evaluates them against incoming parameters.
 */
using System;
using System.Collections.Generic;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using System.Linq;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Definitions

        public partial class TrsprtAdmRefContractCreateReq
        {
            /// <summary>
            /// Reading-envelope type. The "0" initializer applies only when the object is built
            /// through its constructor. A serializer that skips constructors leaves an omitted
            /// member null, and the default does not apply.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reading Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME")]
            public string envrtype { get; set; } = "0";

            /// <summary>
            /// Reading-envelope sign flag, a two-value code where "0" means no signature check on
            /// received envelopes.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reading Envelop - Sign Flag : 0 for NO, 1 for YES")]
            public string envrsign { get; set; } = "0";

            /// <summary>
            /// Unlike its neighbours, this member has no initializer, so it stays null when
            /// omitted. Whether null passes the list check is decided by EnsureElementInList, not
            /// by this class.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reading Envelop - Crypt Flag : 0 for NO, 1 for YES")]
            public string envrchif { get; set; }

            /// <summary>
            /// Capped at 255 characters. Under standard DataAnnotations rules a null value passes
            /// StringLength, so leaving the certificate out is not rejected by this attribute.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reading Envelop - Sign Server Certificate")]
            public string envrsigncert { get; set; }

            /// <summary>
            /// Writing-envelope type, using the same four-code set as envrtype ("0" none, "1" MIME,
            /// "2" PKCS7, "3" S/MIME).
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Writing Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME")]
            public string envwtype { get; set; } = "0";

            /// <summary>
            /// Encryption algorithm for written envelopes. The check accepts the seven strings "0"
            /// through "6", and "0" means no encryption.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5", "6" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Writing Envelop - Crypt Algo : 0 for NO, 1 for RC2 - 40 bits, 2 for RC2 - 64 bits, 3 for RC2 - 128 bits, 4 for RC4, 5 for RC5, 6 for DES")]
            public string envwchif { get; set; } = "0";

            /// <summary>
            /// Certificate used to encrypt outgoing envelopes. It has the same 255-character cap as
            /// the other certificate members, and the order of its attributes has no effect.
            /// </summary>
            [DataMemberAttribute]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Writing Envelop - Crypt Server Certificate")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string envwchifcert { get; set; }

            /// <summary>
            /// Signing algorithm for written envelopes, checked against the listed strings, with
            /// the default "0" meaning unsigned.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5", "6" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Writing Envelop - Sign Algo : 0 for NO, 1 for MD2, 2 for MD4, 3 for MD5, 4 for SHA1, 5 for SHA2-256")]
            public string envwsign { get; set; } = "0";

            /// <summary>
            /// Client certificate used for signing outgoing envelopes, limited to 255 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Writing Envelop - Sign Client Certificate")]
            public string envwsigncert { get; set; }

            /// <summary>
            /// Boolean carried as "0"/"1"; any other string, such as "true", fails the list check.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Opposition : 0 for FALSE, 1 for TRUE ")]
            public string oppos { get; set; } = "0";

            /// <summary>
            /// The accepted codes are not contiguous: "3" and "4" are rejected. The description
            /// ties some codes to EBICS or non-EBICS contracts, but nothing in this class checks
            /// that pairing against the transport kind.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "5", "6" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "PKI : 0 for NONE, 1 for Identrust (NOT EBICS), 2 for X509 Ebics (EBICS ONLY), 5 for Swift PDI (NOT EBICS), 6 for X509 OCSP (EBICS ONLY)")]
            public string pki { get; set; } = "0";

            /// <summary>
            /// Reception record handling has three codes. The transmission counterpart fmtemi adds
            /// a fourth ("3", Lf markers) that is not valid here.
            /// </summary>
            [DataMemberAttribute]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reception format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records")]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string fmtrec { get; set; } = "0";

            /// <summary>
            /// Zip detection on reception, a "0"/"1" flag that defaults to off.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Reception : Detect zip file : 0 for FALSE, 1 for TRUE ")]
            public string detectzip { get; set; } = "0";

            /// <summary>
            /// Transmission record handling. "3" is accepted here but would fail the check on
            /// fmtrec.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Transmission format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records, 3 for Add line-end markers (Lf) after records")]
            public string fmtemi { get; set; } = "0";

            /// <summary>
            /// Internal signature protocol. Only "0", "2", "3", "5" and "7" pass, so "1", "4" and
            /// "6" are rejected even though they fit between valid codes.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "2", "3", "5", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Internal signature : 0 for NONE, 2 for PKCS#7, 3 for PKCS#7-S/MIME, 5 for Password, 7 for EBICS")]
            public string internsignprot { get; set; } = "0";

            /// <summary>
            /// Real signature protocol. Its set is internsignprot's without "5" (password), so "5"
            /// is valid for one member and invalid for the other.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "2", "3", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Real signature : 0 for NONE, 2 for PKCS#7 (NOT EBICS), 3 for PKCS#7-S/MIME (NOT EBICS), 7 for EBICS (EBICS ONLY)")]
            public string realsignprot { get; set; } = "0";
        }

        /// <summary>
        /// Reply to a creation request. Its only content is the Erreur value in the public field
        /// error, which reports the outcome.
        /// </summary>
        public class TrsprtAdmRefContractCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Update request for EBICS contracts. Connection settings come first, followed by a read
        /// (download) block and a write (upload) block whose members mirror each other. Apart from
        /// readperiodtype, no member has a default, so omitted values stay null.
        /// </summary>
        public class TrsprtAdmRefContractEbicsUpdateReq
        {
            /// <summary>
            /// Connection URL, capped at 100 characters. The example is a relative path rather than
            /// a full address.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "/TEST", Required = false, Description = "EBICS connection URL")]
            public string url { get; set; }

            /// <summary>
            /// Test-mode flag for the connection, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "EBICS connection test mode : 0 for NO, 1 for YES")]
            public string testmode { get; set; }

            /// <summary>
            /// Connection alias, at most 36 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "EBICS connection alias")]
            public string alias { get; set; }

            /// <summary>
            /// Flag for whether signatories use different transport certificates, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "EBICS connection use different transport certificates for signatories : 0 for NO, 1 for YES")]
            public string autocert { get; set; }

            /// <summary>
            /// Read order type, at most 3 characters, for example "FDL".
            /// </summary>
            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FDL", Required = false, Description = "EBICS read order type")]
            public string readordertype { get; set; }

            /// <summary>
            /// Read file format, at most 50 characters, for example "camt.xxx.cfonb120.rep".
            /// </summary>
            [DataMemberAttribute]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "camt.xxx.cfonb120.rep", Required = false, Description = "EBICS read file format")]
            public string readfileformat { get; set; }

            /// <summary>
            /// Two-character country code for the read side, for example "FR".
            /// </summary>
            [DataMemberAttribute]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FR", Required = false, Description = "EBICS read country code")]
            public string readcountrycode { get; set; }

            /// <summary>
            /// The readbtf members from here to readbtfcontainer describe the read-side message.
            /// Each has its own cap: name 10, variant 3, version 2, service name 3, options 10,
            /// scope 3, format 4, container 3. For example, "cfonb120" (8 characters) fits the
            /// name, but a 3-character version would fail.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "cfonb120", Required = false, Description = "EBICS read message name")]
            public string readbtfmsgname { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "001", Required = false, Description = "EBICS read message variant")]
            public string readbtfmsgvariant { get; set; }

            [DataMemberAttribute]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "01", Required = false, Description = "EBICS read message version")]
            public string readbtfmsgversion { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "STM", Required = false, Description = "EBICS read service name")]
            public string readbtfsvcname { get; set; }

            [DataMemberAttribute]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "MORD", Required = false, Description = "EBICS read service options")]
            public string readbtfsvcoptions { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FR", Required = false, Description = "EBICS read domain (scope)")]
            public string readbtfscope { get; set; }

            [DataMemberAttribute]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "XML", Required = false, Description = "EBICS read message format")]
            public string readbtfmsgformat { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "ZIP", Required = false, Description = "EBICS read container")]
            public string readbtfcontainer { get; set; }

            /// <summary>
            /// DataType marks this string as a date for metadata only; this class does not parse
            /// it. The description expects yyyy-MM-dd, for example "2020-11-20", and the value is
            /// meant for the FIXE period type.
            /// </summary>
            [DataTypeAttribute(DataType.DateTime)]
            [DataMemberAttribute]
            [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "EBICS period date (FIXE) from : yyyy-MM-dd for a date")]
            public string readperiodfrom { get; set; }

            /// <summary>
            /// Upper bound of a FIXE period, in the same yyyy-MM-dd form as readperiodfrom. Nothing
            /// here checks that it does not precede readperiodfrom.
            /// </summary>
            [DataTypeAttribute(DataType.DateTime)]
            [DataMemberAttribute]
            [SwaggerWcfPropertyAttribute(Example = "2020-11-21", Required = false, Description = "EBICS period date (FIXE) to : yyyy-MM-dd for a date")]
            public string readperiodto { get; set; }

            /// <summary>
            /// Period selector that defaults to "NONE". Per the descriptions, FIXE goes with
            /// readperiodfrom/readperiodto and YESTERDAY with readperiodcalendar, but this class
            /// does not enforce those pairings.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "NONE", "TODAY", "YESTERDAY", "FIXE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "NONE", Required = false, Description = "EBICS period type : NONE (default), TODAY, YESTERDAY or FIXE")]
            public string readperiodtype { get; set; } = "NONE";

            /// <summary>
            /// Calendar identifier for the YESTERDAY period, at most 4 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "2024", Required = false, Description = "EBICS period calendar (YESTERDAY)")]
            public string readperiodcalendar { get; set; }

            /// <summary>
            /// Extra read parameters. This list has no validation or Swagger attributes, so its
            /// size and elements are not checked by this class, and both null and an empty list are
            /// possible.
            /// </summary>
            [DataMemberAttribute]
            public List<ContractInfoParam> readparams { get; set; }

            /// <summary>
            /// The write block mirrors the read block, with the same caps: order type 3, file
            /// format 50, country code 2.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FUL", Required = false, Description = "EBICS write order type")]
            public string writeordertype { get; set; }

            [DataMemberAttribute]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "camt.xxx.cfonb120.rep", Required = false, Description = "EBICS write file format")]
            public string writefileformat { get; set; }

            [DataMemberAttribute]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FR", Required = false, Description = "EBICS write country code")]
            public string writecountrycode { get; set; }

            /// <summary>
            /// The writebtf members repeat the read-side caps (name 10, variant 3, version 2,
            /// service 3, options 10, scope 3, format 4, container 3) for the upload message.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "cfonb120", Required = false, Description = "EBICS write message name")]
            public string writebtfmsgname { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "001", Required = false, Description = "EBICS write message variant")]
            public string writebtfmsgvariant { get; set; }

            [DataMemberAttribute]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "01", Required = false, Description = "EBICS write message version")]
            public string writebtfmsgversion { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "STM", Required = false, Description = "EBICS write service name")]
            public string writebtfsvcname { get; set; }

            [DataMemberAttribute]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "MORD", Required = false, Description = "EBICS write service options")]
            public string writebtfsvcoptions { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "FR", Required = false, Description = "EBICS write domain (scope)")]
            public string writebtfscope { get; set; }

            [DataMemberAttribute]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "XML", Required = false, Description = "EBICS write message format")]
            public string writebtfmsgformat { get; set; }

            [DataMemberAttribute]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "ZIP", Required = false, Description = "EBICS write container")]
            public string writebtfcontainer { get; set; }

            /// <summary>
            /// Reconciliation flag for uploads, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "EBICS write reconciliation flag : 0 for NO, 1 for YES")]
            public string writerecflag { get; set; }

            /// <summary>
            /// Reconciliation session value, at most 8 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "SES", Required = false, Description = "EBICS write reconciliation session")]
            public string writerecses { get; set; }

            /// <summary>
            /// Reconciliation connection value, also capped at 8 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "CNX", Required = false, Description = "EBICS write reconciliation session")]
            public string writereccnx { get; set; }

            /// <summary>
            /// Extra write parameters, unvalidated in the same way as readparams.
            /// </summary>
            [DataMemberAttribute]
            public List<ContractInfoParam> writeparams { get; set; }
        }

        /// <summary>
        /// Update request for file-based contracts. It holds one path and one flag for each
        /// direction, and paths are limited to 256 characters.
        /// </summary>
        public class TrsprtAdmRefContractFileUpdateReq
        {
            /// <summary>
            /// Path of the file to read, at most 256 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "READ.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Whether the source file is deleted after reading, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Delete source : 0 for NO, 1 for YES")]
            public string readdeletesrc { get; set; }

            /// <summary>
            /// Path of the file to write, at most 256 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "WRITE.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            /// <summary>
            /// Whether an existing target file may be overwritten, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Overwrite target : 0 for NO, 1 for YES")]
            public string writeoverwritetarget { get; set; }
        }

        /// <summary>
        /// Update request for mail-based contracts. Write members shape the outgoing message, and
        /// read members select incoming messages and attachments.
        /// </summary>
        public class TrsprtAdmRefContractMailUpdateReq
        {
            /// <summary>
            /// Subject of outgoing mail, at most 100 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "OBJECT", Required = false, Description = "Object")]
            public string writeobject { get; set; }

            /// <summary>
            /// Body of outgoing mail, at most 255 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "TEXT", Required = false, Description = "Body")]
            public string writetext { get; set; }

            /// <summary>
            /// Outgoing address, capped at 512 characters. The cap does not check address syntax.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "to@mail.example", Required = false, Description = "Sender address")]
            public string writeaddress { get; set; }

            /// <summary>
            /// Address whose incoming mail is read, at most 512 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "from@mail.example", Required = false, Description = "Emitter address")]
            public string reademitaddress { get; set; }

            /// <summary>
            /// Attachment name or path to pick up, at most 255 characters, for example
            /// "C:\TEMP\PJ.TXT".
            /// </summary>
            [DataMemberAttribute]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "C:\\TEMP\\PJ.TXT", Required = false, Description = "Attachment name")]
            public string readpjname { get; set; }

            /// <summary>
            /// Text searched for in incoming mail, at most 50 characters. Where the search applies
            /// is set by readsearchflag.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "TOSEARCH", Required = false, Description = "Search string")]
            public string readsearchstr { get; set; }

            /// <summary>
            /// Search scope: "0" searches the subject only, "1" the body only and "2" both. Any
            /// other string fails the list check.
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Search flag : 0 for Object only, 1 for body only, 2 for both")]
            public string readsearchflag { get; set; }
        }

        /// <summary>
        /// Update request for ETEBAC3 contracts. It carries three free-form parameter strings, each
        /// capped at 72 characters.
        /// </summary>
        public class TrsprtAdmRefContractEtebac3UpdateReq
        {
            /// <summary>
            /// Read parameters as a single string of at most 72 characters, unlike the EBICS list
            /// of the same name.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "12345678", Required = false, Description = "Read parameters")]
            public string readparams { get; set; }

            /// <summary>
            /// Write parameters, at most 72 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "12345678", Required = false, Description = "Write parameters")]
            public string writeparams { get; set; }

            /// <summary>
            /// Recall parameters, at most 72 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(72, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "12345678", Required = false, Description = "Recall parameters")]
            public string readrecall { get; set; }
        }

        /// <summary>
        /// Update request for the external variant. It combines ETEBAC3-style parameter strings,
        /// capped at 256 instead of 72, with the file members and flags of the file request.
        /// </summary>
        public class TrsprtAdmRefContractExtUpdateReq
        {
            /// <summary>
            /// Read parameters, at most 256 characters. A 100-character value that would fail on
            /// the ETEBAC3 request passes here.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "12345678", Required = false, Description = "Read parameters")]
            public string readparams { get; set; }

            /// <summary>
            /// Input file path, at most 256 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "C:\\FILEIN.TXT", Required = false, Description = "Read file")]
            public string readfile { get; set; }

            /// <summary>
            /// Delete-source flag for the read side, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Delete source : 0 for NO, 1 for YES")]
            public string readdeletesrc { get; set; }

            /// <summary>
            /// Write parameters, at most 256 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "12345678", Required = false, Description = "Write parameters")]
            public string writeparams { get; set; }

            /// <summary>
            /// Output file path, at most 256 characters.
            /// </summary>
            [DataMemberAttribute]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "C:\\FILEOUT.TXT", Required = false, Description = "Write file")]
            public string writefile { get; set; }

            /// <summary>
            /// Overwrite-target flag for the write side, "0" or "1".
            /// </summary>
            [DataMemberAttribute]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Overwrite target : 0 for NO, 1 for YES")]
            public string writeoverwritetarget { get; set; }
        }
        #endregion
    }
}
