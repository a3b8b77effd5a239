/*
 * Shows a two-factor dialog that asks for a six-digit code and checks it through the request
 * builder passed in. When the level string is "1", the constructor first asks the builder for a
 * new secret from the server URL that Tools supplies, and InitializeComponent shows that secret as
 * text and decodes its QR image into a picture box. Clicking OK or pressing Enter sends the typed
 * code for checking: a "1" reply sets DialogResult to OK, and any other reply shows an error box
 * and leaves the dialog open. The level and secret fields must be set before InitializeComponent
 * runs, because the layout reads them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;

namespace Belmemex.client
{
    internal class FormTwoFactorAuth : Form
    {
        #region Public Properties

        #endregion


        #region Private Variables

        private Tools m_oTools = new Tools();
        private string m_user;
        private string m_workgroup;
        private string m_websession;
        private string m_twofactorauthlevel;
        private string m_secretcode;
        private string m_secretqrcode;
        private string m_product;
        private string m_component;
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder;
        

        #endregion

        #region Public Events

        #endregion


        public FormTwoFactorAuth(string p_strUser, string p_strWorkgroup,string p_strWebsession, string p_strTwofactorauthlevel, string p_strProduct, string p_strComponent, BelmeMexClientRequestBuilder p_oBelmeMexClientRequestBuilder)
        {
            m_user = p_strUser;
            m_workgroup = p_strWorkgroup;
            m_websession = p_strWebsession;
            m_twofactorauthlevel = p_strTwofactorauthlevel;
            m_product = p_strProduct;
            m_component = p_strComponent;
            m_oBelmeMexClientRequestBuilder = p_oBelmeMexClientRequestBuilder;

            // Only the exact string "1" starts secret setup; null or any other value skips the
            // server call and builds the plain code-entry layout.
            if(string.Compare(m_twofactorauthlevel,"1") == 0)
            {
                //mettre le texte de la clé de sécurité
                Belmemex.client.Internal.SecretCodeRep secretCode = m_oBelmeMexClientRequestBuilder.InitSecretCode(m_oTools.getSCASServer_URL());
                m_secretcode = secretCode.secretcode;
                m_secretqrcode = secretCode.secretqrcode; 

                // A nonzero error number aborts construction with the server's description, so no
                // form is built.
                if (secretCode.error.number != 0)
                {
                    throw new Exception(secretCode.error.description);
                }

            }

            // Called last so the layout can see m_twofactorauthlevel, m_secretcode and
            // m_secretqrcode.
            InitializeComponent();
        }
        #region Events delegates

        /**
 * Click on OK button
 * @param sender
 *            Sender
 * @param e
 *            Event
 */
        private void buttonOK_Click(Object sender, EventArgs e)
        {
            try
            {
                resourceManager = new ResourceManager("Belmemex.client.LoginForm.Resource", this.GetType().Assembly);
                //Verif code
                VerifCodeReq req = new VerifCodeReq();
                req.twoauthcode = txtTwoFactorCode.Text;

                // Success needs the reply's valid field to equal "1" exactly; any other value
                // counts as a wrong code.
                if (string.Compare(m_oBelmeMexClientRequestBuilder.VerifCode(req).valid, "1") == 0)
                {
                    //Verif Ok
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    //Verif KO
                    m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, "The authentication code is not correct!", "Double factor authentication");
                    return;
                }

            }
            catch (Exception ex)
            {
                // Every other failure leaves this handler as a new exception
                // that carries only the message.
                throw new Exception(ex.Message);
            }

        }


        #endregion

        #region Controls Creation and Initialization

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelUI;
        private System.Windows.Forms.Panel panelLogin;
        private System.Windows.Forms.Panel panelTwoFactorCode;
        private System.Windows.Forms.TextBox txtTwoFactorCode;
        private System.Windows.Forms.Label labelTwoFactorCode;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelBottomLine;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelTwoFactorSecretCode;
        private System.Windows.Forms.Label labelTwoFactorTitle;
        private System.Windows.Forms.PictureBox pictureQrCode;
        private ResourceManager resourceManager;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With level "1" it adds the QR picture and secret label and puts panelLogin at y 350
        /// instead of 200 to leave room for them. The QR string is cut after its first comma and
        /// the rest is read as base64, so a prefix such as "data:image/png;base64," is dropped.
        /// With no comma, IndexOf gives -1 and the whole string is decoded.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLoginForm));
            this.panelUI = new System.Windows.Forms.Panel();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.panelTwoFactorCode = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelBottomLine = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.txtTwoFactorCode = new System.Windows.Forms.TextBox();
            this.labelTwoFactorCode = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelTwoFactorSecretCode = new System.Windows.Forms.Label();
            this.labelTwoFactorTitle = new System.Windows.Forms.Label();
            this.pictureQrCode = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();


            #region resourcesForm
            // 
            // panelUI
            // 
            resources.ApplyResources(this.panelUI, "panelUI");
            this.panelUI.BackColor = System.Drawing.Color.Transparent;
            this.panelUI.Controls.Add(this.labelTwoFactorTitle);

            if (string.Compare(m_twofactorauthlevel, "1") == 0)
            {
                //en cas de mise en place d'une clé de sécurité
                this.panelUI.Controls.Add(this.pictureQrCode);
                this.panelUI.Controls.Add(this.labelTwoFactorSecretCode);
            }

            this.panelUI.Controls.Add(this.panelLogin);
            this.panelUI.Controls.Add(this.labelCopyright);
            this.panelUI.Name = "panelUI";

            if (string.Compare(m_twofactorauthlevel, "1") == 0)
            {
                //en cas de mise en place d'une clé de sécurité
                resources.ApplyResources(this.labelTwoFactorSecretCode, "labelTwoFactorSecretCode");
                this.labelTwoFactorSecretCode.BackColor = System.Drawing.Color.Transparent;
                this.labelTwoFactorSecretCode.ForeColor = System.Drawing.Color.FromArgb(116, 116, 118);
                this.labelTwoFactorSecretCode.Name = "labelTwoFactorSecretCode";
                this.labelTwoFactorSecretCode.Text = m_secretcode;
                this.panelLogin.AutoSize = false;
                this.labelTwoFactorSecretCode.Location = new System.Drawing.Point(0, 315);

       


                // 
                // pictureQrCode
                // 
                this.pictureQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

                this.pictureQrCode.Parent = this.panelUI;
                this.pictureQrCode.Location = new System.Drawing.Point(175, 105);


                

                byte[] data = Convert.FromBase64String(m_secretqrcode.Substring(m_secretqrcode.IndexOf(',') + 1));
                using (MemoryStream ms = new MemoryStream(data, 0, data.Length))
                {
                    using (Image img = Image.FromStream(ms, true))
                    {
                        this.pictureQrCode.Image = new Bitmap(img);
                    }
                }
            }


           
            // 
            // labelTwoFactorTitle
            // 
            resources.ApplyResources(this.labelTwoFactorTitle, "labelTwoFactorTitle");
            this.labelTwoFactorTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTwoFactorTitle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.labelTwoFactorTitle.Name = "labelTwoFactorTitle";

            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.ForeColor = System.Drawing.Color.FromArgb(116, 116, 118);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.AutoSize = false;
            this.labelCopyright.Dock = System.Windows.Forms.DockStyle.None;
            this.labelCopyright.Location = new System.Drawing.Point(0, 445);



            // 
            // panelLogin
            // 
            resources.ApplyResources(this.panelLogin, "panelLogin");
            this.panelLogin.Controls.Add(this.panelButtons);
            this.panelLogin.Controls.Add(this.panelBottomLine);
            this.panelLogin.Controls.Add(this.panelTwoFactorCode);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.AutoSize = false;
            //tester s'il y a la clé de sécurité ou pas pour le placement de la zone de texte
            if (string.Compare(m_twofactorauthlevel, "1") == 0)
            {
                this.panelLogin.Location = new System.Drawing.Point(110, 350);
            }
            else
            {
                this.panelLogin.Location = new System.Drawing.Point(110, 200);
            }

            // 
            // panelTwoFactorCode
            // 
            resources.ApplyResources(this.panelTwoFactorCode, "panelTwoFactorCode");
            this.panelTwoFactorCode.Controls.Add(this.txtTwoFactorCode);
            this.panelTwoFactorCode.Controls.Add(this.labelTwoFactorCode);
            this.panelTwoFactorCode.Name = "panelTwoFactorCode";
            // 
            // txtTwoFactorCode
            // 
            this.txtTwoFactorCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtTwoFactorCode, "txtTwoFactorCode");
            this.txtTwoFactorCode.Name = "txtTwoFactorCode";
            this.txtTwoFactorCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTwoFactorCode_KeyPress);
            this.txtTwoFactorCode.MaxLength = 6;

            // 
            // labelTwoFactorCode
            // 
            resources.ApplyResources(this.labelTwoFactorCode, "labelTwoFactorCode");
            this.labelTwoFactorCode.BackColor = System.Drawing.Color.Transparent;
            this.labelTwoFactorCode.ForeColor = System.Drawing.Color.FromArgb(116, 116, 118);
            this.labelTwoFactorCode.Name = "labelTwoFactorCode";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(66, 170, 66);
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.ForeColor = System.Drawing.Color.White;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelBottomLine
            // 
            this.panelBottomLine.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelBottomLine, "panelBottomLine");
            this.panelBottomLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelBottomLine.Name = "panelBottomLine";
            // 
            // FormTwoFactorAuth
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "FormTwoFactorAuth";
            this.Controls.Add(this.panelUI);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;

            #endregion
            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();

            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelTwoFactorCode.ResumeLayout(false);
            this.panelTwoFactorCode.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Enter (char 13) runs the OK handler directly. Other printable keys that are not digits
        /// are swallowed, so with MaxLength 6 the typed code is at most six digits.
        /// </summary>
        private void txtTwoFactorCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                buttonOK_Click(sender, e);
            }
            else if (
                   !Char.IsControl(e.KeyChar)
                   && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
