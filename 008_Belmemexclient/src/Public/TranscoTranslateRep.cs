using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Outvalue of transco\'s translate function.
	///</summary>
	public class TranscoTranslateRep : ITranscoTranslateRep
    {
		///<summary>
		/// Outvalue of transco\'s translate function.
		///</summary>
		public string outvalue {get; set;}
	}
}
