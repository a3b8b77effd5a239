/*
 * Holds the request and response shapes, nested in the SIGN service class, for EBICS
 * signing-certificate calls: listing, pre-initialisation, the H3K send, revocation, pre-update,
 * update and ticket creation. Each request class carries the same partner, service, client and
 * userid identity, plus a common name and a base64 certificate, each constrained by
 * data-annotation attributes. The SwaggerWcfProperty attributes describe each property, with an
 * example and a required flag, for the generated API description. Each response class is a bag of
 * public fields that starts with an Erreur and then carries its payload, either a string or a set
 * of lists.
 */
using DevTrends.WCFDataAnnotations;
using Belmemex.client;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {

        /// <summary>
        /// Response for the list call, carrying several collections side by side rather than one
        /// nested structure, so a caller reads each list on its own.
        /// </summary>
        public class SignCertificateEbicsListRep
        {
            /// <summary>
            /// Error slot for the list response, placed first as in every response class in this
            /// file, so a caller can check it before reading the lists.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// User entries of type UserId, kept in a List so the result can hold zero or more of
            /// them.
            /// </summary>
            public List<UserId> useridlist;
            /// <summary>
            /// Certificates held as Cert entries, in a list separate from the cloud entries below.
            /// </summary>
            public List<Cert> certlist;
            /// <summary>
            /// Entries of type CertCloud, kept apart from certlist so each kind can be read or left
            /// empty on its own.
            /// </summary>
            public List<CertCloud> certcloudlist;
            /// <summary>
            /// Contracts are returned as a single string and not as a list like the fields above,
            /// so any splitting or parsing of it is left to the caller.
            /// </summary>
            public string ebicscontractslist;
            /// <summary>
            /// Module reference returned as a plain string next to the certificate lists.
            /// </summary>
            public string pkcs11module;
        }


        /// <summary>
        /// Request for the pre-initialisation step, identifying one EBICS user by partner, service,
        /// client and userid, and supplying the certificate and its common name.
        /// </summary>
        public class SignCertificateEbicsPreInitReq
        {
            /// <summary>
            /// Partner is limited to 8 characters: "BNP" (3 characters) passes, while a 9-character
            /// value fails with "The attribute 'partner' must be at max 8 characters long.", since
            /// {0} is filled with the member name and {1} with the limit.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Same 8-character limit as partner; Required also rejects null, empty and
            /// whitespace-only strings, because AllowEmptyStrings is left at its default of false.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Client code, bound by the same Required and 8-character rules as partner and
            /// service.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// User ID allows up to 35 characters, which is wider than the three 8-character codes
            /// above, so "IDEBICS1" fits with room to spare.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// The pattern must match the whole value, so only base64 characters are allowed: a PEM
            /// block with "-----BEGIN" headers, spaces or line breaks is rejected, and the caller
            /// must send bare base64 text. Required is what makes a missing value fail, because the
            /// regex check alone lets null and empty values through.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "MIICtzCCAZ+gAwIBAgIQYgeyqOJXGaRKIjZgoFjIBjANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRBVVRIMB4XDTIyMTExODE2NDYyM1oXDTI3MTExODE2NDYyM1owDzENMAsGA1UEAxMEQVVUSDCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAL0e4y3u9VUBAWPvItZjauNEGrLCwmrRKQT/c0BXL3dtcf1Aj/W/BSTGglNVOxiJyyuURMBNy/59CGHUC1IXJOUIGBKuBbjcQJrJWgaSkE9vJ8YOf8xXJcfoEtWyh4BGHbcgxFXNW+RUAiCtEBHjO2YY1WMue3tqAnQO8tTwU/4BNAu57cCLGsSc/fP+Bh7zY2Hx5QN5jaZJ/m6HFenbketnYx4XX8KgluQKzPInVfpb4u5h1q/skdrwRnAj55k8jkt+K39EtUWYuAv6d2ieP7phsb+s8/SuJiIwz59lvg5JIUhOw3PM/hmwcJtuivOuOujO3SwBSdZ2837+t60Ng3ECAwEAAaMPMA0wCwYDVR0PBAQDAgZAMA0GCSqGSIb3DQEBCwUAA4IBAQAnyxKBJxat2rxJDJlzKMa0U9zsJ4Oam11jAYGHzOBEUqzvMPnsxuOnpBN/RQwzZoU/p+z9LAsODg8OBqgu0L1ZCa00XEZm478Ta1G/8/2Ldr1oWB47H+0QloWEjunMJDKP0DRDfXHxNuanS16JzdONUaVbyLT4bRm3a4YsWFU/HZH+yROsyxrC9lHfJYZiJkTrmgmb2aDbUP6RPOcE2yynwkeQbcIXhv2+/VEhu3hyT1tLKSX4FXOAMV9U7KFqD+21ZKmDXWpLB69JJqX0OgbbekPRm7+opUxFvzFxGcJHZiDkgulW0Xbl0atG14GaJOLnb0VLjYtjS5fwfPuvG7+6", Required = true, Description = "Certificate Value")]
            public string b64cert { get; set; }

            /// <summary>
            /// Common name, up to 256 characters, sent with the certificate in this request.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }
        }


        /// <summary>
        /// Response to pre-initialisation, holding an error and a single string payload;
        /// PreUpdateRep has the same two fields.
        /// </summary>
        public class SignCertificateEbicsPreInitRep
        {
            /// <summary>
            /// Error result of the pre-initialisation.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Payload string returned by pre-initialisation, handed back to the caller as text.
            /// </summary>
            public string sealandcerts;
        }

        /// <summary>
        /// Request for the H3K send, with the same identity fields, a required common name and
        /// base64 certificate, and three optional fields for the authentication certificate, the
        /// encryption certificate and a signature.
        /// </summary>
        public class SignCertificateEbicsSendH3KReq
        {
            /// <summary>
            /// Same 8-character, required partner rule as in the other requests.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Required service code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Required client code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// Required user ID of at most 35 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// Required common name of at most 256 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Required certificate, held to the same whole-string base64 character set as b64cert
            /// in the pre-initialisation request.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "MIICtzCCAZ+gAwIBAgIQYgeyqOJXGaRKIjZgoFjIBjANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRBVVRIMB4XDTIyMTExODE2NDYyM1oXDTI3MTExODE2NDYyM1owDzENMAsGA1UEAxMEQVVUSDCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAL0e4y3u9VUBAWPvItZjauNEGrLCwmrRKQT/c0BXL3dtcf1Aj/W/BSTGglNVOxiJyyuURMBNy/59CGHUC1IXJOUIGBKuBbjcQJrJWgaSkE9vJ8YOf8xXJcfoEtWyh4BGHbcgxFXNW+RUAiCtEBHjO2YY1WMue3tqAnQO8tTwU/4BNAu57cCLGsSc/fP+Bh7zY2Hx5QN5jaZJ/m6HFenbketnYx4XX8KgluQKzPInVfpb4u5h1q/skdrwRnAj55k8jkt+K39EtUWYuAv6d2ieP7phsb+s8/SuJiIwz59lvg5JIUhOw3PM/hmwcJtuivOuOujO3SwBSdZ2837+t60Ng3ECAwEAAaMPMA0wCwYDVR0PBAQDAgZAMA0GCSqGSIb3DQEBCwUAA4IBAQAnyxKBJxat2rxJDJlzKMa0U9zsJ4Oam11jAYGHzOBEUqzvMPnsxuOnpBN/RQwzZoU/p+z9LAsODg8OBqgu0L1ZCa00XEZm478Ta1G/8/2Ldr1oWB47H+0QloWEjunMJDKP0DRDfXHxNuanS16JzdONUaVbyLT4bRm3a4YsWFU/HZH+yROsyxrC9lHfJYZiJkTrmgmb2aDbUP6RPOcE2yynwkeQbcIXhv2+/VEhu3hyT1tLKSX4FXOAMV9U7KFqD+21ZKmDXWpLB69JJqX0OgbbekPRm7+opUxFvzFxGcJHZiDkgulW0Xbl0atG14GaJOLnb0VLjYtjS5fwfPuvG7+6", Required = true, Description = "Base64 certificate")]
            public string b64cert { get; set; }

            /// <summary>
            /// Optional: with no Required attribute, a null or empty value passes, because
            /// StringLength only checks values that are present, and those must be at most 256
            /// characters.
            /// </summary>
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "AUTHCERT1", Required = false, Description = "Authentication certificate")]
            public string certauth { get; set; }

            /// <summary>
            /// Optional encryption-certificate reference, with the same 256-character limit and the
            /// same acceptance of null as certauth.
            /// </summary>
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CHIFCERT1", Required = false, Description = "Encryption certificate")]
            public string certchif { get; set; }

            /// <summary>
            /// Optional signature allowing only uppercase letters and digits over the whole string:
            /// "AB12" passes, while "ab12" or a value with spaces fails. Null or empty passes
            /// because the field is not Required.
            /// </summary>
            [DataMember()]
            [RegularExpression(@"[A-Z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "", Required = false, Description = "Signature")]
            public string signature { get; set; }
        }

        /// <summary>
        /// Response to the H3K send, holding an error and one string payload; UpdateRep has the
        /// same two fields.
        /// </summary>
        public class SignCertificateEbicsSendH3KRep
        {
            /// <summary>
            /// Error result of the H3K send.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// String result returned by the H3K send.
            /// </summary>
            public string iniorh3k;
        }

        /// <summary>
        /// Revocation request, with the four identity fields and a common name. Unlike the SendH3K
        /// and Update requests, it makes the signature mandatory and carries no certificate.
        /// </summary>
        public class SignCertificateEbicsRevokeReq
        {
            /// <summary>
            /// Required partner of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Required service code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Required client code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// Required user ID of at most 35 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// Common name, up to 256 characters, identifying the certificate this request is
            /// about.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Here Required is set, so an empty or missing signature is refused, and a present one
            /// must be only uppercase letters and digits.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "", Required = true, Description = "Signature")]
            public string signature { get; set; }
        }

        /// <summary>
        /// Revocation returns only an error field and no payload.
        /// </summary>
        public class SignCertificateEbicsRevokeRep
        {
            /// <summary>
            /// The only field of the revocation result.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Pre-update request: the usual identity fields, a new certificate in base64 and a common
        /// name, with no optional certificate references or signature.
        /// </summary>
        public class SignCertificateEbicsPreUpdateReq
        {
            /// <summary>
            /// Required partner of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Required service code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Required client code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// Required user ID of at most 35 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// Replacement certificate, held to the same whole-string base64 rule as the other
            /// certificate fields.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "MIICtzCCAZ+gAwIBAgIQYgeyqOJXGaRKIjZgoFjIBjANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRBVVRIMB4XDTIyMTExODE2NDYyM1oXDTI3MTExODE2NDYyM1owDzENMAsGA1UEAxMEQVVUSDCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAL0e4y3u9VUBAWPvItZjauNEGrLCwmrRKQT/c0BXL3dtcf1Aj/W/BSTGglNVOxiJyyuURMBNy/59CGHUC1IXJOUIGBKuBbjcQJrJWgaSkE9vJ8YOf8xXJcfoEtWyh4BGHbcgxFXNW+RUAiCtEBHjO2YY1WMue3tqAnQO8tTwU/4BNAu57cCLGsSc/fP+Bh7zY2Hx5QN5jaZJ/m6HFenbketnYx4XX8KgluQKzPInVfpb4u5h1q/skdrwRnAj55k8jkt+K39EtUWYuAv6d2ieP7phsb+s8/SuJiIwz59lvg5JIUhOw3PM/hmwcJtuivOuOujO3SwBSdZ2837+t60Ng3ECAwEAAaMPMA0wCwYDVR0PBAQDAgZAMA0GCSqGSIb3DQEBCwUAA4IBAQAnyxKBJxat2rxJDJlzKMa0U9zsJ4Oam11jAYGHzOBEUqzvMPnsxuOnpBN/RQwzZoU/p+z9LAsODg8OBqgu0L1ZCa00XEZm478Ta1G/8/2Ldr1oWB47H+0QloWEjunMJDKP0DRDfXHxNuanS16JzdONUaVbyLT4bRm3a4YsWFU/HZH+yROsyxrC9lHfJYZiJkTrmgmb2aDbUP6RPOcE2yynwkeQbcIXhv2+/VEhu3hyT1tLKSX4FXOAMV9U7KFqD+21ZKmDXWpLB69JJqX0OgbbekPRm7+opUxFvzFxGcJHZiDkgulW0Xbl0atG14GaJOLnb0VLjYtjS5fwfPuvG7+6", Required = true, Description = "New Certificate Value")]
            public string newb64cert { get; set; }

            /// <summary>
            /// Common name of at most 256 characters, sent with the new certificate.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }
        }

        /// <summary>
        /// Pre-update response, shaped like PreInitRep with an error and a sealandcerts string.
        /// </summary>
        public class SignCertificateEbicsPreUpdateRep
        {
            /// <summary>
            /// Error result of the pre-update step.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// String payload of the pre-update step.
            /// </summary>
            public string sealandcerts;
        }

        /// <summary>
        /// Update request, combining the SendH3K fields (cn, certauth, certchif, signature) with
        /// newb64cert and newcn, so both a current and a new common name travel together.
        /// </summary>
        public class SignCertificateEbicsUpdateReq
        {
            /// <summary>
            /// Required partner of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Required service code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Required client code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// Required user ID of at most 35 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// Current common name, required and at most 256 characters; newcn below carries the
            /// replacement name.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Optional authentication-certificate reference; null passes, and a present value must
            /// be at most 256 characters.
            /// </summary>
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "AUTHCERT1", Required = false, Description = "Authentication certificate")]
            public string certauth { get; set; }

            /// <summary>
            /// Optional encryption-certificate reference under the same rules as certauth.
            /// </summary>
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CHIFCERT1", Required = false, Description = "Encryption certificate")]
            public string certchif { get; set; }

            /// <summary>
            /// Optional signature; when present it must be only uppercase letters and digits.
            /// </summary>
            [DataMember()]
            [RegularExpression(@"[A-Z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "", Required = false, Description = "Signature")]
            public string signature { get; set; }

            /// <summary>
            /// New certificate, required and limited to base64 characters over the whole value.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "MIICtzCCAZ+gAwIBAgIQYgeyqOJXGaRKIjZgoFjIBjANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRBVVRIMB4XDTIyMTExODE2NDYyM1oXDTI3MTExODE2NDYyM1owDzENMAsGA1UEAxMEQVVUSDCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAL0e4y3u9VUBAWPvItZjauNEGrLCwmrRKQT/c0BXL3dtcf1Aj/W/BSTGglNVOxiJyyuURMBNy/59CGHUC1IXJOUIGBKuBbjcQJrJWgaSkE9vJ8YOf8xXJcfoEtWyh4BGHbcgxFXNW+RUAiCtEBHjO2YY1WMue3tqAnQO8tTwU/4BNAu57cCLGsSc/fP+Bh7zY2Hx5QN5jaZJ/m6HFenbketnYx4XX8KgluQKzPInVfpb4u5h1q/skdrwRnAj55k8jkt+K39EtUWYuAv6d2ieP7phsb+s8/SuJiIwz59lvg5JIUhOw3PM/hmwcJtuivOuOujO3SwBSdZ2837+t60Ng3ECAwEAAaMPMA0wCwYDVR0PBAQDAgZAMA0GCSqGSIb3DQEBCwUAA4IBAQAnyxKBJxat2rxJDJlzKMa0U9zsJ4Oam11jAYGHzOBEUqzvMPnsxuOnpBN/RQwzZoU/p+z9LAsODg8OBqgu0L1ZCa00XEZm478Ta1G/8/2Ldr1oWB47H+0QloWEjunMJDKP0DRDfXHxNuanS16JzdONUaVbyLT4bRm3a4YsWFU/HZH+yROsyxrC9lHfJYZiJkTrmgmb2aDbUP6RPOcE2yynwkeQbcIXhv2+/VEhu3hyT1tLKSX4FXOAMV9U7KFqD+21ZKmDXWpLB69JJqX0OgbbekPRm7+opUxFvzFxGcJHZiDkgulW0Xbl0atG14GaJOLnb0VLjYtjS5fwfPuvG7+6", Required = true, Description = "New Certificate value")]
            public string newb64cert { get; set; }

            /// <summary>
            /// Replacement common name, required and at most 256 characters, set apart from cn.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "New Common Name")]
            public string newcn { get; set; }
        }

        /// <summary>
        /// Update response, shaped like SendH3KRep with an error and an iniorh3k string.
        /// </summary>
        public class SignCertificateEbicsUpdateRep
        {
            /// <summary>
            /// Error result of the update.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// String payload returned by the update.
            /// </summary>
            public string iniorh3k;
        }

        public partial class SignCertificateEbicsTicketCreateReq
        {
            /// <summary>
            /// Ticket-creation request, declared partial; these are its identity fields, starting
            /// with a required partner of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner")]
            public string partner { get; set; }

            /// <summary>
            /// Required service code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR160", Required = true, Description = "Service")]
            public string service { get; set; }

            /// <summary>
            /// Required client code of at most 8 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client")]
            public string client { get; set; }

            /// <summary>
            /// Required user ID of at most 35 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "IDEBICS1", Required = true, Description = "User ID")]
            public string userid { get; set; }

            /// <summary>
            /// Required common name of at most 256 characters.
            /// </summary>
            [Required()]
            [DataMember()]
            [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SIGNCERT1", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Required certificate, held to the same whole-string base64 character set as the
            /// other certificate fields.
            /// </summary>
            [Required()]
            [DataMember()]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "MIICtzCCAZ+gAwIBAgIQYgeyqOJXGaRKIjZgoFjIBjANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRBVVRIMB4XDTIyMTExODE2NDYyM1oXDTI3MTExODE2NDYyM1owDzENMAsGA1UEAxMEQVVUSDCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAL0e4y3u9VUBAWPvItZjauNEGrLCwmrRKQT/c0BXL3dtcf1Aj/W/BSTGglNVOxiJyyuURMBNy/59CGHUC1IXJOUIGBKuBbjcQJrJWgaSkE9vJ8YOf8xXJcfoEtWyh4BGHbcgxFXNW+RUAiCtEBHjO2YY1WMue3tqAnQO8tTwU/4BNAu57cCLGsSc/fP+Bh7zY2Hx5QN5jaZJ/m6HFenbketnYx4XX8KgluQKzPInVfpb4u5h1q/skdrwRnAj55k8jkt+K39EtUWYuAv6d2ieP7phsb+s8/SuJiIwz59lvg5JIUhOw3PM/hmwcJtuivOuOujO3SwBSdZ2837+t60Ng3ECAwEAAaMPMA0wCwYDVR0PBAQDAgZAMA0GCSqGSIb3DQEBCwUAA4IBAQAnyxKBJxat2rxJDJlzKMa0U9zsJ4Oam11jAYGHzOBEUqzvMPnsxuOnpBN/RQwzZoU/p+z9LAsODg8OBqgu0L1ZCa00XEZm478Ta1G/8/2Ldr1oWB47H+0QloWEjunMJDKP0DRDfXHxNuanS16JzdONUaVbyLT4bRm3a4YsWFU/HZH+yROsyxrC9lHfJYZiJkTrmgmb2aDbUP6RPOcE2yynwkeQbcIXhv2+/VEhu3hyT1tLKSX4FXOAMV9U7KFqD+21ZKmDXWpLB69JJqX0OgbbekPRm7+opUxFvzFxGcJHZiDkgulW0Xbl0atG14GaJOLnb0VLjYtjS5fwfPuvG7+6", Required = true, Description = "Certificate value")]
            public string b64cert { get; set; }
        }
    }
}
