using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Usertoken. description de Token.
	///</summary>
	public class GenerateTokenRep : IGenerateTokenRep
    {
		///<summary>
		/// Usertoken.
		///</summary>
		public Token usertoken {get; set;}
	}
}
