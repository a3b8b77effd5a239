/*
 * Shows a login dialog that fills a workgroup list from the BelmeMexClient, restores saved choices
 * per product or per site, and signs the user in either with a password or with the current
 * Windows identity (trusted mode). buttonOK_Click checks the input and saves the preferences. It
 * then sends a login request through the shared request builder and, when the reply asks for it,
 * opens a password-change dialog or a two-factor dialog. After that it checks the product license,
 * opening a license-creation form if needed, and only at the end gives the built Token to the
 * BelmeMexClient passed to the constructor. The constructor fills the workgroup list before it
 * applies preferences, because restoring a saved workgroup can only select an entry already in the
 * list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Net;

using Belmemex.client.Internal;
using Belmemex.client.Public;

namespace Belmemex.client
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class BelmeMexClientLoginForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads title and label strings from the embedded resource set; it is created in the
        /// constructor just before the product switch that uses it.
        /// </summary>
        private ResourceManager resourceManager;
        /// <summary>
        /// Helper used for message boxes, the server URL and the switch that chooses which
        /// workgroup list to request.
        /// </summary>
        private Tools m_oTools = new Tools();

        /// <summary>
        /// Sends the login requests. Its Token property is set in stages during buttonOK_Click, and
        /// the same builder is given to the password, two-factor and license dialogs, so they act
        /// with the session being built.
        /// </summary>
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder = new BelmeMexClientRequestBuilder();
        private Token l_oToken = new Token();
        /// <summary>
        /// Supplies the workgroup lists and receives the final token. It must be set before
        /// cbWorkgroupPopulate runs in the constructor.
        /// </summary>
        private BelmeMexClient m_oBelmeMexClient;

        /// <summary>
        /// Designer container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The product identifier (XCS, MAAS, XBE,...). It allows to recognize the client
        /// of the caller.
        /// </summary>
        private LoginProductID m_product;

        /// <summary>
        /// When not null, it replaces the resource title for every product; it is also passed to
        /// the two-factor dialog.
        /// </summary>
        private string m_productName;
        private string m_componentName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_oProduct">The product identifier (XCS, MAAS, XBE,...)</param>
        /// <param name="p_strProductName">The product name.</param>
        /// <param name="p_strVersion">The version.</param>
        /// <param name="p_strComponentName">The component name.</param>
        /// <param name="p_BelmeMexClient">The client instance receiving the session token.</param>
        public BelmeMexClientLoginForm(LoginProductID p_oProduct, string p_strProductName, string p_strVersion, string p_strComponentName, BelmeMexClient p_BelmeMexClient)
        {
            // The fields are assigned before InitializeComponent and cbWorkgroupPopulate, because
            // the population step calls m_oBelmeMexClient.
            m_product = p_oProduct;
            m_productName = p_strProductName;
            m_componentName = p_strComponentName;
            m_oBelmeMexClient = p_BelmeMexClient;

            // Design initialization
            InitializeComponent();

            // Display text, replace if needed by specific text in the switch
            checkBoxAuthenticationType.Enabled = true;
            // If fetching the workgroups fails, a new Exception with the same message is thrown,
            // so the form is never constructed.
            try
            {
                cbWorkgroupPopulate();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // Respect preferences for XCS / U2 only
            BelmeMexClientLoginPreferences oPreferences = new BelmeMexClientLoginPreferences();
            resourceManager = new ResourceManager("Belmemex.client.LoginForm.Resource", this.GetType().Assembly);
            // Stays empty for XBE, XBESign and unlisted products, so SetWorkGroup then keeps
            // whatever cbWorkgroupPopulate selected.
            string l_strWkGrpPref = "";

            // Set Form title depending on the product name
            switch (m_product)
            {
                case LoginProductID.XCS:
                    // The workgroup key is the product name, a dot and the combo box's Name, so
                    // each product keeps its own saved workgroup, user and authentication choice.
                    l_strWkGrpPref = oPreferences.Load("XCS." + this.cbWorgroup.Name);
                    oPreferences.Load("XCS", this.txtUser);
                    oPreferences.Load("XCS", this.checkBoxAuthenticationType);

                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleXCS");
                    break;

                // XBE and XBESign restore nothing here; their site-based preferences are loaded in
                // BelmeMexClientLoginForm_Load instead.
                case LoginProductID.XBE:
                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleXBE");
                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break;

                case LoginProductID.XBESign:
                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleXBESign");
                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break;

                case LoginProductID.U2:
                    l_strWkGrpPref = oPreferences.Load("U2." + this.cbWorgroup.Name);
                    oPreferences.Load("U2", this.txtUser);
                    oPreferences.Load("U2", this.checkBoxAuthenticationType);

                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleU2");
                    break;

                case LoginProductID.U2Com:
                    l_strWkGrpPref = oPreferences.Load("U2Com." + this.cbWorgroup.Name);
                    oPreferences.Load("U2Com", this.txtUser);
                    oPreferences.Load("U2Com", this.checkBoxAuthenticationType);

                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleU2Com");
                    break;

                case LoginProductID.U2Sign:
                    l_strWkGrpPref = oPreferences.Load("U2Sign." + this.cbWorgroup.Name);
                    oPreferences.Load("U2Sign", this.txtUser);
                    oPreferences.Load("U2Sign", this.checkBoxAuthenticationType);

                    labelProductName.Text = (m_productName != null) ? m_productName : resourceManager.GetString("titleU2Sign");
                    break;

                // For unlisted products the enum member's name becomes the title.
                default:
                    labelProductName.Text = (m_productName != null) ? m_productName : m_product.ToString();
                    break;
            }

            oPreferences = null;
            // Runs after the switch, so a saved workgroup that is still in the server list
            // replaces the selection made while populating.
            SetWorkGroup(l_strWkGrpPref);

            // Set form title to the product name
            this.Text = labelProductName.Text;

            // Set form UI
            labelVersion.Text += " " + p_strVersion;
            labelComponentName.Text = m_componentName;
            
            // The OK button takes its caption from the sign-in label.
            buttonOK.Text = labelSignIn.Text;
            // Control is NOT USED YET for XCSLite, XBE and XBESign.
            switch (m_product)
            {
                // The U2 family hides the site selector and its labels. label3 is also toggled by
                // checkBoxAuthenticationType_CheckedChanged, which can show it again.
                case LoginProductID.U2:
                case LoginProductID.U2Com:
                case LoginProductID.U2Sign:
                    cbSite.Visible = false;
                    panelComboboxSite.Visible = false;
                    labelWelcome.Visible = false;
                    this.label3.Visible = false;
                    
                    break;
            }
        } // Constructor

        /// <summary>
        /// Turns a semicolon-separated site list into combo entries and skips empty pieces; for
        /// example "SiteA;;SiteB;" gives SiteA and SiteB. A null list leaves the combo empty.
        /// </summary>
        private void fillComboBoxSite(string siteList)
        {
            this.cbSite.Items.Clear();

            if (siteList != null)
            {
                string[] sites = siteList.Split(';');
                foreach (string site in sites)
                {
                    if (site.Length > 0)
                        this.cbSite.Items.Add(site);
                }
            }
        }

        /// <summary>
        /// For XBE and XBESign, restores the site and that site's user and authentication choice.
        /// When cbSite is hidden, a single disabled "Master" site is forced so that the per-site
        /// preference keys still have a name.
        /// </summary>
        private void BelmeMexClientLoginForm_Load(object sender, EventArgs e)
        {
            try
            {
                txtPassword.Enabled = true;

                cbWorgroup.Focus();

                if (this.m_product == LoginProductID.XBE || this.m_product == LoginProductID.XBESign)
                {
                    BelmeMexClientLoginPreferences oPreferences = new BelmeMexClientLoginPreferences();
                    if (cbSite.Visible)
                    {
                        // The order matters: the list is filled, then the saved site is selected,
                        // and only then is cbSite.Text used as the key for the user and
                        // authentication preferences.
                        fillComboBoxSite(oPreferences.LoadSite());
                        oPreferences.Load(this.cbSite);
                        oPreferences.Load(cbSite.Text, this.txtUser);
                        oPreferences.Load(cbSite.Text, this.checkBoxAuthenticationType);
                    }
                    else
                    {                        
                        cbSite.Enabled = false;
                        cbSite.Items.Clear();
                        cbSite.Items.Add("Master");
                        cbSite.Text = "Master";
                        oPreferences.Load(cbSite.Text, this.txtUser);
                        oPreferences.Load(cbSite.Text, this.checkBoxAuthenticationType);
                    }
                    oPreferences = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs the whole sign-in. Every early return leaves the form open and the client's Token
        /// unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLoginForm));

            // SelectedItem is null when nothing is chosen, so the cast gives null and the first
            // check below rejects it.
            var l_strWG = (string)cbWorgroup.SelectedItem;
            var l_strPwd = txtPassword.Text;
            var l_strUsr = txtUser.Text;

            if (string.IsNullOrWhiteSpace(l_strWG))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, resources.GetString("error1"), "Connection");
                return;
            }
            if (string.IsNullOrWhiteSpace(l_strUsr))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, resources.GetString("error2"), "Connection");
                return;
            }
            // A password is required only in standard mode; trusted mode signs in with the Windows
            // identity already placed in txtUser.
            if ((!this.checkBoxAuthenticationType.Checked) && string.IsNullOrWhiteSpace(l_strPwd))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, resources.GetString("error3"), "Connection");
                return;
            }

            // Save Workgroup and other preferences per product
            BelmeMexClientLoginPreferences oPreferences = new BelmeMexClientLoginPreferences();

            // Individual save. Optimized
            switch (m_product)
            {
                case LoginProductID.XCS:
                    oPreferences.Save("XCS", this.cbWorgroup);
                    oPreferences.Save("XCS", this.txtUser);
                    oPreferences.Save("XCS", this.checkBoxAuthenticationType);
                    break;

                case LoginProductID.U2:
                    oPreferences.Save("U2", this.cbWorgroup);
                    oPreferences.Save("U2", this.txtUser);
                    oPreferences.Save("U2", this.checkBoxAuthenticationType);
                    break;

                case LoginProductID.U2Com:
                    oPreferences.Save("U2Com", this.cbWorgroup);
                    oPreferences.Save("U2Com", this.txtUser);
                    oPreferences.Save("U2Com", this.checkBoxAuthenticationType);
                    break;

                case LoginProductID.U2Sign:
                    oPreferences.Save("U2Sign", this.cbWorgroup);
                    oPreferences.Save("U2Sign", this.txtUser);
                    oPreferences.Save("U2Sign", this.checkBoxAuthenticationType);
                    break;

                case LoginProductID.XBE:
                case LoginProductID.XBESign:
                    // For XBE sites the site name is the key for the workgroup, user and
                    // authentication choice; the site list itself is saved only when the selector
                    // is shown.
                    if (cbSite.Visible)
                    {
                        oPreferences.SaveSite(cbSite.Text);
                        oPreferences.Save(cbSite);
                    }

                    oPreferences.Save(cbSite.Text, this.cbWorgroup);
                    oPreferences.Save(cbSite.Text, this.txtUser);
                    oPreferences.Save(cbSite.Text, this.checkBoxAuthenticationType);
                    break;
            }
            oPreferences = null;

            Internal.LoginRep oLoginRep = null;

            // Ask SCAS to allows user to log in (with or without password) for the given workgroup
            if (this.checkBoxAuthenticationType.Checked)
            {
                // Trusted mode sends only the workgroup and the user, with no password.
                LoginTrustedReqInt oLoginTrustedReqInt = new LoginTrustedReqInt();
                oLoginTrustedReqInt.workgroup = l_strWG;
                oLoginTrustedReqInt.user = l_strUsr;
                oLoginRep = m_oBelmeMexClientRequestBuilder.DoLoginTrustedForInternalUse(m_oTools.getSCASServer_URL(), oLoginTrustedReqInt, true);
            }
            else
            {
                // Standard mode sends the user, password and workgroup with the STANDARD_AUTH mode
                // name.
                LoginReqInt oLoginReqInt = new LoginReqInt();
                oLoginReqInt.mode = LoginMode.STANDARD_AUTH.ToString();
                oLoginReqInt.workgroup = l_strWG;
                oLoginReqInt.password = l_strPwd;
                oLoginReqInt.user = l_strUsr;
                oLoginRep = m_oBelmeMexClientRequestBuilder.DoLoginForInternalUse(m_oTools.getSCASServer_URL(), oLoginReqInt);
            }

            // New session token built - Define SCAS authorization token for this session
            Token oNewToken = new Token();

            // Check weither the connection succeeded or not
            if (oLoginRep.error.number == 0)
            {
                oNewToken.SageUsr = WebUtility.UrlDecode(oLoginRep.fcsuser).Replace("%20", "+");
                oNewToken.SageWkGrp = l_strWG;
            }
            else if (oLoginRep.error.hresult == -1073479638 || oLoginRep.error.hresult == -1073479637)
            {
                // Expired or missing password. The user has to change his password.
                if (m_oTools.ShowMessagebox(this, Tools.MsgBoxType.WARNING, resources.GetString("changepwdText1"), resources.GetString("changepwdTitle")) == DialogResult.Cancel)
                {
                    return;
                }


                Internal.PasswordRep oPasswordRepByRule = null;

                // The interim authorization from the login reply is put on the builder's token
                // before the password dialog opens, because that dialog works through the same
                // builder.
                oNewToken.SageAuth = oLoginRep.authorization;

                m_oBelmeMexClientRequestBuilder.Token = oNewToken;
                // On success ShowPasswordForm fills oPasswordRepByRule; on cancel the method
                // returns with the form still open.
                if (!ShowPasswordForm(l_strWG, txtUser.Text, ref oPasswordRepByRule))
                {
                    return;
                }

                // On this path the user comes from the typed text rather than from the server's
                // fcsuser.
                oNewToken.SageUsr = WebUtility.UrlDecode(l_strUsr).Replace("%20", "+");
                oNewToken.SageWkGrp = l_strWG;

                // fake the oLoginRep
                oLoginRep.authorization = oPasswordRepByRule.authorization;
                // Copying the new authorization and two-factor level into oLoginRep lets the
                // shared code below treat this path like a normal success.
                oLoginRep.twofactorauth = oPasswordRepByRule.twofactorauth;
            }
            else
            {
                // Any other error shows the server's description and clears the password so the
                // user can retry; the dialog stays open.
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, oLoginRep.error.description, "Connexion");

                // clear password text
                this.txtPassword.Text = "";
                return;
            }

            // Set SCAS authorization token for this session
            // Note: It has to be provided for every further request : as a header for REST requests, as an input parameter for the AXC.
            oNewToken.SageAuth = oLoginRep.authorization;
            // The builder needs the token before the two-factor and license steps, since both send
            // requests through it.
            this.m_oBelmeMexClientRequestBuilder.Token = oNewToken;


            // If twofactorauth == 1 or 2 then two factors authentication is required
            if (String.Compare(oLoginRep.twofactorauth, "1") == 0 || String.Compare(oLoginRep.twofactorauth, "2") == 0)
            {
                // A twofactorauth value of "1" or "2" opens the two-factor dialog, which receives
                // the current authorization and that level. Declining it calls Application.Exit,
                // which ends the whole application, not only this form.
                if (!ShowTwoFactorAuthBox(txtUser.Text, l_strWG, oLoginRep.authorization, oLoginRep.twofactorauth))
                {
                    Application.Exit();
                    return;
                }
                // Puts oNewToken back on the builder before the license check below.
                oNewToken.SageAuth = oLoginRep.authorization;
                this.m_oBelmeMexClientRequestBuilder.Token = oNewToken;
            }

            // Check license and set license
            LicenseProductID l_excg = LicenseProductID.FORMATS;
            // Maps the login product to a license product: U2 to U2, U2Com to BCP, U2Sign to PDS;
            // every other product, XCS included, is checked as FORMATS.
            switch (m_product)
            {
                case LoginProductID.U2:
                    l_excg = LicenseProductID.U2;
                    break;
                case LoginProductID.U2Com:
                    l_excg = LicenseProductID.BCP;
                    break;
                case LoginProductID.U2Sign:
                    l_excg = LicenseProductID.PDS;
                    break;
            }
            bool l_bLicenseChecked = false;
            bool l_bLicenseRetrieved = false;
            // LicenseProductChecking also reports through two ref flags, but only its return value
            // decides anything here. A false result opens the license creation form.
            if (!this.m_oBelmeMexClientRequestBuilder.LicenseProductChecking(l_excg, ref l_bLicenseChecked, ref l_bLicenseRetrieved))
            {

                this.m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "License module : invalid license for the product : " + m_product.ToString(), "License");

                try
                {
                    BelmeMexClientLicenseCreateForm frm = new BelmeMexClientLicenseCreateForm(m_oBelmeMexClientRequestBuilder, l_excg.ToString());
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.TopMost = true;

                    // Cancelling is turned into an exception, so the catch below handles it like
                    // any other license failure: error box, builder token cleared, form closed.
                    if (frm.ShowDialog() == DialogResult.Cancel)
                    {
                        throw new Exception("Invalid license.");
                    }
                    else
                    {
                        // A license error reported after OK also clears the builder token and
                        // closes without setting DialogResult.OK.
                        if (frm.LicenseError)
                        {
                            this.m_oBelmeMexClientRequestBuilder.Token = null;
                            this.Close();
                            return;
                        }
                    }
                }
                catch (Exception exp)
                {
                    this.m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, exp.Message, "License");
                    this.m_oBelmeMexClientRequestBuilder.Token = null;
                    this.Close();
                    return;
                }
            }

            // Set SCAS authorization token for this session
            oNewToken.SageAuth = oLoginRep.authorization;

            // Save connection settings in the BelmeMexClient instance.
            // Note: It allows to restore connection settings if the connection is lost.
            BelmeMexClient l_oBelmeMexClient = this.m_oBelmeMexClient;
            // Only here does the caller's client receive the token; the caller can tell success by
            // DialogResult.OK.
            l_oBelmeMexClient.Token = oNewToken;

            this.Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Gives TabIndex 0, 1, 2 and so on in array order, so the order of the array sets the
        /// keyboard tab sequence.
        /// </summary>
        protected void SetControlsOrder(Control[] controls)
        {
            var l_iIDX = 0;
            foreach (Control control in controls)
            {
                control.TabIndex = l_iIDX++;
            }
        }

        /// <summary>
        /// Disposes the designer-created components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Opens the two-factor dialog modal and topmost, offset 200 pixels right and 30 down from
        /// this form. It returns true only for DialogResult.OK and disposes the dialog either way.
        /// </summary>
        public bool ShowTwoFactorAuthBox(string p_strUser, string p_strWorkgroup, string p_strWebsession, string p_strTwofactorauthlevel)
        {
            FormTwoFactorAuth dlgAuthentification = new FormTwoFactorAuth(p_strUser, p_strWorkgroup, p_strWebsession, p_strTwofactorauthlevel, m_productName, m_componentName, m_oBelmeMexClientRequestBuilder)
            {
                StartPosition = FormStartPosition.Manual,
                Left = this.DesktopLocation.X + 200,
                Top = this.DesktopLocation.Y + 30,
                TopMost = true
            };
            bool retValue;
            if (dlgAuthentification.ShowDialog(this) == DialogResult.OK)
            {
                retValue = true;
            }
            else
            {
                retValue = false;
            }

            dlgAuthentification.Dispose();

            return retValue;
        }

        /// <summary>
        /// Opens the password-change dialog with the shared request builder. On OK it copies
        /// PasswordRepByRule into the ref argument and clears the password box; on any other result
        /// the ref argument is left as it was passed.
        /// </summary>
        public bool ShowPasswordForm(string p_strWg, string p_strUser, ref Internal.PasswordRep p_oPasswordRepByRule)
        {
            BelmeMexClientPasswordForm dlgAuthentification = new BelmeMexClientPasswordForm(p_strWg, p_strUser, m_oBelmeMexClientRequestBuilder, false);
            dlgAuthentification.StartPosition = FormStartPosition.CenterParent;
            dlgAuthentification.TopMost = true;

            bool retValue;

            if (dlgAuthentification.ShowDialog(this) == DialogResult.OK)
            {
                retValue = true;
                p_oPasswordRepByRule = dlgAuthentification.PasswordRepByRule;
                this.txtPassword.Text = "";
            }
            else
            {
                retValue = false;
            }

            dlgAuthentification.Dispose();
            return retValue;
        }

        #region Evenements
        private void TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking it switches to trusted mode: the user box gets the current Windows account
        /// name, typically DOMAIN\name, and is locked, and the password panel is hidden. Unchecking
        /// clears the user box, so a typed or restored name is lost.
        /// </summary>
        private void checkBoxAuthenticationType_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAuthenticationType.Checked)
            {
                this.txtUser.Text = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                this.txtUser.Enabled = false;
                this.panelPassword.Visible = false;
                this.label3.Visible = false;
            }
            else
            {
                this.txtUser.Text = "";
                this.txtUser.Enabled = true;
                this.panelPassword.Visible = true;
                this.label3.Visible = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Return in the password box starts the same sign-in path as the OK button.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonOK_Click(sender, e);
            }
        }

        private void buttonLogin_MouseHover(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonLogin_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// getWorkgrouplistfilter chooses between the general workgroup list and the list for the
        /// current Windows user. Both replies are read as an untyped sequence and turned into
        /// strings; on the second path null entries become empty strings. Empty entries are
        /// skipped, and the entry equal to selectedworkgroup (case-sensitive comparison) becomes
        /// the selection. Errors are rethrown with the message only.
        /// </summary>
        private void cbWorkgroupPopulate()
        {
            // Get "selected workgroup" and workgroup lists from Scas

            this.cbWorgroup.Items.Clear();

            try
            {
                string[] items;
                string l_strCurrentWkGrp = "";

                if (!m_oTools.getWorkgrouplistfilter())
                {
                    Belmemex.client.Public.WorkgroupListRep response = (Belmemex.client.Public.WorkgroupListRep)m_oBelmeMexClient.WorkgroupList();
                    items = ((System.Collections.IEnumerable)response.workgroups).Cast<object>().Select(x => x.ToString()).ToArray();
                    l_strCurrentWkGrp = response.selectedworkgroup;
                }
                else
                {
                    Belmemex.client.WorkgroupListNtReq request = new Belmemex.client.WorkgroupListNtReq();
                    request.user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                    Belmemex.client.Public.WorkgroupListNtRep response = (Belmemex.client.Public.WorkgroupListNtRep)m_oBelmeMexClient.WorkgroupListNt(request);
                    items = ((System.Collections.IEnumerable)response.workgroups).Cast<object>().Select(x => (x != null) ? x.ToString(): "").ToArray();
                    l_strCurrentWkGrp = response.selectedworkgroup;
                }

                for (int i = 0; i < items.Length; i++)
                {
                    var item = items[i];
                    if (!String.IsNullOrEmpty(item))
                    {
                        cbWorgroup.Items.Add(item);
                        if (String.Compare(l_strCurrentWkGrp, item) == 0)
                            this.cbWorgroup.SelectedItem = item;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Catches plain Return on the key-down messages 0x100 and 0x104 (WM_KEYDOWN and
        /// WM_SYSKEYDOWN) anywhere in the form and runs the OK logic with null arguments. Return
        /// combined with a modifier does not match keyData, and the key is still passed to the base
        /// handler afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                if (keyData == (Keys.Return))
                {
                    this.buttonOK_Click(null, null);
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void cbWorgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLoginForm));
            Button button = (Button)sender;
            // OR-ing the style adds the underline even if one is already set.
            button.Font = new System.Drawing.Font(button.Font, button.Font.Style | System.Drawing.FontStyle.Underline);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLoginForm));
            Button button = (Button)sender;
            // XOR removes the underline that MouseEnter added; it relies on the two events coming
            // in pairs.
            button.Font = new System.Drawing.Font(button.Font, button.Font.Style ^ System.Drawing.FontStyle.Underline);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Switching site reloads that site's saved workgroup, user and authentication choice. The
        /// workgroup is selected only on an exact text match in the list; a null or missing
        /// preference keeps the current selection.
        /// </summary>
        private void cbSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            var l_oPreferences = new BelmeMexClientLoginPreferences();
            string l_strWkGrpPref = l_oPreferences.LoadText(cbSite.Text, this.cbWorgroup);
            l_oPreferences.Load(cbSite.Text, this.txtUser);
            l_oPreferences.Load(cbSite.Text, this.checkBoxAuthenticationType);

            if (l_strWkGrpPref != null)
            {
                int l_iWkIdx = this.cbWorgroup.FindStringExact(l_strWkGrpPref);

                if (l_iWkIdx != -1)
                {
                    this.cbWorgroup.SelectedIndex = l_iWkIdx;
                }
            }
        }

        /// <summary>
        /// Selects the first item whose text equals the preference, compared case-sensitively. A
        /// blank preference changes nothing.
        /// </summary>
        private void SetWorkGroup(string p_strWkGrpPref)
        {
            if (!string.IsNullOrWhiteSpace(p_strWkGrpPref))
            {
                // location of prefered workflow does not select it if it is not in the list
                for (int i = 0; i < this.cbWorgroup.Items.Count; i++)
                {
                    if (String.Compare(this.cbWorgroup.Items[i].ToString(), p_strWkGrpPref) == 0)
                    {
                        this.cbWorgroup.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
