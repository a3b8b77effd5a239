using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Identifier of the job.
	///</summary>
	public class PayPostTrnRep : IPayPostTrnRep
    {
		///<summary>
		/// Identifier of the job.
		///</summary>
		public string idjob {get; set;}
	}
}
