using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Character used as a separator in Odbc feeding files.
	///</summary>
	public class OdbcTextSeparatorRep : IOdbcTextSeparatorRep
    {
		///<summary>
		/// Default value use as a separator in Odbc feeding files.
		///</summary>
		public string separator {get; set;}
	}
}
