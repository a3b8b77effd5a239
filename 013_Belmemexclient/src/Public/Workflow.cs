namespace Belmemex.client.Public
{
	/// <summary>
	/// <b><i>Workflow</i></b> is the element belonging to a workflow.
	/// </summary>
	public class Workflow :  IWorkflow
	{
		/// <summary>
		/// The elment id<br/>
		/// </summary>
		public string elmntid { get; set; }
		/// <summary>
		/// The elment description<br/>
		/// </summary>
		public string description { get; set; }
		/// <summary>
		/// The format<br/>
		/// </summary>
		public string format { get; set; }
		/// <summary>
		/// The AF control<br/>
		/// </summary>
		public string ctrlaf { get; set; }
		/// <summary>
		/// The suite<br/>
		/// </summary>
		public string suite { get; set; }
		/// <summary>
		/// The suite session<br/>
		/// </summary>
		public string suitesession { get; set; }
		/// <summary>
		/// The suite connexion<br/>
		/// </summary>
		public string suiteconnexion { get; set; }

		/// <summary>
		/// <b><i>Workflow</i></b> is the element belonging to a workflow.<br />
		/// </summary>
		public Workflow()
		{
		}
	}
}
