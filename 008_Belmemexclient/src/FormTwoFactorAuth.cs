using Belmemex.client.Internal;
using System.Windows.Forms;

namespace Belmemex.client
{
	internal partial class FormTwoFactorAuth : Form
	{
		/// <summary>
		/// This is the standard designer disposal of the form's components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
