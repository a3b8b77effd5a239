namespace Belmemex.client.Public
{
	/// <summary>
	/// This method generates and returns a new user token.
	/// </summary>
	public class GenerateTokenRep : IGenerateTokenRep
	{
		/// <summary>
		/// The generated user token<br/>
		/// </summary>
		public Token usertoken { get; set; }
		/// <summary>
		/// This method generates and returns a new user token.<br/>
		/// </summary>
		public GenerateTokenRep()
		{
		}
	}
}
