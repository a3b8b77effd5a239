using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Informations de connexion de la session.
	///</summary>
	public class FrpSessionConnInfoRep : IFrpSessionConnInfoRep
    {
		///<summary>
		/// Code de la session.
		///</summary>
		public string sessioncode {get; set;}

		///<summary>
		/// Code du connexion.
		///</summary>
		public string connectioncode {get; set;}

		///<summary>
		/// Rightparaphfileid à saisir lors du EbicsUploadFile.
		///</summary>
		public string paraphfileid {get; set;}
	}
}
