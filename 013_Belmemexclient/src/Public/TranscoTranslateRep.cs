namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns the translation result as string
	/// </summary>
	public class TranscoTranslateRep : ITranscoTranslateRep
	{
		/// <summary>
		/// Translated value returned by the server for the value that was submitted.
		/// </summary>
		public string outvalue { get; set; }
		/// <summary>
		/// This method returns the translation result as string<br />
		/// </summary>
		public TranscoTranslateRep()
		{
		}
	}
}
