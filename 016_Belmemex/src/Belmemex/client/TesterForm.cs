/*
 * A Windows form lets a user pick a request from a combo box and run it against an IBelmeMexClient
 * instance, showing the reply as indented JSON in a rich text box. buttonOK_Click reads the chosen
 * item's text and switches to a helper. Each helper builds a request with fixed test values, calls
 * the client, casts the object reply to its concrete type and hands it to displayReturn, which
 * serializes it and runs JsonFormatter.TextFormatter. Exceptions are shown by message through the
 * Exception overload. The client keeps its token between calls, so login helpers clear it first
 * and later requests run with whatever token the last login left.
 */
using System;
using System.ComponentModel;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Belmemex.client
{
    // Simple windows form for testing purpose
    public partial class TesterForm : Form
    {
        // BelmeMexClient interface
        public IBelmeMexClient m_oBelmeMexClient = new BelmeMexClient();

        // Json serializer
        private JavaScriptSerializer m_oJsonSerializer = new JavaScriptSerializer();

        /// <summary>
        /// Turns the product names chosen in the combo boxes into the IDs passed to the client,
        /// through getLoginProductID and getDbProductID.
        /// </summary>
        private Tools m_oTools = new Tools();

        /// <summary>
        /// The switch in buttonOK_Click compares this text with literal strings, which must match
        /// the item text set in InitializeComponent exactly; any other text reaches default and
        /// does nothing.
        /// </summary>
        private string m_strAction = "";

        /// <summary>
        /// Each product field is set from its combo box just before the call that uses it.
        /// </summary>
        private string m_strLoginProduct = "";

        private string m_strLicenseProduct = "";

        private string m_strDbProduct = "";

        public TesterForm()
        {
            InitializeComponent();
        }

        //******************
        // Events
        //******************

        public void buttonOK_Click(object sender, EventArgs e)
        {
            // SelectedItem stays null until an item is picked from the list; the prompt text typed
            // into or shown in the combo is never used.
            if (cbActionList.SelectedItem == null)
            {
                MessageBox.Show("Choose an action");
                return;
            }
            else
            {
                m_strAction = cbActionList.SelectedItem.ToString();
            }

            switch (m_strAction)
            {
                // The separator item appears several times in the list; picking it only repaints
                // the combo box and sends no request.
                case "------------------------":
                    cbActionList.Update();
                    break;

                // Login forms
                case "Login form (get token)":

                    // One need to specifiy product to login on
                    if (cbLoginProductList.SelectedItem != null)
                    {
                        m_strLoginProduct = cbLoginProductList.SelectedItem.ToString();
                        // Passing true makes the helper display the resulting token.
                        doLoginForm(true, m_strLoginProduct);
                    }
                    else
                    {
                        MessageBox.Show("Choose a login product");
                    }
                    break;

                // Login by call
                case "Login (get token)":

                    // One need to specifiy product to login on
                    if (cbLoginProductList.SelectedItem != null)
                    {
                        m_strLoginProduct = cbLoginProductList.SelectedItem.ToString();
                        doLogin(true, m_strLoginProduct);
                    }
                    else
                    {
                        MessageBox.Show("Choose a login product");
                    }
                    break;

                // By form
                case "Password updating by action form":
                    passwordUpdatingByActionForm();
                    break;

                // By action
                case "Password updating by action":
                    passwordUpdatingByAction();
                    break;

                case "Token suppression":
                    SupToken();
                    break;

                case "Workgroup list":
                    getWorkgroups();
                    break;

                case "User list":
                    getUserList();
                    break;

                case "Project list":
                    getProjectList();
                    break;

                case "Work list":
                    getWorkList();
                    break;

                case "TranscoTable list":
                    getTranscoTableList();
                    break;

                case "Profile list":
                    getProfileList();
                    break;

                case "Format list":
                    getFormatList();
                    break;

                case "Family list":
                    getFamilyList();
                    break;

                case "Product list":
                    getProductList();
                    break;

                case "Function rights":
                    getFunctionRights();
                    break;

                case "Password infos":
                    getPwdInfos();
                    break;

                // The license product combo is only enabled for this action by
                // comboActionList_SelectedIndexChanged, but the check here still guards against no
                // selection.
                case "License details":

                    // One need to specifiy product to get license details for
                    if (cbLicenseProductList.SelectedItem != null)
                    {
                        m_strLicenseProduct = cbLicenseProductList.SelectedItem.ToString();
                        getLicenseDetails(m_strLicenseProduct);
                    }
                    else
                    {
                        MessageBox.Show("Choose a license product");
                    }
                    break;

                case "License list":
                    getLicenseList();
                    break;

                case "License create form":
                    getLicenseCreateForm();
                    break;

                // This action also reads cbDatabaseOwner inside getConnectionString, which the
                // combo handler enables alongside cbDbProductList.
                case "Connection string":

                    // One need to specifiy product to get connexion string for
                    if (cbDbProductList.SelectedItem != null)
                    {
                        m_strDbProduct = cbDbProductList.SelectedItem.ToString();
                        getConnectionString(true, m_strDbProduct);
                    }
                    else
                    {
                        MessageBox.Show("Choose a database product");
                    }
                    break;

                case "Conversion":
                    getConversion();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// A serialization failure is written to the console only, so the text box keeps whatever
        /// it showed before.
        /// </summary>
        private void displayReturn(object p_oRet)
        {
            try
            {
                // Display result in a beautified json
                string code = m_oJsonSerializer.Serialize(p_oRet);
                // The serializer produces compact JSON, and TextFormatter adds the line breaks and
                // indentation.
                resultDisplayTxtBox.Text = JsonFormatter.TextFormatter(code);
                resultDisplayTxtBox.Refresh();
            }
            catch (Exception Exc)
            {
                System.Console.Write(Exc.Message);
            }
        }

        // Displying messages
        private void displayReturn(System.Exception p_oRet)
        {
            // Calls pass a caught exception here, and C# overload resolution picks this overload
            // over the object one, so only the message is shown, not serialized fields.
            resultDisplayTxtBox.Text = p_oRet.Message;
            resultDisplayTxtBox.Refresh();
        }

        private void TesterForm_Load(object sender, EventArgs e)
        {
        }

        private void getConversion()
        {
            try
            {
                // The branch only writes a fixed text; no client call is made.
                resultDisplayTxtBox.Text = "under construction";
                resultDisplayTxtBox.Refresh();
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        /// <summary>
        /// Both login helpers call SupToken before their try block, so the box first shows an empty
        /// LoginRep and the client holds no token while the new login runs.
        /// </summary>
        public void doLoginForm(bool p_bDisplay, string p_strProd)
        {
            // Suppress token in case it exists in the client
            SupToken();
            try
            {
                // The product name is turned into an ID through Tools; the remaining literal
                // arguments are passed to the client as they stand.
                m_oBelmeMexClient.DoLoginForm(m_oTools.getLoginProductID(p_strProd), "2019", "DLL Belmemex.client", LanguageID.English);
                if (p_bDisplay) displayReturn(m_oBelmeMexClient.Token);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        /// <summary>
        /// Logs in with fixed credentials instead of an interactive form, then shows the token the
        /// client stored if p_bDisplay is true.
        /// </summary>
        public void doLogin(bool p_bDisplay, string p_strProd)
        {
            // Suppress token in case it exists in the client
            SupToken();
            try
            {

                //Workgroup : UNICODE is temporaly well know, you will have to send the query WorkgroupList (under development) to know the existing Workgroup.
                //User      : XRT is temporaly well know, you will have to send the query UserList to know the existing User.
                LoginReq oLoginReq = new LoginReq()
                {
                    mode = LoginMode.STANDARD_AUTH,
                    workgroup = "UNICODE",
                    user = "XRT",
                    password = "<password>"
                };

                // Small wait just to see the displayed info
                MessageBox.Show(this, "Login with : UNICODE / XRT / <password>", "Login", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The client stores the resulting token on itself, which later requests from this
                // form rely on.
                m_oBelmeMexClient.DoLogin(oLoginReq);
                if (p_bDisplay) displayReturn(m_oBelmeMexClient.Token);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }         
        }

        private void passwordUpdatingByActionForm()
        {
            try
            {
                // On success nothing is displayed, so the box keeps showing the previous result.
                m_oBelmeMexClient.PasswordUpdatingByActionForm();
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        private void passwordUpdatingByAction()
        {
            try
            {
                // The request carries fixed old and new password values.
                PasswordReqByAction oPasswordReqByAction = new PasswordReqByAction();
                oPasswordReqByAction.old_password = "<password>";
                oPasswordReqByAction.new_password = "<new-password>";
                m_oBelmeMexClient.PasswordUpdatingByAction(oPasswordReqByAction);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        /// <summary>
        /// Sets the client's token to null if one is held. It then shows a freshly constructed
        /// LoginRep, so the box visibly changes even when there was no token.
        /// </summary>
        private void SupToken()
        {
            // Suppress token in case it exists in the client
            if (m_oBelmeMexClient.Token != null)
            {
                m_oBelmeMexClient.Token = null;
            }

            Public.LoginRep oLoginRet = new Public.LoginRep();
            displayReturn(oLoginRet);
        }

        public void getWorkgroups()
        {

            try
            {
                // The client returns a general type that is cast here; a reply of another type
                // raises InvalidCastException, which the catch shows like any other error.
                Belmemex.client.Public.WorkgroupListRep oRet = (client.Public.WorkgroupListRep)m_oBelmeMexClient.WorkgroupList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getUserList()
        {
            try
            {

                // Both flags ask the server to include profile and site lists with each user.
                UserListReq oUserListReq = new UserListReq() {
                    bGetProfileList = true, bGetSiteList = true
                };

                Belmemex.client.Public.UserListRep oRet = (client.Public.UserListRep)m_oBelmeMexClient.UserList(oUserListReq);

                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getProjectList()
        {
            try
            {

                // The product is fixed; the product combo boxes are not read here.
                ProjectListReq oProjectListReq = new ProjectListReq()
                {
                    product = "DTS"
                };
                Belmemex.client.Public.ProjectListRep oRet = (client.Public.ProjectListRep)m_oBelmeMexClient.ProjectList(oProjectListReq);

                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getWorkList()
        {
            try
            {

                // Product and project are fixed literals, so this always queries the same project.
                WorkListReq oWorkListReq = new WorkListReq()
                {
                    product = "DTS",
                    project = "SCTDOM"
                };

                Belmemex.client.Public.WorkListRep oRet = (client.Public.WorkListRep)m_oBelmeMexClient.WorkList(oWorkListReq);

                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getTranscoTableList()
        {
            try
            {
                Belmemex.client.Public.TranscoTableListRep oRet = (client.Public.TranscoTableListRep)m_oBelmeMexClient.TranscoTableList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getProfileList()
        {
            try
            {
                Belmemex.client.Public.ProfileListRep oRet = (client.Public.ProfileListRep)m_oBelmeMexClient.ProfileList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getFormatList()
        {
            try
            {
                Belmemex.client.Public.ApifmtFormatListRep oRet = (client.Public.ApifmtFormatListRep)m_oBelmeMexClient.FormatList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getFamilyList()
        {
            try
            {
                Belmemex.client.Public.ApifmtFamilyListRep oRet = (client.Public.ApifmtFamilyListRep)m_oBelmeMexClient.FamilyList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getProductList()
        {
            try
            {
                Belmemex.client.Public.ApifmtProductListRep oRet = (client.Public.ApifmtProductListRep)m_oBelmeMexClient.ProductList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getFunctionRights()
        {
            try
            {
                FunctionRightsReq oFunctionRightsReq = new FunctionRightsReq();
                // A single function code is requested; the reply lists the rights for that code
                // only.
                string[] strFunctions = { "601" };
                oFunctionRightsReq.functions = strFunctions;
                Belmemex.client.Public.FunctionRightsRep oRet = (client.Public.FunctionRightsRep)m_oBelmeMexClient.FunctionRights(oFunctionRightsReq);
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getPwdInfos()
        {
            try
            {
                Belmemex.client.Public.PwdInfosRep oRet = (client.Public.PwdInfosRep)m_oBelmeMexClient.PwdInfos();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getLicenseList()
        {
            try
            {
                Belmemex.client.Public.LicenseListRep oRet = (client.Public.LicenseListRep)m_oBelmeMexClient.LicenseList();
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getLicenseDetails(string p_strProd)
        {
            try
            {
                LicenseDetailsReq oLicenseDetailsReq = new LicenseDetailsReq();
                // The raw combo text is sent as the product, unlike the login and database calls,
                // which convert the name to an ID first.
                oLicenseDetailsReq.product = p_strProd;
                Belmemex.client.Public.LicenseDetailsRep oRet = (client.Public.LicenseDetailsRep)m_oBelmeMexClient.LicenseDetails(oLicenseDetailsReq);
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getLicenseCreateForm()
        {
            try
            {
                // No return possible yet (test purpose only)
                m_oBelmeMexClient.LicenseCreateForm();
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        public void getConnectionString(bool p_bDisplay, string p_strProd)
        {
            try
            {

                // DBO is the default if the selected text matches none of the three checks. Item
                // "USERS" maps to DatabaseOwner.USER. If no owner was picked, SelectedItem is null
                // and calling ToString on it throws, which the catch shows.
                DatabaseOwner eDatabaseOwner = DatabaseOwner.DBO;

                if (cbDatabaseOwner.SelectedItem.ToString() == "DBO")
                {
                    eDatabaseOwner = DatabaseOwner.DBO;
                }

                if (cbDatabaseOwner.SelectedItem.ToString() == "DBA")
                {
                    eDatabaseOwner = DatabaseOwner.DBA;
                }

                if (cbDatabaseOwner.SelectedItem.ToString() == "USERS")
                {
                    eDatabaseOwner = DatabaseOwner.USER;
                }

                ConnectionStringReqPub oConnectionStringReqPub = new ConnectionStringReqPub();
                // The database product name is converted to an ID through Tools before being sent.
                oConnectionStringReqPub.product = m_oTools.getDbProductID(p_strProd);
                oConnectionStringReqPub.type = eDatabaseOwner;

                Belmemex.client.Public.ConnectionStringRep oRet = (client.Public.ConnectionStringRep)m_oBelmeMexClient.ConnectionString(oConnectionStringReqPub);
                displayReturn(oRet);
            }
            catch (Exception Exc)
            {
                displayReturn(Exc);
            }
        }

        //*******************
        // Combo processing
        //*******************

        /// <summary>
        /// Management of the enability of elements according to the choice of the action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboActionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a separator or any other action falls through to the final block, which
            // disables all three extra combo boxes.
            if (cbActionList.SelectedItem.ToString() == "Connection string")
            {
                cbDatabaseOwner.Enabled = true;
                cbDbProductList.Enabled = true;
                cbLicenseProductList.Enabled = false;
                return;
            }

            // StartsWith matches the single "License details" item in the list.
            if (cbActionList.SelectedItem.ToString().StartsWith("License details"))
            {
                cbDatabaseOwner.Enabled = false;
                cbDbProductList.Enabled = false;
                cbLicenseProductList.Enabled = true;
                return;
            }

            // For every other action the owner and product combos are disabled again, matching
            // their initial state in InitializeComponent.
            cbDatabaseOwner.Enabled = false;
            cbDbProductList.Enabled = false;
            cbLicenseProductList.Enabled = false;
        }
    }
}
