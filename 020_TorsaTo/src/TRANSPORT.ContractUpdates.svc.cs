// ------------------------------------------------------------
//
//                          TRANSPORT.svc.cs
//
// ------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Security.Cryptography.X509Certificates;
using Sage.SCDTSCommonLib;
using Belmemex.client;
using System.ComponentModel;
using DevTrends.WCFDataAnnotations;
using System.Data.Odbc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using SwaggerWcf.Attributes;
using LORDENEX;

namespace TorsaTo
{
    // ------------------------------------------------------------
    //                           COMPOSANT TRANSPORT
    // ------------------------------------------------------------
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Requests/Reply
        // ------------------------------------------------------------
        //                   TrsprtAdmRefContractUpdateReq
        // ------------------------------------------------------------
        public partial class TrsprtAdmRefContractX400UpdateReq
        {
            //writeversion = Write version (for binary message type) : 0 for 1984, 1 for 1988
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Write version (for binary message type) : 0 for 1984, 1 for 1988", Example = "0")]
            public string writeversion { get; set; }

            //readaddress = Read X400 address
            [DataMember]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Read X400 address", Example = "TEXT")]
            public string readaddress { get; set; }

            //readpjname = Read attachment name
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Read attachment name", Example = @"C:\TEMP\PJ.TXT")]
            public string readpjname { get; set; }

            //readsearchstr = Search string
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Search string", Example = "TOSEARCH")]
            public string readsearchstr { get; set; }

            //readsearchflag = Search flag : 0 for Object only, 1 for body only, 2 for both
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Search flag : 0 for Object only, 1 for body only, 2 for both", Example = "0")]
            public string readsearchflag { get; set; }
        }

        /// <summary>
        /// PeSIT request block whose field names match TrsprtAdmRefContractPesiteUpdateReq but with
        /// tighter length limits. dempi3, dempi3b, servpi4 and servpi4b stop at 16 characters
        /// instead of 24, ctlaccpi5 at 8 instead of 16, and connmsgpi99 and selnmsgpi99 at 64
        /// instead of 254. Every member is optional, and StringLength and RegularExpression both
        /// accept null, so an omitted value passes. filetypepi11 must be one to five digits as the
        /// whole string: "00042" passes, while "123456" and "12a" fail.
        /// </summary>
        public class TrsprtAdmRefContractPesitdUpdateReq
        {
            //dempi3 = Client (Pi3)
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Client (Pi3)", Example = "PI3")]
            public string dempi3 { get; set; }

            //dempi3b = Client (Pi3b)
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Client (Pi3b)", Example = "PI3B")]
            public string dempi3b { get; set; }

            //ctlaccpi5 = Password (Pi5)
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Password (Pi5)", Example = "PI5")]
            public string ctlaccpi5 { get; set; }

            //servpi4 = Server (Pi3b)
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Server (Pi3b)", Example = "PI4")]
            public string servpi4 { get; set; }

            //servpi4b = Server (Pi4b)
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Server (Pi4b)", Example = "PI4B")]
            public string servpi4b { get; set; }

            //preconnectmsgflag = Send preconnect message : 0 for NO, 1 for YES
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Send preconnect message : 0 for NO, 1 for YES", Example = "0")]
            public string preconnectmsgflag { get; set; }

            //preconnectmsg = Preconnect message
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Preconnect message", Example = "PRECONNECT")]
            public string preconnectmsg { get; set; }

            //connmsgpi99 = Connection message (Pi99)
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Connection message (Pi99)", Example = "CONNEC PI99")]
            public string connmsgpi99 { get; set; }

            //selnmsgpi99 = Selection message (Pi99)
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Selection message (Pi99)", Example = "SELEC PI9")]
            public string selnmsgpi99 { get; set; }

