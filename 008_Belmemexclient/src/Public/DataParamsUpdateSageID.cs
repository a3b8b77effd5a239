using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains the properties of the SageID server
	///</summary>
	public class DataParamsUpdateSageID : IDataParamsUpdateSageID
    {
		///<summary>
		/// Connecto to Sage ID : 0=no 1=yes
		///</summary>
		public bool bSageIDEnabled {get; set;}

		/// <summary>
		/// Certificate file in PFX or P7B format
		/// </summary>
		public string sSageIDCertificate {get; set;}

		/// <summary>
		/// Password to use the certificate above
		/// </summary>
		public string sSageIDCertificatePassword {get; set;}

		/// <summary>
		/// Name (or subject) of the certificate above
		/// </summary>
		public string sSageIDCertificateName {get; set;}

		/// <summary>
		/// Use production environment: 0=no (test), 1=yes (production)
		/// </summary>
		public bool bSageIDUseProductionEnvironment {get; set;}

		/// <summary>
		/// Encryption key provided by Sage ID
		/// </summary>
		public string sSageIDEncryptionKey {get; set;}

		/// <summary>
		/// Id provided by Sage ID
		/// </summary>
		public string sSageIDIV {get; set;}

		/// <summary>
		/// Client ID in charge of the request
		/// </summary>
		public string sSageIDFCSClientID {get; set;}

		/// <summary>
		/// Default request scope
		/// </summary>
		public string sSageIDFCSScope {get; set;}
	}
}
