namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns the result of the control with the level of error.
	/// </summary>
	public class PayManageFileCheckAfRep : IPayManageFileCheckAfRep
	{
		/// <summary>
		/// The result for the control<br/>
		/// Possible values:
		///          OK : no error
		///          NOTOK : error
		///          NONE : not exist
		///          ERROR : system error
		/// </summary>
		public string afresult { get; set; }
		/// <summary>
		/// This method returns the result of the control with the level of error.<br/>
		/// </summary>
		public PayManageFileCheckAfRep()
		{
		}
	}
}
