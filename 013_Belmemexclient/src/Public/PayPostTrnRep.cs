namespace Belmemex.client.Public
{
	/// <summary>
	/// This method treats the transactions that were followed and provides the candidates for creation and the candidates for correction
	/// </summary>
	public class PayPostTrnRep : IPayPostTrnRep
	{
		/// <summary>
		/// Identifier of the background execution job
		/// </summary>
		public string idjob { get; set; }
		/// <summary>
		/// This method treats the transactions that were followed and provides the candidates to creation and in correction
		/// </summary>
		public PayPostTrnRep()
		{
		}
	}
}
