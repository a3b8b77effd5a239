namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns url of service
	/// </summary>
	public class GetSrvcUrlRep : IGetSrvcUrlRep
	{
		/// <summary>
		/// URL of service<br />
		/// </summary>
		public string url { get; set; }

		/// <summary>
		/// This method returns url of service<br />
		/// </summary>
		public GetSrvcUrlRep()
		{
		}
	}
}
