namespace Belmemex.client.Public
{
	/// <summary>
	/// This method works in a system using XBE<br/>
	/// This method provides information about the connection to the repair session: the session code and the connection code (pole).
	/// </summary>
	public class FrpSessionConnInfoRep : IFrpSessionConnInfoRep
	{
		/// <summary>
		/// The session code<br/>
		/// </summary>
		public string sessioncode { get; set; }
		/// <summary>
		/// The connection code<br/>
		/// </summary>
		public string connectioncode { get; set; }
		/// <summary>
		/// The identifier of the clean paraph file<br/>
		/// the paraph file cannot be related to the session because the application XCS generates it.
		/// The saving of the session is a manual action (the status does not change until the user saves the session). So the paraph file id is sent each time (at the initialization of the session, for submit and for cancel).
		/// </summary>
		public string paraphfileid { get; set; }
		/// <summary>
		/// This method works in a system using XBE<br/>
		/// This method gets the session code and the connection code (pole)
		/// </summary>
		public FrpSessionConnInfoRep()
		{
		}
	}
}
