namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns the issuing agent BIC according to the transaction code
	/// </summary>
	public class SxaCodetrnIssuingagentbicRep : ISxaCodetrnIssuingagentbicRep
	{
		/// <summary>
		/// Transaction code sent with the request and echoed back, so the caller can match the BIC
		/// to the code it asked about.
		/// </summary>
		public string codetrn { get; set; }

		/// <summary>
		/// Issuing agent BIC the server found for that transaction code.
		/// </summary>
		public string issuingagentbic { get; set; }
		/// <summary>
		/// This method returns the issuing agent BIC according to the transaction code<br />
		/// </summary>
		public SxaCodetrnIssuingagentbicRep()
		{
		}
	}
}
