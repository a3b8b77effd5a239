using System;


namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns the list of flows and the list of budgets
	/// </summary>
	public class PrevisionFlowBudgetRep : IPrevisionFlowBudgetRep
	{
		/// <summary>
		/// A list of Prevision<br/>
		/// Type: Belmemex.client.Public.Prevision[]
		/// </summary>
		public object flows { get; set; } // COM-Visible type is : Belmemex.client.Public.Prevision[]
		/// <summary>
		/// A list of Prevision<br/>
		/// Type: Belmemex.client.Public.Prevision[]
		/// </summary>
		public object budgets { get; set; } // COM-Visible type is : Belmemex.client.Public.Prevision[]
		/// <summary>
		/// This method returns the list of flows and the list of budgets<br />
		/// </summary>
		public PrevisionFlowBudgetRep()
		{
		}
	}
}
