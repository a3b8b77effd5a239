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
		public String SageAuth { get; set; }

		public String SageUsr { get; set; }

		public String SageWkGrp { get; set; }
	}
}
