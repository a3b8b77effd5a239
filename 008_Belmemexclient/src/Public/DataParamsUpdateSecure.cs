using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains securisation properties (for example electronic signatures).
	///</summary>
	public class DataParamsUpdateSecure : IDataParamsUpdateSecure
    {
		///<summary>
		/// CRL mode.
		///</summary>
		public int iSecureAuthenticationCheckCRLMode {get; set;}

		///<summary>
		/// CRL flag.
		///</summary>
		public int iSecureAuthenticationCheckCRLFlag {get; set;}

		///<summary>
		/// Check certificate signature.
		///</summary>
		public int bSecureAuthenticationCheckCertificateSignature {get; set;}

		/// <summary>
		/// Check certificate dates.
		/// </summary>
		public int bSecureAuthenticationCheckCertificateDates {get; set;}

		/// <summary>
		/// Purge preriod.
		///</summary>
		public int iSecureAuthenticationPurgePeriod {get; set;}
	}
}
