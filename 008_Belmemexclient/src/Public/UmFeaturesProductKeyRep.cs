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
	/// List des product keys associées au datamodèle.
	///</summary>
	public class UmFeaturesProductKeyRep : IUmFeaturesProductKeyRep
    {
		///<summary>
		/// List des product keys associées au datamodèle.
		///</summary>
		public string featuresproductkey {get; set;}
	}
}
