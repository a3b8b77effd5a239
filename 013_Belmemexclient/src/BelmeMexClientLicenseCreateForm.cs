/*
 * Collects a product, customer name and license key in a dialog and sends them to the server as a
 * create or update request. The constructor builds the controls, can narrow the product list to
 * one preset name, and then reapplies localized resources to the form and several controls. On OK,
 * the handler checks the fields and asks the request builder whether the product already has a
 * license. From that answer it chooses create, update, or update after the user confirms. Failures
 * are shown in a message box and flagged through LicenseError, which the caller can read after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Belmemex.client
{
    internal partial class BelmeMexClientLicenseCreateForm : Form
    {
        #region Constructor and Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_oBelmeMexClientRequestBuilder"></param>
        public BelmeMexClientLicenseCreateForm(BelmeMexClientRequestBuilder p_oBelmeMexClientRequestBuilder, String p_strProduct = "")
        {
            // The builder is stored before any click can reach OKButton_Click, which uses it for
            // every server call.
            m_oBelmeMexClientRequestBuilder = p_oBelmeMexClientRequestBuilder;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLicenseCreateForm));
            InitializeComponent();
            if (String.IsNullOrEmpty(p_strProduct))
            {
                // With no preset product, all six names stay in the list and the first, "BCP", is
                // selected.
                cbProducts.SelectedIndex = 0;
            }
            else
            {
                // Keeps only the items whose text equals p_strProduct, compared case-sensitively;
                // for example "PDS" leaves a single item, which is then selected below.
                for (Int32 i = 0; i < cbProducts.Items.Count; i++)
                {
                    if(String.Compare(cbProducts.Items[i].ToString(), p_strProduct) != 0)
                    {
                        cbProducts.Items.RemoveAt(i);
                        // RemoveAt shifts the next item into slot i, so i is stepped back to keep
                        // the loop from skipping that item.
                        i--;
                    }
                }
                cbProducts.SelectedIndex = 0;
            }
            // These calls run after InitializeComponent, so any values the resource file holds for
            // the form and these controls override the ones set there.
            resources.ApplyResources(this, "$this");

            resources.ApplyResources(lbCustomerName, "lbCustomerName");
            resources.ApplyResources(lbLicenseKey, "lbLicenseKey");
            resources.ApplyResources(lbProductName, "lbProductName");

            resources.ApplyResources(this.btCancel, "btCancel");
        }

        /// <summary>
        /// Set when the license could not be created or updated
        /// </summary>
        public Boolean LicenseError { get; set; }

        #endregion
        #region Events delegates

        /// <summary>
        /// Called when Button OK is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(Object sender, EventArgs e)
        {
            // SelectedItem is null when no list item is selected, and the check below treats that
            // as a missing field.
            String strsProduct = cbProducts.SelectedItem == null ? null : cbProducts.SelectedItem.ToString();
            String strsCustomerName = txtCustomerName.Text;
            String strsLicense = txtLicenseKey.Text;

            // All three fields are required, but only empty strings are rejected, so a name made
            // of spaces passes.
            if ((strsProduct == null) || (strsCustomerName == "") || (strsLicense == ""))
            {
                m_oTools.ShowMessagebox(this, Tools.MsgBoxType.WARNING, "Required fields (*) are not all filled", "License");
                return;
            }
            try
            {
                // Verify license
                LicenseProductID e_LicenseProductID = LicenseProductID.FORMATS;
                // The selected product name is mapped to its product ID, which immediately
                // replaces the FORMATS starting value.
                e_LicenseProductID = m_oTools.getLicenseProductID(strsProduct);
                Boolean p_hasLicense = false;
                Boolean p_isDefault = false;
                // A true return means a license already exists, so the user is asked before it is
                // replaced. Otherwise p_isDefault, set through the ref argument, chooses between
                // an update without asking and creating a new license.
                if (m_oBelmeMexClientRequestBuilder.LicenseProductChecking(e_LicenseProductID, ref p_hasLicense, ref p_isDefault))
                {
                    // License Exist, update license ?
                    m_oDlgResult = m_oTools.ShowMessagebox(this, Tools.MsgBoxType.WARNING, "The license already exists; do you want to replace it?", "License update");
                    // Any other answer leaves the existing license as it is and shows no further
                    // message.
                    if (m_oDlgResult == DialogResult.OK)
                    {
                        LicenseCreateReq LicenseReq = new LicenseCreateReq();
                        LicenseReq.customer = strsCustomerName;
                        LicenseReq.product = strsProduct;
                        LicenseReq.key = strsLicense;

                        // Update and create both go to the same server URL from Tools; only the
                        // builder method differs between the branches.
                        m_oBelmeMexClientRequestBuilder.DefaultLicenseUpdate(m_oTools.getSCPSServer_URL(), LicenseReq);
                        m_oDlgResult = m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "The license is updated", "License update");
                    }
                }
                else if (p_isDefault)
                {
                    LicenseCreateReq LicenseReq = new LicenseCreateReq();
                    LicenseReq.customer = strsCustomerName;
                    LicenseReq.product = strsProduct;
                    LicenseReq.key = strsLicense;

                    m_oBelmeMexClientRequestBuilder.DefaultLicenseUpdate(m_oTools.getSCPSServer_URL(), LicenseReq);
                    m_oDlgResult = m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "The license is updated", "License update");
                }
                else
                {
                    LicenseCreateReq LicenseReq = new LicenseCreateReq();
                    LicenseReq.customer = strsCustomerName;
                    LicenseReq.product = strsProduct;
                    LicenseReq.key = strsLicense;

                    m_oBelmeMexClientRequestBuilder.DefaultLicenseCreate(m_oTools.getSCPSServer_URL(), LicenseReq);
                    m_oDlgResult = m_oTools.ShowMessagebox(this, Tools.MsgBoxType.INFO, "The license is created", "License creation");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the mapping, the check or the request all end up here. Nothing
                // resets LicenseError, so it stays true for the rest of the form's life.
                m_oDlgResult = m_oTools.ShowMessagebox(this, Tools.MsgBoxType.ERROR, ex.Message, "License error");
                LicenseError = true;
            }
        }

        #endregion

        #region Controls Creation and Initialization

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates Panels and Controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelmeMexClientLicenseCreateForm));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.cbProducts = new System.Windows.Forms.ComboBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbCustomerName = new System.Windows.Forms.Label();
            this.lbProductName = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.lbLicenseKey = new System.Windows.Forms.Label();
            this.txtCustomerName = new System.Windows.Forms.TextBox();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();

            #region resourcesForm
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.ErrorImage = null;
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxLogo.InitialImage = null;
            this.pictureBoxLogo.Location = new System.Drawing.Point(169, 9);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(160, 50);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogo.TabIndex = 30;
            this.pictureBoxLogo.TabStop = false;

            this.cbProducts.FormattingEnabled = true;
            this.cbProducts.Items.AddRange(new object[] {
            "BCP",
            "CONVERTERS",
            "FORMATS",
            "PDS",
            "SXA",
            "U2"});
            this.cbProducts.Location = new System.Drawing.Point(170, 80);
            this.cbProducts.Name = "cbProducts";
            this.cbProducts.Size = new System.Drawing.Size(319, 21);
            this.cbProducts.TabIndex = 38;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btCancel.Location = new System.Drawing.Point(395, 193);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(94, 23);
            this.btCancel.TabIndex = 34;
            this.btCancel.Text = "Cancel";
            // 
            // lbCustomerName
            // 
            this.lbCustomerName.Font = new System.Drawing.Font("Verdana", 9F);
            this.lbCustomerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbCustomerName.Location = new System.Drawing.Point(21, 121);
            this.lbCustomerName.Name = "lbCustomerName";
            this.lbCustomerName.Size = new System.Drawing.Size(134, 16);
            this.lbCustomerName.TabIndex = 36;
            this.lbCustomerName.Text = "Customer name:";
            // 
            // lbProductName
            // 
            this.lbProductName.Font = new System.Drawing.Font("Verdana", 9F);
            this.lbProductName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbProductName.Location = new System.Drawing.Point(21, 85);
            this.lbProductName.Name = "lbProductName";
            this.lbProductName.Size = new System.Drawing.Size(118, 16);
            this.lbProductName.TabIndex = 35;
            this.lbProductName.Text = "Products:";
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btOK.Location = new System.Drawing.Point(169, 193);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(92, 23);
            this.btOK.TabIndex = 33;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // lbLicenseKey
            // 
            this.lbLicenseKey.Font = new System.Drawing.Font("Verdana", 9F);
            this.lbLicenseKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbLicenseKey.Location = new System.Drawing.Point(21, 158);
            this.lbLicenseKey.Name = "lbLicenseKey";
            this.lbLicenseKey.Size = new System.Drawing.Size(122, 16);
            this.lbLicenseKey.TabIndex = 37;
            this.lbLicenseKey.Text = "License key:";
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomerName.Location = new System.Drawing.Point(169, 117);
            this.txtCustomerName.MaxLength = 59;
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(320, 20);
            this.txtCustomerName.TabIndex = 31;
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLicenseKey.Location = new System.Drawing.Point(170, 154);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(319, 20);
            this.txtLicenseKey.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(4, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 16);
            this.label3.TabIndex = 39;
            this.label3.Text = "*";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(4, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 16);
            this.label1.TabIndex = 39;
            this.label1.Text = "*";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(4, 157);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "*";
            // 
            // BelmeMexClientLicenseCreateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 239);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbProducts);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbCustomerName);
            this.Controls.Add(this.lbProductName);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbLicenseKey);
            this.Controls.Add(this.txtCustomerName);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.pictureBoxLogo);
            this.Name = "BelmeMexClientLicenseCreateForm";
            this.Text = "Création d\'une licence";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion
        }
        /// <summary>
        /// Format for combo box list
        /// </summary>
        private class Format
        {
            public string Name;
            public string Key;
            /// <summary>
            /// A ComboBox shows each item through ToString, so a Format displays its Name while its
            /// Key is carried along with the item.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
            public Format(string name, string key)
            {
                this.Name = name;
                this.Key = key;
            }
        }
        private PictureBox pictureBoxLogo;
        private ComboBox cbProducts;
        private Button btCancel;
        private Label lbCustomerName;
        private Label lbProductName;
        private Button btOK;
        private Label lbLicenseKey;
        private TextBox txtCustomerName;
        private TextBox txtLicenseKey;
        private Label label3;
        private Label label1;
        private Label label2;

        #endregion

        private Tools m_oTools = new Tools();
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder;
        /// <summary>
        /// Holds the result of the most recent message box; only the replace confirmation reads it.
        /// </summary>
        private DialogResult m_oDlgResult;
    }
}
