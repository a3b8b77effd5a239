namespace Belmemex.client.Public
{
	/// <summary>
	/// The method returns the id of the file.
	/// </summary>
	public class PayManageFileAddFileRep : IPayManageFileAddFileRep
	{
		/// <summary>
		/// The id of the file<br/>
		/// </summary>
		public string fileid { get; set; }

		/// <summary>
		/// The method returns the id of the file.<br/>
		/// </summary>
		public PayManageFileAddFileRep()
		{
		}
	}
}
