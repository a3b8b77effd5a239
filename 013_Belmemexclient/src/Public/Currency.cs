namespace Belmemex.client.Public
{
	/// <summary>
	/// The <b><i>Currency</i></b> object defines the characteristics of a currency.
	/// </summary>
	public class Currency : ICurrency
	{
		/// <summary>
		/// The currency code<br/>
		/// </summary>
		public string code { get; set; }
		/// <summary>
		/// The currency description<br/>
		/// </summary>
		public string desc { get; set; }
		/// <summary>
		/// The decimal numbers default value<br/>
		/// </summary>
		public short nbdec { get; set; }
		/// <summary>
		/// The <b><i>Currency</i></b> object defines the characteristics of a currency.<br/>
		/// </summary>
		public Currency()
		{
		}
	}
}
