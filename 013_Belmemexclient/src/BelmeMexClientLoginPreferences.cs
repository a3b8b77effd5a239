using System;
using System.Collections.Generic;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Belmemex.client
{
    /// <summary>
    /// BelmeMexClientLoginPreferences manages preferences of the login form
    /// </summary>
    public class BelmeMexClientLoginPreferences
    {
        #region Constructors and Methods

        /// <summary>
        /// Constructeur
        /// </summary>
        public BelmeMexClientLoginPreferences()
        {
            ;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Open the access to registry preference
        /// </summary>
        /// <param name="isWritable">Open in write mode</param>
        /// <returns>The opened key</returns>
        private RegistryKey Open(bool isWritable)
        {
            // All preferences are string values under HKCU\Software\RALDEVIO\RALDEVIOLogin. In read
            // mode a missing key gives null, and callers rely on their catch blocks to turn that
            // into an empty result. Only write mode creates the key path.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\RALDEVIO\\RALDEVIOLogin", isWritable);
            if (registryKey == null && isWritable)
            {
                RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
                // Create "RALDEVIO" Key
                try
                {
                    // A failure creating the parent is ignored. Any real problem then surfaces on
                    // the next line, when the key is opened for writing.
                    software.CreateSubKey("RALDEVIO");
                }
                catch 
                {
                }
                // Create "RALDEVIOLogin" Key
                registryKey = software.OpenSubKey("RALDEVIO", true).CreateSubKey("RALDEVIOLogin");
            }
            return registryKey;
        }

        #endregion

        #region Load and Save

        /// <summary>
        /// Load a preference
        /// </summary>
        /// <param name="name">Preference or preference</param>
        /// <returns>Preference value</returns>
        public string Load(string name)
        {
            string res = "";
            RegistryKey registryKey = null;
            try
            {
                registryKey = Open(false);
                // This gives null when the key exists but has no such value, and "" when the key
                // is missing or the read fails. Callers must handle both.
                res = (string)registryKey.GetValue(name);
            }
            catch 
            {
                res = "";
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }
            return res;
        }

        /// <summary>
        /// Save a preference
        /// </summary>
        /// <param name="name">Preference or preference</param>
        /// <param name="value">Preference or preference</param>
        public void Save(string name, string value)
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = Open(true);
                // Write failures are swallowed, so a preference that cannot be stored is simply
                // not kept.
                registryKey.SetValue(name, value);
            }
            catch 
            {
                ;
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }
        }

        /// <summary>
        /// Load xprthost name added
        /// </summary>
        /// <returns>List of xprthost name added</returns>
        public string LoadSite()
        {
            string value = "";
            try
            {
                RegistryKey registryKey = Open(false);
                // SiteList holds every known site name in one string separated by semicolons, for
                // example "srv1;srv2".
                value = (string)registryKey.GetValue("SiteList");
                registryKey.Close();
            }
            catch 
            {
                value = "";
            }
            return value;
        }

        /// <summary>
        /// Save list of xprthost name added
        /// </summary>
        /// <param name="siteName">xprthost name </param>
        public void SaveSite(string siteName)
        {
            string value = LoadSite();
            bool found = false;
            // The value is null when no list has been stored yet. Matching is exact and
            // case-sensitive, so "Srv1" and "srv1" are kept as two entries.
            if (value != null)
            {
                string[] siteValue = value.Split(';');
                foreach (string v in siteValue)
                {
                    if (v == siteName)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                try
                {
                    // The separator is added only to a non-empty list: "srv1;srv2" plus "srv3"
                    // gives "srv1;srv2;srv3".
                    if (string.IsNullOrEmpty(value))
                        value = siteName;
                    else
                        value += ";" + siteName;
                    RegistryKey registryKey = Open(true);
                    registryKey.SetValue("SiteList", value);
                    registryKey.Close();
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Load combobox preference
        /// </summary>
        /// <param name="control">Control of combobox</param>
        public void Load(System.Windows.Forms.ComboBox control)
        {
            try
            {
                // Without a site, a combobox is stored under its control name alone. Renaming the
                // control leaves the stored value unreachable.
                control.Text = Load(control.Name);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Save combobox preference
        /// </summary>
        /// <param name="control">Control of combobox</param>
        public void Save(System.Windows.Forms.ComboBox control)
        {
            try
            {
                Save(control.Name, control.Text);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Load textbox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="textBox">Control of textbox</param>
        public void Load(string siteName, System.Windows.Forms.TextBox textBox)
        {
            try
            {
                // Per-site values are keyed by site and control name: site "srv1" with txtUser
                // gives "srv1.txtUser". Control names are therefore part of the stored key.
                textBox.Text = Load(siteName + "." + textBox.Name);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Save textbox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="textBox">Control of textbox</param>
        public void Save(string siteName, System.Windows.Forms.TextBox textBox)
        {
            try
            {
                Save(siteName + "." + textBox.Name, textBox.Text);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Load radiobox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="radioButton">Control of radiobox</param>
        public void Load(string siteName, System.Windows.Forms.RadioButton radioButton)
        {
            try
            {
                string value = Load(siteName + "." + radioButton.Name);
                // The matching Save stores "True" or "False". A missing value leaves the button
                // unchanged. Any other text, including "", makes Convert.ToBoolean throw, and the
                // exception is ignored.
                if (value != null)
                    radioButton.Checked = Convert.ToBoolean(value);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Save radiobox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="radioButton">Control of radiobox</param>
        public void Save(string siteName, System.Windows.Forms.RadioButton radioButton)
        {
            try
            {
                string value = radioButton.Checked.ToString();
                Save(siteName + "." + radioButton.Name, value);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Load combobox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="control">Control of combobox</param>
        public void Load(string siteName, System.Windows.Forms.ComboBox control)
        {
            try
            {
                control.Text = Load(siteName + "." + control.Name);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Load combobox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="control">Control of combobox</param>
        public string LoadText(string siteName, System.Windows.Forms.ComboBox control)
        {
            // Unlike Load, this returns the stored text without touching the control. The result
            // is null when no value is stored.
            string val = "";

            try
            {
                val = Load(siteName + "." + control.Name);
            }
            catch
            {
            }
            return val;
        }

        /// <summary>
        /// Save combobox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="control">Control of combobox</param>
        public void Save(string siteName, System.Windows.Forms.ComboBox control)
        {
            try
            {
                Save(siteName + "." + control.Name, control.Text);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Load checkbox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="checkBox">Control of checkbox</param>
        public void Load(string siteName, System.Windows.Forms.CheckBox checkBox)
        {
            try
            {
                string value = Load(siteName + "." + checkBox.Name);
                // Same rule as the radio button: only "True" or "False", in any case, change the
                // box.
                if (value != null)
                    checkBox.Checked = Convert.ToBoolean(value);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Save checkbox preference
        /// </summary>
        /// <param name="siteName">xprthost name</param>
        /// <param name="checkBox">Control of checkbox</param>
        public void Save(string siteName, System.Windows.Forms.CheckBox checkBox)
        {
            try
            {
                string value = checkBox.Checked.ToString();
                Save(siteName + "." + checkBox.Name, value);
            }
            catch 
            {
            }
        }

        #endregion
    }
}
