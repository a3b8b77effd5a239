using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Informations and rules of the user.
	///</summary>
	public class UserInfosRep : IUserInfosRep
    {
		///<summary>
		/// Ident of the user.
		///</summary>
		public object user {get; set;}

		/// <summary>
		/// Rules attached to the user, typed as object, so the shape depends on how the response is
		/// deserialized.
		/// </summary>
		public object rules {get; set;}
	}
}
