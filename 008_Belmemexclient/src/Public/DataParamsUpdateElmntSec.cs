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
	/// Element to secure.
	///</summary>
	public class DataParamsUpdateElmntSec : IDataParamsUpdateElmntSec
    {
		///<summary>
		/// Type of the element to secure.
		///</summary>
		public string keycode {get; set;}

		///<summary>
		/// Id of the element to secure.
		///</summary>
		public string imprep {get; set;}
	}
}