            //filetypepi11 = File type (Pi11)
            [DataMember]
            [RegularExpression(@"[0-9]{1,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "File type (Pi11)", Example = "00000")]
            public string filetypepi11 { get; set; }

            //filenamepi12 = File name (Pi12)
            [DataMember]
            [StringLength(76, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "File name (Pi12)", Example = "PI12")]
            public string filenamepi12 { get; set; }

            //compresspi21 = Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE", Example = "0")]
            public string compresspi21 { get; set; }
        }

        /// <summary>
        /// Second PeSIT request block, the same field for field as the pesitd block but with wider
        /// limits, so a 200-character connmsgpi99 is accepted here and rejected there.
        /// preconnectmsg (24) and filenamepi12 (76) keep the same limit in both blocks, and
        /// filetypepi11 uses the same five-digit pattern. The flags stay strings checked only
        /// against their lists: preconnectmsgflag takes "0" or "1", and compresspi21 takes "0" to
        /// "3". Nothing here links preconnectmsg to preconnectmsgflag, so a message may be supplied
        /// while the flag is "0".
        /// </summary>
        public class TrsprtAdmRefContractPesiteUpdateReq
        {
            //dempi3 = Client (Pi3)
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Client (Pi3)", Example = "PI3")]
            public string dempi3 { get; set; }

            //dempi3b = Client (Pi3b)
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Client (Pi3b)", Example = "PI3B")]
            public string dempi3b { get; set; }

            //ctlaccpi5 = Password (Pi5)
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Password (Pi5)", Example = "PI5")]
            public string ctlaccpi5 { get; set; }

            //servpi4 = Server (Pi3b)
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Server (Pi3b)", Example = "PI4")]
            public string servpi4 { get; set; }

            //servpi4b = Server (Pi4b)
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Server (Pi4b)", Example = "PI4B")]
            public string servpi4b { get; set; }

            //preconnectmsgflag = Send preconnect message : 0 for NO, 1 for YES
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Send preconnect message : 0 for NO, 1 for YES", Example = "0")]
            public string preconnectmsgflag { get; set; }

            //preconnectmsg = Preconnect message
            [DataMember]
            [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Preconnect message", Example = "PRECONNECT")]
            public string preconnectmsg { get; set; }

            //connmsgpi99 = Connection message (Pi99)
            [DataMember]
            [StringLength(254, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Connection message (Pi99)", Example = "CONNEC PI99")]
            public string connmsgpi99 { get; set; }

            //selnmsgpi99 = Selection message (Pi99)
            [DataMember]
            [StringLength(254, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Selection message (Pi99)", Example = "SELEC PI9")]
            public string selnmsgpi99 { get; set; }

            //filetypepi11 = File type (Pi11)
            [DataMember]
            [RegularExpression(@"[0-9]{1,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "File type (Pi11)", Example = "00000")]
            public string filetypepi11 { get; set; }

            //filenamepi12 = File name (Pi12)
            [DataMember]
            [StringLength(76, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "File name (Pi12)", Example = "PI12")]
            public string filenamepi12 { get; set; }

            //compresspi21 = Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Compression (Pi21) : 0 for NONE, 1 for HORIZONTAL, 2 for VERTICAL, 3 for MIXTE", Example = "0")]
            public string compresspi21 { get; set; }

        }


        /// <summary>
        /// Update request for one contract, keyed by partner, protocol, service and client, which
        /// are all required. Required with AllowEmptyStrings = false rejects null, "" and
        /// whitespace-only text. partner, service and client must match [A-Z0-9]{1,8} over the
        /// whole value, because RegularExpressionAttribute needs the match to cover the entire
        /// string: "V160" passes, while "v160" (lowercase) and "ABCDEFGHI" (nine characters) fail.
        /// valfromdate and valtodate are plain strings, and their DataType(DateTime) tag does not
        /// check the yyyy-MM-dd form. detectzip is "0" whenever the constructor runs.
        /// </summary>
        public class TrsprtAdmRefContractUpdateReq
        {
            /// <summary>
            /// This is the first of twelve nested protocol blocks. Each is a public field, not a
            /// property, and carries only DataMember, with no Required or length rule. So a null
            /// block passes every annotation on this class, and the block's own rules sit on its
            /// type. The field name matches the "ebics" entry of the protocol list, but no member
            /// here checks that they agree. Likewise pki, internsignprot and realsignprot only test
            /// list membership, so a value marked "EBICS ONLY" or "NOT EBICS" is accepted whatever
            /// protocol holds.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractEbicsUpdateReq ebics;

            /// <summary>
            /// The block for the "file" protocol value. Like the other nested blocks, it is
            /// optional at this level: leaving it null raises no validation error from the
            /// attributes on this class.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractFileUpdateReq file;

            /// <summary>
            /// The block for the "mail" protocol value. It is a field, so it is serialized as a
            /// member of the request like the other DataMember entries, and no Swagger property
            /// metadata is attached to it.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractMailUpdateReq mail;

            /// <summary>
            /// The block for the "etebac3" protocol value. Nothing here forces it to be present
            /// when protocol is "etebac3", or absent when protocol names another transport.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractEtebac3UpdateReq etebac3;

            /// <summary>
            /// The block for the "ext" protocol value. As with every nested block, any checks on
            /// its content come from its own type's annotations and not from this class.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractExtUpdateReq ext;

            /// <summary>
            /// The block for the "padef" protocol value. It has no validation attributes here, so
            /// its presence or absence is decided only by the caller and the code that reads the
            /// request.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractPadefUpdateReq padef;

            /// <summary>
            /// The block for the "ftp" protocol value. It is a separate type from the sftp block
            /// below, so settings for the two transports never share one object.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractFtpUpdateReq ftp;

            /// <summary>
            /// The block for the "http" protocol value. Like the others, it is declared as a public
            /// field with DataMember and carries no default value, so an instance built in code
            /// starts with null here.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractHttpUpdateReq http;

            /// <summary>
            /// The block for the "sftp" protocol value. It is separate from the ftp block, and
            /// setting both in one request is not prevented by anything on this class.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractSftpUpdateReq sftp;

            /// <summary>
            /// The X400 block, whose type is declared at the top of this region. Its five optional
            /// string members are writeversion ("0" or "1"), readaddress (up to 256 characters),
            /// readpjname and readsearchstr (up to 50 each), and readsearchflag ("0", "1" or "2").
            /// For example, a readaddress of 300 characters fails StringLength, while a null one
            /// passes.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractX400UpdateReq x400;

            /// <summary>
            /// Holds TrsprtAdmRefContractPesitdUpdateReq, the PeSIT block with the shorter length
            /// limits. A 20-character dempi3 placed here fails validation, but the same value in
            /// the pesite block below passes.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractPesitdUpdateReq pesitd;

            /// <summary>
            /// Holds TrsprtAdmRefContractPesiteUpdateReq, the PeSIT block with the wider limits.
            /// The protocol list accepts fourteen values, while this class has twelve blocks:
            /// swiftpnp2 and alliancelite2 have no block of their own among these fields, so for
            /// them only the common members apply.
            /// </summary>
            [DataMember]
            public TrsprtAdmRefContractPesiteUpdateReq pesite;

            //partner = Partner alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Partner alias", Example = "BNP")]
            public string partner { get; set; }

            //protocol = Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [EnsureElementInListAttribute(new string[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "http", "ebics", "file", "ext", "pesitd", "pesite", "x400", "mail" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail", Example = "ebics")]
            public string protocol { get; set; }

            //service = Service alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Service alias", Example = "V160")]
            public string service { get; set; }

            //client = Client alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client alias", Example = "SAGE")]
            public string client { get; set; }

            //description = Description
            [DataMember]
            [StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Description", Example = "Name of CONTRACT1")]
            public string description { get; set; }

            //valfromdate = From date : yyyy-MM-dd for a date
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Description = "From date : yyyy-MM-dd for a date", Example = "2020-11-20")]
            public string valfromdate { get; set; }

            //valtodate = To date : yyyy-MM-dd for a date
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Description = "To date : yyyy-MM-dd for a date", Example = "2020-11-20")]
            public string valtodate { get; set; }

            //oppos = Opposition : 0 for FALSE, 1 for TRUE 
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Opposition : 0 for FALSE, 1 for TRUE ", Example = "0")]
            public string oppos { get; set; }

            //pki = PKI : 0 for NONE, 1 for Identrust (NOT EBICS), 2 for X509 Ebics (EBICS ONLY), 5 for Swift PDI (NOT EBICS), 6 for X509 OCSP (EBICS ONLY)
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "5", "6", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "PKI : 0 for NONE, 1 for Identrust (NOT EBICS), 2 for X509 Ebics (EBICS ONLY), 5 for Swift PDI (NOT EBICS), 6 for X509 OCSP (EBICS ONLY)", Example = "0")]            
            public string pki { get; set; }

            //fmtrec = Reception format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Reception format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records", Example = "0")]            
            public string fmtrec { get; set; }

            //fmtemi = Transmission format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records, 3 for Add line-end markers (Lf) after records
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Transmission format : 0 for Do not modifiy received files, 1 for Delete returns, 2 for Add line-end markers (CrLf) after records, 3 for Add line-end markers (Lf) after records", Example = "0")]            
            public string fmtemi { get; set; }

            //link = Link alias
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Link alias", Example = "EBICS")]
            public string link { get; set; }

            //internsignprot = Internal signature : 0 for NONE, 2 for PKCS#7, 3 for PKCS#7-S/MIME, 5 for Password, 7 for EBICS
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "2", "3", "5", "7", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Internal signature : 0 for NONE, 2 for PKCS#7, 3 for PKCS#7-S/MIME, 5 for Password, 7 for EBICS", Example = "0")]            
            public string internsignprot { get; set; }

            //realsignprot = Real signature : 0 for NONE, 2 for PKCS#7 (NOT EBICS), 3 for PKCS#7-S/MIME (NOT EBICS), 7 for EBICS (EBICS ONLY)
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "2", "3", "7", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Real signature : 0 for NONE, 2 for PKCS#7 (NOT EBICS), 3 for PKCS#7-S/MIME (NOT EBICS), 7 for EBICS (EBICS ONLY)", Example = "0")]            
            public string realsignprot { get; set; }

            //envrtype = Reading Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Reading Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME", Example = "0")]            
            public string envrtype { get; set; }

            //envrchif = Reading Envelop - Crypt Flag : 0 for NO, 1 for YES
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Reading Envelop - Crypt Flag : 0 for NO, 1 for YES", Example = "0")]            
            public string envrchif { get; set; }

            //envrsign = Reading Envelop - Sign Flag : 0 for NO, 1 for YES
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Reading Envelop - Sign Flag : 0 for NO, 1 for YES", Example = "0")]            
            public string envrsign { get; set; }

            //envrsigncert = Reading Envelop - Sign Server Certificate
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Reading Envelop - Sign Server Certificate", Example = "0")]            
            public string envrsigncert { get; set; }

            //envwtype = Writing Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Writing Envelop - Type : 0 for NONE, 1 for MIME, 2 for PKCS7, 3 for S/MIME", Example = "0")]            
            public string envwtype { get; set; }

            //envwchif = Writing Envelop - Crypt Algo : 0 for NO, 1 for RC2 - 40 bits, 2 for RC2 - 64 bits, 3 for RC2 - 128 bits, 4 for RC4, 5 for RC5, 6 for DES
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", "4", "5", "6", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Writing Envelop - Crypt Algo : 0 for NO, 1 for RC2 - 40 bits, 2 for RC2 - 64 bits, 3 for RC2 - 128 bits, 4 for RC4, 5 for RC5, 6 for DES", Example = "0")]            
            public string envwchif { get; set; }

            //envwchifcert = Writing Envelop - Crypt Server Certificate
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Writing Envelop - Crypt Server Certificate", Example = "0")]            
            public string envwchifcert { get; set; }

            //envwsign = Writing Envelop - Sign Algo : 0 for NO, 1 for MD2, 2 for MD4, 3 for MD5, 4 for SHA1, 5 for SHA2-256
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", "4", "5", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Writing Envelop - Sign Algo : 0 for NO, 1 for MD2, 2 for MD4, 3 for MD5, 4 for SHA1, 5 for SHA2-256", Example = "0")]            
            public string envwsign { get; set; }

