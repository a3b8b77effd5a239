using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Product of the list.
	///</summary>
	public class ProductList : IProductList
    {
		///<summary>
		/// Id of the product.
		///</summary>
		public int id {get; set;}

		///<summary>
		/// Code of the product.
		///</summary>
		public string code {get; set;}

		///<summary>
		/// Name of the product.
		///</summary>
		public string name {get; set;}

		///<summary>
		/// Preview of the number of projects linked to the product.
		///</summary>
		public int nbrproject {get; set;}
	}
}
