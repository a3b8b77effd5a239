using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains SAML protocol properties
	///</summary>
	public class DataParamsUpdateSAML : IDataParamsUpdateSAML
    {
		///<summary>
		/// Use SAML v2.0 : 0=no 1=yes
		///</summary>
		public bool bEnabled {get; set;}

		/// <summary>
		/// Login to the web site Url
		/// </summary>
		public string sIdProvSsoUrl {get; set;}

		/// <summary>
		/// Domain delivering the assertion
		/// </summary>
		public string sIdProvIdent {get; set;}

		/// <summary>
		/// Identifier provided by the domain above
		/// </summary>
		public string sSrvProvIdent {get; set;}

		/// <summary>
		/// Associated metadata file
		/// </summary>
		public string sMetaData {get; set;}

		/// <summary>
		/// Generated cookie
		/// </summary>
		public string sCookie {get; set;}

		/// <summary>
		/// Certificate file in PFX or P7B format
		/// </summary>
		public string sCertificate  {get; set;}

		/// <summary>
		/// Name (or subject) of the certificate above
		/// </summary>
		public string sCertificateName {get; set;}
	}
}
