using Belmemex.client.Internal;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Belmemex.client
{
	[ComVisible(false)]
	internal partial class BelmeMexClientLoginForm : Form
	{
		private String m_cRawChallenge64;
		
		/// <summary>
		/// Set the components order in a container
		/// </summary>
		protected void SetControlsOrder(Control[] controls)
		{
			for (int i = 0; i < controls.Length; i++)
			{
				if (controls[i].Parent != null)
				{
					controls[i].Parent.Controls.SetChildIndex(controls[i], i);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Two factor auth's form 
		/// </summary>
		public Boolean ShowTwoFactorAuthBox(String p_strUser, String p_strWorkgroup, String p_strWebsession, String p_strTwofactorauthlevel)
		{
			// The arguments are not used here, and the result is true only when the dialog closes
			// with OK.
			return base.ShowDialog() == DialogResult.OK;
		}

		public Boolean ShowPasswordForm(String p_strWg, String p_strUser, ref PasswordRep p_oPasswordRepByRule)
		{
			var oForm = new BelmeMexClientPasswordForm() { PasswordRepByRule = p_oPasswordRepByRule };

			if (oForm.ShowDialog() != DialogResult.OK)
				return false;

			// The caller's reference is replaced only on OK, and left as it was when the dialog is
			// cancelled.
			p_oPasswordRepByRule = oForm.PasswordRepByRule;
			
			return true;
		}
		
		protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return on button4 triggers its click handler before the normal key handling. The
			// login text box is passed as the sender.
			if (keyData == Keys.Return && base.ActiveControl == this.button4)
			{
				this.button4_Click(this.tbLogin, new EventArgs());
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
