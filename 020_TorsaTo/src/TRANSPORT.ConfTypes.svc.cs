/*
 * Defines the data contracts for administering communication settings: the device protocols and
 * networks, EBICS keys, SFTP server thumbprints and certificate stores and options.
 * TrsprtAdmConfCommListRep gathers the whole configuration in one reply, and each Req/Rep pair
 * serves one change, such as saving or deleting a protocol or network, setting the EBICS OpenSSL
 * flag, updating or removing SFTP servers, computing a thumbprint or generating a self-signed
 * certificate. Request properties carry data annotations that validate input, plus Swagger
 * metadata that documents it. Every setting is held as a string, including numbers and flags, and
 * every reply reports its outcome through an Erreur field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using DevTrends.WCFDataAnnotations;
using static TorsaTo.DTS;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.IO.Compression;
using LORDENEX;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
#region Data structures

        /// <summary>
        /// One network device as it appears in TrsprtAdmConfCommListRep.networks. It uses the same
        /// setting names as TrsprtAdmConfCommNetworkSaveReq, so a new network setting usually has
        /// to be added to both types. Numbers such as buffer lengths and timeouts stay strings here
        /// and are not range-checked in this type.
        /// </summary>
        public class AdmConfCommNet
        {
#region attributes
            /// <summary>
            /// Key that TrsprtAdmConfCommNetworkDeleteReq.name targets; the save request limits it
            /// to 50 characters.
            /// </summary>
            public string
                name;
            public string
                description;
            public string
                type;
            public string
                module;
            public string
                mount;
            public string
                alarm;
            public string
                trace;
            public string
                recvbuflen;
            public string
                recvmaxtimeout;
            public string
                sendbuflen;
            public string
                sendmaxtimeout;
            public string
                tuninguse;
            public string
                tuningtimeout;
            public string
                buslength;
            public string
                outbuslength;
            /// <summary>
            /// Extra typed settings, held as AdmConfSpec items like the specs of the save request.
            /// </summary>
            public List<AdmConfSpec>
                specs;
#endregion
        }

        /// <summary>
        /// A named model tied to a network and carrying its own specs list; isdefault is a string
        /// flag, not a bool, like every other flag in these types.
        /// </summary>
        public class AdmConfCommNetModel
        {
#region attributes
            public string
                network;
            public string
                name;
            public List<AdmConfSpec>
                specs;
            public string
                isdefault;
#endregion
        }

        /// <summary>
        /// EBICS key entry grouped by hostid, the kind of value that
        /// TrsprtAdmConfCommSecureEbicsDeleteReq.hostidlist holds for removal; x002 and e002 are
        /// plain strings.
        /// </summary>
        public class AdmConfEbicsKey
        {
#region attributes
            public string
                hostid;
            public string
                x002;
            public string
                e002;
#endregion
        }

        /// <summary>
        /// EBICS section of the list reply: the openssl setting changed through
        /// TrsprtAdmConfCommSecureEbicsOpenSSLReq, and the key entries.
        /// </summary>
        public class AdmConfEbics
        {
#region attributes
            public string
                openssl;
            public List<AdmConfEbicsKey>
                keys;
#endregion
        }

        /// <summary>
        /// SFTP server entry identified by thumbprint; activated is the string set through
        /// TrsprtAdmConfCommSecureSftpUpdateReq, which accepts only YES or NO.
        /// </summary>
        public class AdmConfSftp
        {
#region attributes
                public string
                    thumbprint;
                public string
                    name;
                public string
                    activated;
#endregion
        }

        /// <summary>
        /// Certificate summary used by the four certificate lists of the list reply. Dates, serial
        /// and version are strings, so ordering or comparing them needs explicit parsing.
        /// </summary>
        public class AdmConfCert
        {
#region attributes
                public string
                    cn;
                public string
                    notbefore;
                public string
                    notafter;
                public string
                    serial;
                public string
                    issuer;
                public string
                    version;
                public string
                    usage;
#endregion
        }

        /// <summary>
        /// Provider name and type, the same pair the self-signed generation request takes as
        /// providername and providertype.
        /// </summary>
        public class AdmConfCertProvider
        {
#region attributes
                public string
                    name;
                public string
                    type;
#endregion
        }

        /// <summary>
        /// One revocation list source with its access details; url and urlcomplete are kept as
        /// separate strings.
        /// </summary>
        public class AdmConfCertOptionsCrl
        {
#region attributes
                public string
                    name;
                public string
                    serial;
            public string
                login;
            public string
                password;
            public string
                url;
            public string
                urlcomplete; 
                public string
                    sslcertcli;
#endregion
        }

        /// <summary>
        /// One OCSP server with its connection, signing and freshness settings, all as strings.
        /// </summary>
        public class AdmConfCertOptionOcspServer
        {
#region attributes
                public string
                    name;
                public string
                    url;
                public string
                    sslconnect;
                public string
                    sslauthent;
                public string
                    sslcertsrv;
                public string
                    sslcertcli;
                public string
                    signreqflag;
                public string
                    signerreq;
                public string
                    freshproof;
#endregion
        }

        /// <summary>
        /// Alert mail settings; to and cc are single strings, not lists.
        /// </summary>
        public class AdmConfCertOptionMail
        {
#region attributes
                public string
                    server;
                public string
                    subject;
                public string
                    body;
                public string
                    to;
                public string
                    cc;
#endregion
        }

        /// <summary>
        /// Certificate control options, with nested alert mail settings and lists of revocation
        /// sources and OCSP servers.
        /// </summary>
        public class AdmConfCertOptions
        {
#region attributes
                public string
                    commssl;
                public string
                    chifsign;
                public string
                    ctrlcertrole;
                public string
                    ctrlvalperiod;
                public string
                    ctrlcertsign;
                public string
                    ctrlcertchain;
                public string
                    ctrlrevstatus;
                public string
                    crlcache;
                public string
                    crltimeout;
                public string
                    ocspval;
                public string
                    explwarn;
                public string
                    explseuil;
                public string
                    expltime;
                /// <summary>
                /// Nested object, so it may be null when no alert mail is set.
                /// </summary>
                public AdmConfCertOptionMail
                    alertmsg;
                public List<AdmConfCertOptionsCrl>
                    crls;
                public List<AdmConfCertOptionOcspServer>
                    ocspservers;
#endregion
        }

        /// <summary>
        /// One OCSP authority: its name, server and container.
        /// </summary>
        public class AdmConfCertOcspAuth
        {
#region attributes
                public string
                    name;
                public string
                    server;
                public string
                    container;
#endregion
        }

        /// <summary>
        /// OCSP cache settings and the list of authorities.
        /// </summary>
        public class AdmConfCertOcsp
        {
#region attributes
                public string
                    cacheflag;
                public string
                    cachetimeout;
                public string
                    freshproof;
                public List<AdmConfCertOcspAuth>
                    authorities;
#endregion
        }

        /// <summary>
        /// Full configuration reply. Each collection is a separate member, so a caller can fill
        /// some sections and leave others null; error reports the outcome of the whole request.
        /// </summary>
        public class TrsprtAdmConfCommListRep
        {
#region attributes
            public Erreur
                error;
            public List<AdmConfCommProt>
                protocols;
            public List<AdmConfCommProtModel>
                protmodels;
            public List<AdmConfCommNet>
                networks;
            public List<AdmConfCommNetModel>
                netmodels;
            public List<AdmConfSpecType>
                spectypes;
            public AdmConfEbics
                ebics;
            public List<AdmConfSftp>
                sftp;
            /// <summary>
            /// Four lists with the same certificate type: certsmy, certsroot, certsca and
            /// certsaddressbook differ only by the store they describe.
            /// </summary>
            public List<AdmConfCert>
                certsmy;
            public List<AdmConfCert>
                certsroot;
            public List<AdmConfCert>
                certsca;
            public List<AdmConfCert>
                certsaddressbook;
            public List<AdmConfCertProvider>
                certproviders;
            public AdmConfCertOptions
                certoptions;
            public AdmConfCertOcsp
                certocsp;
            public string
                certmodelsfile;
            public string
                swiftlist;
#endregion
        }

        /// <summary>
        /// Creates or updates one protocol device. Only type and name are required; the other
        /// members have initial values, except specs.
        /// </summary>
        public class TrsprtAdmConfCommProtocolSaveReq
        {
#region attributes

            /// <summary>
            /// No validation attributes, so the items of this list are not checked at this level.
            /// </summary>
            [DataMember]
            public List<AdmConfSpec>
                specs;

            /// <summary>
            /// Must be one of the fourteen listed values. The same list is repeated in the Swagger
            /// description, so keep both in step when a protocol is added.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "http", "ebics", "file", "ext", "pesitd", "pesite", "x400", "mail" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "sftp"
            , Required = true
            , Description = "Device protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")]
            public string type { get; set; }

            /// <summary>
            /// Required rejects a missing or empty name; StringLength alone lets null through and
            /// only caps the length at 50.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SFTP"
            , Required = true
            , Description = "Device name")]
            public string name { get; set; }

            /// <summary>
            /// Not marked Required, so null passes validation; when present the limit is 51
            /// characters.
            /// </summary>
            [DataMember]
            [StringLength(51, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SFTP Protocol"
            , Required = true
            , Description = "Device description")]
            public string description { get; set; }

            /// <summary>
            /// Capped at 260 characters; the initial value is "1".
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PTCSFTP.DLL"
            , Required = false
            , Description = "Device module")]
            public string module { get; set; } = "1";

            /// <summary>
            /// Flag accepted only as "0" or "1"; the initial value is "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1"
            , Required = false
                , Description = "Mount device : 0 for FALSE, 1 for TRUE")]
            public string mount { get; set; } = "1";

            /// <summary>
            /// Same "0"/"1" rule as mount, with an initial value of "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0"
            , Required = false
                , Description = "Alarm when failed : 0 for FALSE, 1 for TRUE")]
            public string alarm { get; set; } = "0";

#endregion
        }

        /// <summary>
        /// Carries only the Erreur outcome of the save.
        /// </summary>
        public class TrsprtAdmConfCommProtocolSaveRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Deletes a protocol by name, under the same 50-character limit used when saving it.
        /// </summary>
        public class TrsprtAdmConfCommProtocolDeleteReq
        {
#region attributes
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SFTP"
            , Required = true
            , Description = "Device name")]
            public string name { get; set; }
#endregion
        }

        public class TrsprtAdmConfCommProtocolDeleteRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Creates or updates one network device. Flags use "0"/"1", and numeric settings are
        /// strings bounded by Range.
        /// </summary>
        public class TrsprtAdmConfCommNetworkSaveReq
        {
#region attributes

            /// <summary>
            /// Like the protocol request, specs carries no validation attributes.
            /// </summary>
            [DataMember]
            public List<AdmConfSpec>
                specs;

            /// <summary>
            /// Must be one of the six listed network types, which are also repeated in the Swagger
            /// description.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "x25"
            , "tcpip"
            , "isdn"
            , "x28"
            , "pstn"
            , "external"
            }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "tcpip"
            , Required = true
            , Description = "Device network : x25, tcpip, isdn, x28, pstn, external"
            )]
            public string type { get; set; }

            /// <summary>
            /// Required and at most 50 characters, the same key rule as for protocols.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TCP-IP"
            , Required = true
            , Description = "Device name")]
            public string name { get; set; }

            /// <summary>
            /// Optional, at most 51 characters.
            /// </summary>
            [DataMember]
            [StringLength(51, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TCP-IP Network"
            , Required = true
            , Description = "Device description")]
            public string description { get; set; }

            /// <summary>
            /// At most 260 characters; the initial value is "1".
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NTWTCPIP.DLL"
            , Required = false
            , Description = "Device module")]
            public string module { get; set; } = "1";

            /// <summary>
            /// Flag accepted only as "0" or "1"; the initial value is "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1"
            , Required = false
            , Description = "Mount device : 0 for FALSE, 1 for TRUE")]
            public string mount { get; set; } = "1";

            /// <summary>
            /// "0" or "1"; the initial value is "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0"
            , Required = false
            , Description = "Alarm when failed : 0 for FALSE, 1 for TRUE")]
            public string alarm { get; set; } = "0";

            /// <summary>
            /// "0" or "1"; the initial value is "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0"
            , Required = false
            , Description = "Mount trace : 0 for FALSE, 1 for TRUE")]
            public string trace { get; set; } = "0";

            /// <summary>
            /// Range converts the string to an integer before comparing it, so "4096" passes,
            /// "10000" fails and a non-numeric text fails. Null or an empty string is not checked.
            /// </summary>
            [DataMember]
            [Range(0, 9999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "4096"
            , Required = false
            , Description = "Receive buffer length : between 0 and 9999")]
            public string recvbuflen { get; set; } = "4096";

            /// <summary>
            /// Allowed range is 0 to 999: "180" passes and "1000" fails.
            /// </summary>
            [DataMember]
            [Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "180"
            , Required = false
            , Description = "Receive max timeout : between 0 and 999")]
            public string recvmaxtimeout { get; set; } = "180";

            /// <summary>
            /// Same bounds as recvbuflen, 0 to 9999, with the initial value "4096".
            /// </summary>
            [DataMember]
            [Range(0, 9999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "4096"
            , Required = false
            , Description = "Send buffer length : between 0 and 9999")]
            public string sendbuflen { get; set; } = "4096";

            /// <summary>
            /// Same bounds as recvmaxtimeout, 0 to 999.
            /// </summary>
            [DataMember]
            [Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "180"
            , Required = false
            , Description = "Send max timeout : between 0 and 999")]
            public string sendmaxtimeout { get; set; } = "180";

            /// <summary>
            /// "0" or "1"; the initial value is "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1"
            , Required = false
            , Description = "Use tuning : 0 for FALSE, 1 for TRUE")]
            public string tuninguse { get; set; } = "1";

            /// <summary>
            /// 0 to 999, initial value "10".
            /// </summary>
            [DataMember]
            [Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "10"
            , Required = false
            , Description = "Tuning timeout : between 0 and 999")]
            public string tuningtimeout { get; set; } = "10";

            /// <summary>
            /// 0 to 9999, initial value "1".
            /// </summary>
            [DataMember]
            [Range(0, 9999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1"
            , Required = false
            , Description = "Bus length : between 0 and 9999")]
            public string buslength { get; set; } = "1";

            /// <summary>
            /// No initial value, unlike the other settings, so it stays null unless sent; Range
            /// lets null through.
            /// </summary>
            [DataMember]
            [Range(0, 9999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1"
            , Required = false
            , Description = "Output bus length : between 0 and 9999")]
            public string outbuslength { get; set; }

#endregion
        }

        /// <summary>
        /// Carries only the Erreur outcome of the network save.
        /// </summary>
        public class TrsprtAdmConfCommNetworkSaveRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Deletes a network by name, under the same 50-character limit used when saving it.
        /// </summary>
        public class TrsprtAdmConfCommNetworkDeleteReq
        {
#region attributes
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SFTP"
            , Required = true
            , Description = "Device name")]
            public string name { get; set; }
#endregion
        }

        public class TrsprtAdmConfCommNetworkDeleteRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Sets the EBICS OpenSSL option. Only "YES" or "NO" is accepted here, unlike the "0"/"1"
        /// flags of device requests.
        /// </summary>
        public class TrsprtAdmConfCommSecureEbicsOpenSSLReq
        {
#region attributes
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "YES", "NO" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "YES"
            , Required = true
            , Description = "Use openssl (exponent length > 4) : YES or NO")]
            public string openssl { get; set; }
#endregion
        }

        /// <summary>
        /// Carries only the Erreur outcome.
        /// </summary>
        public class TrsprtAdmConfCommSecureEbicsOpenSSLRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Removes EBICS keys for several host ids in one request.
        /// </summary>
        public class TrsprtAdmConfCommSecureEbicsDeleteReq
        {
#region attributes
            /// <summary>
            /// The list itself is required, and the element-size attribute is given a limit of 255
            /// characters with a per-element message.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementMaxSize(255, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = new[]
                { 
                    "10.73.209.1"
                    , "10.73.209.2"
                }
            , Required = true
            , Description = "Host ID list")]
            public List<string> hostidlist { get; set; }
#endregion
        }

        /// <summary>
        /// A single Erreur covers the whole batch.
        /// </summary>
        public class TrsprtAdmConfCommSecureEbicsDeleteRep
        {
#region attributes
            public Erreur
                error;
#endregion
        }

        /// <summary>
        /// Updates one SFTP server entry. All three members are required, so a partial update
        /// cannot be sent.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpUpdateReq
        {
#region attributes
            /// <summary>
            /// At most 255 characters; it identifies the entry, as in AdmConfSftp.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "28157D6172AA589EA99D3CF9929A156D"
            , Required = true
            , Description = "Thumbprint")]
            public string thumbprint { get; set; }

            /// <summary>
            /// At most 255 characters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SRV"
            , Required = true
            , Description = "Name")]
            public string name { get; set; }

            /// <summary>
            /// "YES" or "NO" only.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "YES", "NO" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "YES"
            , Required = true
            , Description = "Activated server : YES or NO")]
            public string activated { get; set; }
#endregion
        }

        /// <summary>
        /// Carries only the Erreur outcome.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpUpdateRep
        {
#region attributes
            public Erreur error;
#endregion
        }

        /// <summary>
        /// Removes SFTP entries by thumbprint in one request; the list is required, and each
        /// element is given the same 255-character limit.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpDeleteReq
        {
#region attributes
            [DataMember]
            [Required]
            [EnsureElementMaxSize(255, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = new[]
                {
                    "28157D6172AA589EA99D3CF9929A156D"
                    , "2F54A29555FDB428CBA3251177334A87"
                }
            , Required = true
            , Description = "Thumbprint list")]
            public List<string> thumbprintlist { get; set; }
#endregion
        }

        /// <summary>
        /// A single Erreur covers the whole batch.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpDeleteRep
        {
#region attributes
            public Erreur error;
#endregion
        }

        /// <summary>
        /// Sends a file so that a thumbprint can be computed and returned in
        /// TrsprtAdmConfCommSecureSftpThumbprintRep.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpThumbprintReq
        {
#region attributes
            /// <summary>
            /// The pattern must match the whole string, so only letters, digits, '+', '/' and '='
            /// are allowed, with at least one character. Line breaks or spaces inside wrapped
            /// base64 text make validation fail.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA="
            , Required = true
            , Description = "Script content zipped with gzip and base64 encoded")]
            public string b64zipfile { get; set; }
#endregion
        }

        /// <summary>
        /// Returns the computed thumbprint, with error reporting the outcome.
        /// </summary>
        public class TrsprtAdmConfCommSecureSftpThumbprintRep
        {
#region attributes
            public string thumbprint;
            public Erreur error;
#endregion
        }

        public partial class TrsprtAdmConfCommSecureX509AutoSignedGenerateReq
        {
#region attributes
            /// <summary>
            /// Subject fields for the self-signed certificate. The common name is required and
            /// limited to 64 characters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Common Name"
            , Required = true
            , Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Required, at most 128 characters. The attribute only checks length, not address
            /// format.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "user@client.example"
            , Required = true
            , Description = "Email")]
            public string email { get; set; }

            /// <summary>
            /// Optional, so null passes even though the Swagger metadata marks it required; at most
            /// 64 characters.
            /// </summary>
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CREUSE"
            , Required = true
            , Description = "Department")]
            public string department { get; set; }

            /// <summary>
            /// Optional, at most 64 characters.
            /// </summary>
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "MARKETING"
            , Required = true
            , Description = "Organization")]
            public string organization { get; set; }

            /// <summary>
            /// Optional, at most 128 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PARIS"
            , Required = true
            , Description = "City")]
            public string city { get; set; }

            /// <summary>
            /// Optional, at most 128 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WASHINGTON"
            , Required = true
            , Description = "Etat")]
            public string state { get; set; }

            /// <summary>
            /// At most two characters; the code does not check them against any list.
            /// </summary>
            [DataMember]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "FR"
            , Required = true
            , Description = "Country code")]
            public string country { get; set; }

            /// <summary>
            /// Required, at most 128 characters; paired with providertype as in
            /// AdmConfCertProvider.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Microsoft Base Cryptographic Provider v1.0"
            , Required = true
            , Description = "Provider name")]
            public string providername { get; set; }

            /// <summary>
            /// The pattern must match the whole string and allows zero to five digits, while
            /// Required rejects an empty string. Thus "24" passes, and both "123456" and "2a" fail.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[\\d]{0,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "24"
            , Required = true
            , Description = "Provider type")]
            public string providertype { get; set; }

            /// <summary>
            /// Only the four listed values are accepted. The empty string is one of them, so a
            /// blank usage passes validation.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "", "MAIL", "SERVER", "CLIENT" }
            , ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "CLIENT"
            , Required = true
            , Description = "Usage : CLIENT pour client authentication, SERVER for server authentication, MAIL for mail protection or empty value")]
            public string usage { get; set; }
#endregion
        }
#endregion
    }
}
