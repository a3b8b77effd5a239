using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Version of the data model.
	///</summary>
	public class UmDataVersionRep : IUmDataVersionRep
    {
		///<summary>
		/// Version of the data model.
		///</summary>
		public int dataversion {get; set;}
	}
}
