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
	/// List of rights for function accessed.
	///</summary>
	public class ProductRightsRep : IProductRightsRep
    {
		///<summary>
		/// List of rights for function accessed.
		///</summary>
		public object functions {get; set;}
	}
}
