namespace Belmemex.client.Public
{
	/// <summary>
	/// This method provides the processing result.
	/// </summary>
	public class SignAddFollowFileRep : ISignAddFollowFileRep
	{
		/// <summary>
		/// the status request id.<br />
		/// </summary>
		public string rid { get; set; }

		/// <summary>
		/// whether option "rejects" is activated<br />
		/// </summary>
		public bool refusals { get; set; }

		/// <summary>
		/// Set when the "rejects" option is active; kept apart from refusals so both flags reach
		/// the caller.
		/// </summary>
		public bool rejects { get; set; }

		/// <summary>
		/// status<br />
		/// </summary>
		public string state { get; set; }

		/// <summary>
		/// This method provides the processing result.<br />
		/// </summary>
		public SignAddFollowFileRep()
		{
		}
	}
}
