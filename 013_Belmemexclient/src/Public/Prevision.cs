namespace Belmemex.client.Public
{
	/// <summary>
	/// This methods provides the data of a flow or budget element.
	/// </summary>
	public class Prevision : IPrevision
	{
		/// <summary>
		/// The code<br/>
		/// </summary>
		public string code { get; set; }
		/// <summary>
		/// The description<br/>
		/// </summary>
		public string description { get; set; }

		/// <summary>
		/// This methods provides the data of a flow or budget element.<br/>
		/// </summary>
		public Prevision()
		{
		}
	}
}
