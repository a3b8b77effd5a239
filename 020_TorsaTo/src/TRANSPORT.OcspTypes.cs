using System;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;

using System.Xml.XPath;
using System.Web.Hosting;

using System.Security.Cryptography;

using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

using GardeDor;


using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using DevTrends.WCFDataAnnotations;
using static TorsaTo.DTS;

using SwaggerWcf.Attributes;

namespace TorsaTo
{
	public partial class TRANSPORT : ITRANSPORT
	{
		#region Classes TrsprtAdmConfCommSecureX509OptionsCrlUpdate
		public partial class TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq
		{
			/// <summary>
			/// StringLength only limits the maximum, and a null value passes it, so this member may
			/// be left out; a 256-character string is rejected.
			/// </summary>
			[DataMember]
			[StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTCLI", Required = false, Description = "Client certificate for SSL")]
			public string sslcertcli { get; set; }
		}

		/// <summary>
		/// The reply carries nothing but the error field, so the outcome of the operation is
		/// reported through it alone.
		/// </summary>
		public class TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsCrlUpdate


		#region Classes TrsprtAdmConfCommSecureX509OptionsCrlDelete
		public class TrsprtAdmConfCommSecureX509OptionsCrlDeleteReq
		{
			/// <summary>
			/// Each list entry has the update request's shape, which here is just sslcertcli of up
			/// to 255 characters. Required fails on a null list but not on an empty one.
			/// </summary>
			[Required]
			[DataMember]
			public List<TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq> crllist { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsCrlDelete


		#region Classes TrsprtAdmConfCommSecureX509OptionsOcspServerCreate
		public class TrsprtAdmConfCommSecureX509OptionsOcspServerCreateReq
		{
			/// <summary>
			/// Required rejects a null or empty name, and the 50-character limit is the same as the
			/// OCSP server name limit used by the authority-server request.
			/// </summary>
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "SERVER", Required = true, Description = "Name")]
			public string name { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "https://securedsite.com", Required = false, Description = "Url")]
			public string url { get; set; }

			/// <summary>
			/// The allowed values are given as the exact strings "YES" and "NO", not as a boolean.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "SSL connection : YES or NO")]
			public string sslconnect { get; set; }

			/// <summary>
			/// The value is a string chosen from "0", "1" and "2". By the description, 1 means no
			/// authentication and 2 means simple authentication, so the codes are not in order of
			/// strength.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[3] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "SSL authentication : 0 for authenticating and checking server name, 2 for simple authentication or 1 for no authentication")]
			public string sslauthent { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTSRV", Required = false, Description = "Server certificate")]
			public string sslcertsrv { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTCLI", Required = false, Description = "Client certificate")]
			public string sslcertcli { get; set; }

			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "Sign request : YES or NO")]
			public string signreqflag { get; set; }