            //envwsigncert = Writing Envelop - Sign Client Certificate
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Writing Envelop - Sign Client Certificate", Example = "0")]            
            public string envwsigncert { get; set; }

            //detectzip = Reception : Detect zip file : 0 for FALSE, 1 for TRUE 
            [DataMember]
            [EnsureElementInListAttribute(new string[] { "0", "1", }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Reception : Detect zip file : 0 for FALSE, 1 for TRUE ", Example = "0")]            
            public string detectzip { get; set; } = "0";
        }

        /// <summary>
        /// Reply to the update call. Its only member is error, so the caller gets the outcome of
        /// the update from that object alone and receives no contract data back.
        /// </summary>
        public class TrsprtAdmRefContractUpdateRep
        {
            /// <summary>
            /// The reply's single member. Because the class holds nothing else, any status or
            /// message about the update has to travel inside this Erreur value.
            /// </summary>
            public Erreur error;
        }

        // ------------------------------------------------------------
        //                   TrsprtAdmRefContractDeleteReq
        // ------------------------------------------------------------
        public class ContractKey
        {
            //partner = Partner alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Partner alias", Example = "BNP")]
            public string partner { get; set; }

            //protocol = Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [EnsureElementInListAttribute(new string[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "http", "ebics", "file", "ext", "pesitd", "pesite", "x400", "mail" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail", Example = "ebics")]
            public string protocol { get; set; }

            //service = Service alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Service alias", Example = "V160")]
            public string service { get; set; }

            //client = Client alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client alias", Example = "SAGE")]
            public string client { get; set; }
        }

        /// <summary>
        /// Delete request naming one or more contracts through ContractKey entries. Each entry uses
        /// the same four-part key and the same rules as the update request: partner, service and
        /// client must match [A-Z0-9]{1,8}, and protocol must be one of the fourteen listed values.
        /// Several contracts can be named in one call, and nothing in this class rejects two
        /// identical keys in the list.
        /// </summary>
        public class TrsprtAdmRefContractDeleteReq
        {
            /// <summary>
            /// Required on a list only rejects null. An empty list satisfies this attribute, and
            /// the rules on each ContractKey sit on that type's properties, not on this member.
            /// </summary>
            [DataMember]
            [Required]
            public List<ContractKey> contractlist { get; set; }
        }

        /// <summary>
        /// Reply to the delete call. Like the update reply, it carries only an Erreur, so one
        /// object reports the outcome for the whole contract list rather than one result per key.
        /// </summary>
        public class TrsprtAdmRefContractDeleteRep
        {
            /// <summary>
            /// The reply's single member. Any per-contract detail for a multi-key delete has to be
            /// expressed inside this one Erreur value, since the class has no list of results.
            /// </summary>
            public Erreur error;
        }

        // ------------------------------------------------------------
        //                   TrsprtAdmRefContractEbicsAliasCreateReq
        // ------------------------------------------------------------
        public partial class TrsprtAdmRefContractEbicsAliasCreateReq
        {
            //partner = Partner alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Partner alias", Example = "BNP")]
            public string partner { get; set; }

            //alias = Alias
            [DataMember]
            [Required(AllowEmptyStrings = false)]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Alias", Example = "EBICS")]
            public string alias { get; set; }            

            //partnerid = Partner-Id
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Partner-Id", Example = "PARTNERID")]
            public string partnerid { get; set; }

            //userid = User-Id
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "User-Id", Example = "USERID")]
            public string userid { get; set; }

            //hostid = Host-ID
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Host-ID", Example = "HOSTID")]
            public string hostid { get; set; }
        }
        #endregion      

    }
}
