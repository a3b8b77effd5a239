using System;


namespace Belmemex.client
{
	/// <summary>
	/// Represents a wrapper class for the Token information.
	/// </summary>
	public class Token : IToken
	{
		/// <summary>
		/// These are plain string holders for the token data.
		/// </summary>
		public String TortaVan { get; set; }

		public String TelvoTo { get; set; }

		public String BeldaRia { get; set; }
	}
}
