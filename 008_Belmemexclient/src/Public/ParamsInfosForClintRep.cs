using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Configuration substitution files configured
	///</summary>
	public class ParamsInfosForClintRep : IParamsInfosForClintRep
    {
		///<summary>
		/// Configuration substitution files
		///</summary>
		public string infos {get; set;}
	}
}
