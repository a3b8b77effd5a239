using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Follow-up of the transactions of a job.
	///</summary>
	public class PayFollowTrnInXrtSolutionsRep : IPayFollowTrnInXrtSolutionsRep
    {
		///<summary>
		/// Identifier of the job.
		///</summary>
		public string idjob {get; set;}

		/// <summary>
		/// List of transactions.
		/// </summary>
		public object transactions {get; set;}
	}
}
