using Belmemex.client.Internal;
using System;
using System.Windows.Forms;

namespace Belmemex.client
{
	internal class BelmeMexClientPasswordForm : Form
    {
        private String m_sNewPwConfirmation;
        private String m_sNewPassword;
        private String m_sOldPassword;
        private String m_sUser;
        private String m_sWg;

		protected TextBox tbFormerPw;
		protected TextBox tbNewPw;
		protected TextBox tbNewPwConfirmation;


		/// <summary>
		/// This holds password rule data. The caller reads it back after the dialog closes with OK.
		/// </summary>
		public PasswordRep PasswordRepByRule { get; set; }
	}
}
