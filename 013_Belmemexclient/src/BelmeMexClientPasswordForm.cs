/*
 * A WinForms dialog that lets a user change their password: it collects the old password, a new
 * one and a confirmation, then sends the change through the request builder given to the
 * constructor. The three text boxes unlock in turn as each previous box's text changes, so OK
 * becomes clickable only after the confirmation box is edited. On OK, a mismatch between the two
 * new entries is rejected locally. Otherwise the constructor's boolean picks a rule-based request,
 * judged by the reply's error number, or an action-based request, where an exception marks
 * failure. Setting DialogResult to None after any failure keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

namespace Belmemex.client
{
    internal class BelmeMexClientPasswordForm : Form
    {
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder;

        private string m_strUser;
        /// <summary>
        /// Workgroup sent only with the rule-based request; the action-based request does not carry
        /// it.
        /// </summary>
        private string l_strCurrentWg = "";
        /// <summary>
        /// Set once in the constructor; true routes OK to the action-based request, false to the
        /// rule-based one.
        /// </summary>
        private bool l_bByAction;

        private System.Windows.Forms.Label labFormerPassword;
        private System.Windows.Forms.Label lbNewPw;
        private System.Windows.Forms.Label lbNewPwConfirmation;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbFormerPw;
        protected System.Windows.Forms.TextBox tbFormerPw;
        protected System.Windows.Forms.TextBox tbNewPw;
        protected System.Windows.Forms.TextBox tbNewPwConfirmation;

        /// <summary>
        /// Reply from the last rule-based attempt, replaced on each OK in that mode and left
        /// untouched in action mode.
        /// </summary>
        public Belmemex.client.Internal.PasswordRep PasswordRepByRule { get; set; }

        /// <summary>
        /// Resource manager
        /// </summary>
        private ResourceManager resourceManager;
        private Tools m_oTools = new Tools();

        /// <summary>
        /// Initializes a new instance of the <see cref="BelmeMexClientPasswordForm" /> class.
        /// In order for a given user to change his password
        /// </summary>
        /// <param name="p_strWg">The current workgroup.</param>
        /// <param name="p_strUser">The user.</param>
        /// <param name="p_oBelmeMexClientRequestBuilder">The request builder used to reach the server.</param>
        /// <param name="p_bByAction">Whether the password is updated by action instead of by rule.</param>
        public BelmeMexClientPasswordForm(string p_strWg, string p_strUser, BelmeMexClientRequestBuilder p_oBelmeMexClientRequestBuilder, bool p_bByAction)
        {
            l_strCurrentWg = p_strWg;
            m_strUser = p_strUser;
            m_oBelmeMexClientRequestBuilder = p_oBelmeMexClientRequestBuilder;

            // Must run before InitializeComponent, because the designer code reads label and title
            // texts through this field; while it is still null those calls would throw
            // NullReferenceException.
            resourceManager = new ComponentResourceManager(typeof(BelmeMexClientPasswordForm));

            InitializeComponent();

            // By default, the ok button is not applicable
            btOk.Enabled = false;
            btCancel.Enabled = true;

            // The new-password box stays locked until the former-password box raises TextChanged.
            tbNewPw.Enabled = false;
            tbFormerPw.BringToFront();

            tbNewPwConfirmation.Enabled = false;

            l_bByAction = p_bByAction;

        }

        /// <summary>
        /// btCancel has DialogResult Cancel and is the form's CancelButton, so both a click and
        /// Escape close the dialog with no work here.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            //Do not do anything by default when the cancel button is clicked. Close just the box
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // An ordinal, case-sensitive comparison, so "Abc" and "abc" count as a mismatch.
            if (tbNewPw.Text != tbNewPwConfirmation.Text)
            {
                //Check if the new password are the same
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, this.resourceManager.GetString("msg_wrong_password"),
                        this.resourceManager.GetString("title.Text"));
                // Clearing both boxes fires their TextChanged handlers when they held text, which
                // re-enables the confirmation box and OK; the former password is kept.
                tbNewPw.Text = "";
                tbNewPw.Enabled = true;
                tbNewPwConfirmation.Text = "";
                this.Refresh();
                // btOk's DialogResult is OK, so the form would close after this handler unless the
                // result is reset to None.
                this.DialogResult = DialogResult.None;
                return;
            }
            else
            {
                //1 Send updating password message to the server
                string strAudit = string.Format(this.resourceManager.GetString("Audit.UMAPIUserChangedHisPassword"), m_strUser);


                // The rule-based request sends workgroup and user along with both passwords.
                if (!l_bByAction)
                {
                    //1 Format to JSON the request
                    Belmemex.client.PasswordReq oPasswordReqByRule = new Belmemex.client.PasswordReq();
                    PasswordRepByRule = new Belmemex.client.Internal.PasswordRep();
                    oPasswordReqByRule.old_password = tbFormerPw.Text;
                    // Taken from the confirmation box, which equals tbNewPw at this point because
                    // of the check above.
                    oPasswordReqByRule.new_password = tbNewPwConfirmation.Text;
                    oPasswordReqByRule.workgroup = this.l_strCurrentWg;
                    oPasswordReqByRule.user = m_strUser;

                    //4 send the request to the server
                    PasswordRepByRule = m_oBelmeMexClientRequestBuilder.PasswordUpdatingByRule(m_oTools.getSCASServer_URL(), oPasswordReqByRule);
                    // Error number 0 means success; any other number shows the server's
                    // description and keeps the dialog open for another try.
                    if (PasswordRepByRule.error.number == 0)
                    {
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, strAudit,
                        this.resourceManager.GetString("title.Text"));
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, PasswordRepByRule.error.description,
                        this.resourceManager.GetString("title.Text"));
                        this.DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    //1 Format to JSON the request
                    Belmemex.client.PasswordReqByAction oPasswordReqByAction = new Belmemex.client.PasswordReqByAction();
                    Belmemex.client.Internal.PasswordByActionRep oPasswordRepByAction = new Belmemex.client.Internal.PasswordByActionRep();
                    // Only the two passwords are sent; the server must know the user by other
                    // means.
                    oPasswordReqByAction.old_password = tbFormerPw.Text;
                    oPasswordReqByAction.new_password = tbNewPwConfirmation.Text;

                    //4 send the request to the server
                    try
                    {
                        // Success is assumed whenever this call returns, and any exception is
                        // shown by its message.
                        oPasswordRepByAction = m_oBelmeMexClientRequestBuilder.PasswordUpdatingByAction(oPasswordReqByAction);
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, strAudit,
                        this.resourceManager.GetString("title.Text"));
                        this.DialogResult = DialogResult.OK;
                    }
                    catch (Exception e2) 
                    {                      
                        m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, e2.Message,
                        this.resourceManager.GetString("title.Text"));
                        // Keeps the dialog open after a failed call so the user can retry or
                        // cancel.
                        this.DialogResult = DialogResult.None;
                    }                  
                }                             
            }

        }

        /// <summary>
        /// Handles the TextChanged event of the TbFormerPw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void tbFormerPw_TextChanged(object sender, EventArgs e)
        {
            // Fires on any edit, including clearing the box, so the new-password box stays enabled
            // once unlocked.
            tbNewPw.Enabled = true;
        }

        /// <summary>
        /// Handles the TextChanged event of the tbNewPw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void tbNewPw_TextChanged(object sender, EventArgs e)
        {
            // Same one-way unlock, from the new password to its confirmation.
            tbNewPwConfirmation.Enabled = true;
        }

        /// <summary>
        /// Handles the TextChanged event of the TbNewPwConfirmation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void tbNewPwConfirmation_TextChanged(object sender, EventArgs e)
        {
            // Enabled by any edit of the confirmation, even one that leaves it empty or unequal;
            // the match check runs only on click.
            btOk.Enabled = true;
            
        }


        private void lbNewPwConfirmation_Click(object sender, EventArgs e)
        {

        }

        private void lbFormerPw_Click(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Tab order runs former, new, confirmation, OK, Cancel; labels and title come from
        /// resources, while OK's text is a literal.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbNewPw = new System.Windows.Forms.Label();
            this.lbNewPwConfirmation = new System.Windows.Forms.Label();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tbFormerPw = new System.Windows.Forms.TextBox();
            this.tbNewPw = new System.Windows.Forms.TextBox();
            this.tbNewPwConfirmation = new System.Windows.Forms.TextBox();
            this.lbFormerPw = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbNewPw
            // 
            this.lbNewPw.Location = new System.Drawing.Point(29, 68);
            this.lbNewPw.Name = "lbNewPw";
            this.lbNewPw.Size = new System.Drawing.Size(177, 23);
            this.lbNewPw.TabIndex = 2;
            this.lbNewPw.Text = this.resourceManager.GetString("lbNewPw.Text");
            // 
            // lbNewPwConfirmation
            // 
            this.lbNewPwConfirmation.Location = new System.Drawing.Point(32, 104);
            this.lbNewPwConfirmation.Name = "lbNewPwConfirmation";
            this.lbNewPwConfirmation.Size = new System.Drawing.Size(201, 23);
            this.lbNewPwConfirmation.TabIndex = 4;
            this.lbNewPwConfirmation.Text = this.resourceManager.GetString("lbNewPwConfirmation.Text");
            this.lbNewPwConfirmation.Click += new System.EventHandler(this.lbNewPwConfirmation_Click);
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(161, 157);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(76, 23);
            this.btOk.TabIndex = 6;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(253, 156);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(76, 23);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = this.resourceManager.GetString("linkLabelCancel.LinkText");
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // tbFormerPw
            // 
            this.tbFormerPw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFormerPw.Location = new System.Drawing.Point(218, 31);
            this.tbFormerPw.Name = "tbFormerPw";
            this.tbFormerPw.PasswordChar = '*';
            this.tbFormerPw.Size = new System.Drawing.Size(234, 20);
            this.tbFormerPw.TabIndex = 1;
            this.tbFormerPw.TextChanged += new System.EventHandler(this.tbFormerPw_TextChanged);
            // 
            // tbNewPw
            // 
            this.tbNewPw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNewPw.Location = new System.Drawing.Point(218, 64);
            this.tbNewPw.Name = "tbNewPw";
            this.tbNewPw.PasswordChar = '*';
            this.tbNewPw.Size = new System.Drawing.Size(234, 20);
            this.tbNewPw.TabIndex = 3;
            this.tbNewPw.TextChanged += new System.EventHandler(this.tbNewPw_TextChanged);
            // 
            // tbNewPwConfirmation
            // 
            this.tbNewPwConfirmation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNewPwConfirmation.Location = new System.Drawing.Point(218, 100);
            this.tbNewPwConfirmation.Name = "tbNewPwConfirmation";
            this.tbNewPwConfirmation.PasswordChar = '*';
            this.tbNewPwConfirmation.Size = new System.Drawing.Size(234, 20);
            this.tbNewPwConfirmation.TabIndex = 5;
            this.tbNewPwConfirmation.TextChanged += new System.EventHandler(this.tbNewPwConfirmation_TextChanged);
            // 
            // lbFormerPw
            // 
            this.lbFormerPw.Location = new System.Drawing.Point(29, 34);
            this.lbFormerPw.Name = "lbFormerPw";
            this.lbFormerPw.Size = new System.Drawing.Size(178, 23);
            this.lbFormerPw.TabIndex = 0;
            this.lbFormerPw.Text = this.resourceManager.GetString("lbFormerPw.Text");
            this.lbFormerPw.Click += new System.EventHandler(this.lbFormerPw_Click);
            // 
            // BelmeMexClientPasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(500, 224);
            this.Controls.Add(this.lbFormerPw);
            this.Controls.Add(this.tbNewPwConfirmation);
            this.Controls.Add(this.tbNewPw);
            this.Controls.Add(this.tbFormerPw);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.lbNewPwConfirmation);
            this.Controls.Add(this.lbNewPw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "BelmeMexClientPasswordForm";
            this.Text = this.resourceManager.GetString("title.Text");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
