using System;


namespace Belmemex.client.Public
{
	/// <summary>
	/// This method provides the workflow list.
	/// </summary>
	public class WorkflowListRep : IWorkflowListRep
	{
		/// <summary>
		/// Workflow list<br/>
		/// Type: Belmemex.client.Public.Workflow[]
		/// </summary>
		public object workflows { get; set; } // COM-Visible type is : Belmemex.client.Public.Workflow[]
		/// <summary>
		/// This method provides the workflow list.<br/>
		/// </summary>
		public WorkflowListRep()
		{
		}
	}
}
