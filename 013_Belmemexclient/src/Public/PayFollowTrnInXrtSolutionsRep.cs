using System;
using System.Linq;


namespace Belmemex.client.Public
{
	/// <summary>
	/// This method initiates the background execution of the "<b><i>transactions sending or receiving from XRT Solutions</i></b>" job allowing to follow its progress.
	/// </summary>
	public class PayFollowTrnInXrtSolutionsRep : IPayFollowTrnInXrtSolutionsRep
	{
		/// <summary>
		/// Identifier of the background execution job<br/>
		/// </summary>
		public string idjob { get; set; }
		/// <summary>
		/// Transactions list<br/>
		/// Type: Belmemex.client.Public.Transaction[]
		/// </summary>
		public object transactions { get; set; } // COM-Visible type is : Belmemex.client.Public.Transaction[]
		/// <summary>
		/// This method initiates the background execution of the "<b><i>transactions sending or receiving from XRT Solutions</i></b>" job allowing to follow its progress.<br/>
		/// </summary>
		public PayFollowTrnInXrtSolutionsRep()
		{
		}
	}
}
