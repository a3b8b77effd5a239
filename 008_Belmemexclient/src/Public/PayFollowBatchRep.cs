using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;
using System.IO;

namespace Belmemex.client.Public
{
	///<summary>
	/// Follow-up of a batch job.
	///</summary>
	public class PayFollowBatchRep : IPayFollowBatchRep
    {
		///<summary>
		/// Identifier of the job.
		///</summary>
		public string idjob {get; set;}

		/// <summary>
		/// Path to the file.
		/// </summary>
		public string filepath {get; set;}

		/// <summary>
		/// Response description message.
		/// </summary>
		public string message {get; set;}
	}
}
