using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Transaction code and BIC of the issuing agent.
	///</summary>
	public class SxaCodetrnIssuingagentbicRep : ISxaCodetrnIssuingagentbicRep
    {
		///<summary>
		/// Transaction code.
		///</summary>
		public string codetrn {get; set;}

		///<summary>
		/// BIC of the issuing agent.
		///</summary>
		public string issuingagentbic {get; set;}
	}
}