			/// <summary>
			/// Nothing here ties signerreq to signreqflag, so a request with signreqflag "YES" and
			/// no signer certificate still meets these attributes.
			/// </summary>
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTIF", Required = false, Description = "Signer certificate")]
			public string signerreq { get; set; }

			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "NO", Required = false, Description = "Freshness proofing : YES or NO")]
			public string freshproof { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsOcspServerCreate


		#region Classes TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate
		/// <summary>
		/// Has the same members and limits as the create request. The two types are separate, so a
		/// limit changed in one stays unchanged in the other.
		/// </summary>
		public class TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateReq
		{
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "SERVER", Required = true, Description = "Name")]
			public string name { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "https://securedsite.com", Required = false, Description = "Url")]
			public string url { get; set; }

			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "SSL connection : YES or NO")]
			public string sslconnect { get; set; }

			[DataMember]
			[EnsureElementInList(new string[3] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "SSL authentication : 0 for authenticating and checking server name, 2 for simple authentication or 1 for no authentication")]
			public string sslauthent { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTSRV", Required = false, Description = "Server certificate")]
			public string sslcertsrv { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTCLI", Required = false, Description = "Client certificate")]
			public string sslcertcli { get; set; }

			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "YES", Required = false, Description = "Sign request : YES or NO")]
			public string signreqflag { get; set; }

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "CERTIF", Required = false, Description = "Signer certificate")]
			public string signerreq { get; set; }

			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "NO", Required = false, Description = "Freshness proofing : YES or NO")]
			public string freshproof { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate


		#region Classes TrsprtAdmConfCommSecureX509OptionsOcspServerDelete
		public class TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteReq
		{
			/// <summary>
			/// Each entry has the full update shape, so entries in a delete batch carry a name,
			/// which is required, besides the optional fields.
			/// </summary>
			[Required]
			[DataMember]
			public List<TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateReq> ocspserverlist { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsOcspServerDelete


		#region Classes TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg
		public class TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgReq
		{
			/// <summary>
			/// None of the members of this request has a Required attribute, even though the
			/// Swagger descriptions mark them required, so only the length limits apply.
			/// </summary>
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
			public string server { get; set; }

			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "Subject", Required = true, Description = "Message subject")]
			public string subject { get; set; }

			[DataMember]
			[StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "Text", Required = true, Description = "Message body")]
			public string body { get; set; }

			/// <summary>
			/// to and cc are single strings of at most 256 characters each, not lists.
			/// </summary>
			[DataMember]
			[StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "dest", Required = true, Description = "To")]
			public string to { get; set; }

			[DataMember]
			[StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "dest", Required = true, Description = "Cc")]
			public string cc { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg


		#region Classes TrsprtAdmConfCommSecureX509OcspAuthorityCreate
		public class TrsprtAdmConfCommSecureX509OcspAuthorityCreateReq
		{
			/// <summary>
			/// container must be one of the two strings "Root" or "CA".
			/// </summary>
			[Required]
			[DataMember]
			[EnsureElementInList(new string[2] { "Root", "CA" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "Root", Required = true, Description = "Container : Root or CA")]
			public string container { get; set; }

			[Required]
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "AUTHORITY CN", Required = true, Description = "Common name")]
			public string cn { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OcspAuthorityCreate


		#region Classes TrsprtAdmConfCommSecureX509OcspAuthorityDelete
		public class TrsprtAdmConfCommSecureX509OcspAuthorityDeleteReq
		{
			/// <summary>
			/// Entries reuse the create request, so each one names an authority by container and cn
			/// with the same checks as creation.
			/// </summary>
			[Required]
			[DataMember]
			public List<TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityCreateReq> authlist { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OcspAuthorityDelete


		#region Classes TrsprtAdmConfCommSecureX509OcspAuthorityServer
		public class TrsprtAdmConfCommSecureX509OcspAuthorityServerReq
		{
			[Required]
			[DataMember]
			[EnsureElementInList(new string[2] { "Root", "CA" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "Root", Required = true, Description = "Container : Root or CA")]
			public string container { get; set; }

			[Required]
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "AUTHORITY CN", Required = true, Description = "Common name")]
			public string cn { get; set; }

			/// <summary>
			/// The 50-character limit is the same as for the name in the OCSP server create and
			/// update requests.
			/// </summary>
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "SERVER", Required = true, Description = "Name of OCSP Server")]
			public string server { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OcspAuthorityServerRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OcspAuthorityServer


		#region Classes TrsprtAdmConfCommSecureX509OcspParamsUpdate
		public class TrsprtAdmConfCommSecureX509OcspParamsUpdateReq
		{
			[Required]
			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "NO", Required = true, Description = "Freshness proofing : YES or NO")]
			public string freshproof { get; set; }

			[Required]
			[DataMember]
			[EnsureElementInList(new string[2] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "NO", Required = true, Description = "Use cache for response : YES or NO")]
			public string cacheflag { get; set; }

			/// <summary>
			/// Range is inclusive, so 0 and 999 pass while -1 and 1000 are rejected. An int is
			/// never null, so Required cannot fail here, and Range is what bounds the value.
			/// </summary>
			[Required]
			[DataMember]
			[System.ComponentModel.DataAnnotations.Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfProperty(Example = "4", Required = true, Description = "Cache timeout : from 0 to 999")]
			public int cachetimeout { get; set; }
		}

		public class TrsprtAdmConfCommSecureX509OcspParamsUpdateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSecureX509OcspParamsUpdate


		#region Classes TrsprtAdmConfCommSwiftBankReinit
		/// <summary>
		/// Only a reply type is declared for the reinit operation, and its single member is the
		/// error field.
		/// </summary>
		public class TrsprtAdmConfCommSwiftBankReinitRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSwiftBankReinit


		#region Classes TrsprtAdmConfCommSwiftBankCreate
		public class TrsprtAdmConfCommSwiftBankCreateReq
		{
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Name")]
			public string name { get; set; }

			/// <summary>
			/// An 11-character code fits here, while a 12-character one belongs in bic12, whose
			/// limit is 12.
			/// </summary>
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXX", Required = false, Description = "BIC")]
			public string bic { get; set; } = "";

			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXXX", Required = false, Description = "BIC12")]
			public string bic12 { get; set; } = "";

			/// <summary>
			/// When the object is created with new, the DN and service members start with the
			/// default strings shown, and the BIC members start empty.
			/// </summary>
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "ou=cashmngt,o=bnpafrpp,o=swift", Required = false, Description = "Distringuished Name")]
			public string dn { get; set; } = "o=xxxxxxxxxx,o=swift";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "swift.corp.fa", Required = false, Description = "Service")]
			public string service { get; set; } = "swift.corp.fa";

			/// <summary>
			/// The members ending in t mirror bic, bic12, dn and service with the same limits, and
			/// their descriptions mark them as the test values.
			/// </summary>
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXX", Required = false, Description = "BIC (Test)")]
			public string bict { get; set; } = "";

			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXXX", Required = false, Description = "BIC12 (Test)")]
			public string bic12t { get; set; } = "";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "ou=cashmngt,o=bnpafrpp,o=swift", Required = false, Description = "Distringuished Name (Test)")]
			public string dnt { get; set; } = "o=xxxxxxxxxx,o=swift";

			/// <summary>
			/// This default is the service default with "!p" appended.
			/// </summary>
			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "swift.corp.fa!p", Required = false, Description = "Service (Test)")]
			public string servicet { get; set; } = "swift.corp.fa!p";
		}

		public class TrsprtAdmConfCommSwiftBankCreateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSwiftBankCreate


		#region Classes TrsprtAdmConfCommSwiftBankUpdate
		/// <summary>
		/// Has the same members, limits and initial values as the create request, declared
		/// separately.
		/// </summary>
		public class TrsprtAdmConfCommSwiftBankUpdateReq
		{
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Name")]
			public string name { get; set; }

			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXX", Required = false, Description = "BIC")]
			public string bic { get; set; } = "";

			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXXX", Required = false, Description = "BIC12")]
			public string bic12 { get; set; } = "";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "ou=cashmngt,o=bnpafrpp,o=swift", Required = false, Description = "Distringuished Name")]
			public string dn { get; set; } = "o=xxxxxxxxxx,o=swift";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "swift.corp.fa", Required = false, Description = "Service")]
			public string service { get; set; } = "swift.corp.fa";

			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXX", Required = false, Description = "BIC (Test)")]
			public string bict { get; set; } = "";

			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "BNPAFRPPXXXX", Required = false, Description = "BIC12 (Test)")]
			public string bic12t { get; set; } = "";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "ou=cashmngt,o=bnpafrpp,o=swift", Required = false, Description = "Distringuished Name (Test)")]
			public string dnt { get; set; } = "o=xxxxxxxxxx,o=swift";

			[DataMember]
			[StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "swift.corp.fa!p", Required = false, Description = "Service (Test)")]
			public string servicet { get; set; } = "swift.corp.fa!p";
		}

		public class TrsprtAdmConfCommSwiftBankUpdateRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSwiftBankUpdate


		#region Classes TrsprtAdmConfCommSwiftBankDelete
		public class TrsprtAdmConfCommSwiftBankDeleteReq
		{
			/// <summary>
			/// The limit is declared per element, with a maximum of 50 characters to match the bank
			/// name limit. Required rejects a null list but accepts an empty one.
			/// </summary>
			[Required]
			[DataMember]
			[EnsureElementMaxSize(50, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = new string[] { "BNP", "BPL" }, Required = true, Description = "Bank list")]
			public List<string> banks { get; set; }
		}

		public class TrsprtAdmConfCommSwiftBankDeleteRep
		{
			public TRANSPORT.Erreur error;
		}
		#endregion Classes TrsprtAdmConfCommSwiftBankDelete

		#region TrsprtCopyrightsGet
		public class TrsprtCopyrightsGetRep
		{
			public TRANSPORT.Erreur error;
			/// <summary>
			/// The flag starts as true on every new reply, so it reads true unless the code that
			/// builds the reply sets it to false.
			/// </summary>
			public bool copyrights = true;
		}

		public class TrsprtCopyrightsGetReq
		{
			[Required]
			[DataMember]
			[EnsureElementInList(new string[19]
			 {
					"TRSPRTMANAGECOM",
					"TRSPRTHST",
					"TRSPRTCNTR",
					"TRSPRTBOARD",
					"TRSPRTADMCNTR",
					"TRSPRTADMPART",
					"TRSPRTADMSRVC",
					"TRSPRTADMCLI",
					"TRSPRTADMSES",
					"TRSPRTADMCONF",
					"TRSPRTADMMSG",
					"TRSPRTADMEXIT",
					"TRSPRTRETRYSES",
					"TRSPRTADMINTF",
					"TRSPRTADMLOG",
					"TRSPRTADMHST",
					"TRSPRTADMMON",
					"TRSPRTADMEXITMON",
					"TRSPRTADMINBOX",
			 }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "TRSPRTBOARD", Required = true, Description = "Transport widget : TRSPRTMANAGECOM, TRSPRTHST, TRSPRTCNTR, TRSPRTBOARD, TRSPRTADMCNTR, TRSPRTADMPART, TRSPRTADMSRVC, TRSPRTADMCLI, TRSPRTADMSES, TRSPRTADMCONF, TRSPRTADMMSG, TRSPRTADMEXIT, TRSPRTRETRYSES, TRSPRTADMINTF, TRSPRTADMLOG, TRSPRTADMHST, TRSPRTADMMON, TRSPRTADMEXITMON, TRSPRTADMINBOX")]
			public string widget { get; set; }


		}
		#endregion TrsprtCopyrightsGet
	}
}
