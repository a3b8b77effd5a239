namespace Belmemex.client.Public
{
	/// <summary>
	/// This method provides the id of the added file.
	/// </summary>
	public class SignAddSendFileRep : ISignAddSendFileRep
	{
		/// <summary>
		/// the file id.<br />
		/// </summary>
		public string id { get; set; }

		/// <summary>
		/// This method provides the id of the added file.<br />
		/// </summary>
		public SignAddSendFileRep()
		{
		}
	}
}
