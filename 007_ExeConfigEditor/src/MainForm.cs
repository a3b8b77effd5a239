using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    /// <summary>
    /// One tab per open .exe.config file, listing its appSettings. The selected tab is the current
    /// file. Every change made through the dialogs is saved at once.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly List<Configuration> configs = new List<Configuration>();

        public MainForm(string[] fileNames)
        {
            InitializeComponent();
            foreach (string fileName in fileNames)
            {
                OpenFile(fileName);
            }
        }

        public void OpenFile(string fileName)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.GetFullPath(fileName);
            configs.Add(ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None));
            TabPage page = new TabPage(Path.GetFileName(fileName));
            ListView listView = new ListView();
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Value", 400);
            page.Controls.Add(listView);
            tabControl.TabPages.Add(page);
            tabControl.SelectedTab = page;
            ShowSettings(configs.Count - 1);
        }

        public void AddProperty(AddPropertyForm dialog)
        {
            int current = tabControl.SelectedIndex;
            KeyValueConfigurationCollection settings = configs[current].AppSettings.Settings;
            if (settings[dialog.PropertyName] == null)
            {
                settings.Add(dialog.PropertyName, dialog.PropertyValue);
            }
            else
            {
                settings[dialog.PropertyName].Value = dialog.PropertyValue;
            }
            Save(current);
        }

        /// <summary>
        /// Replaces the search text in the appSettings values of the current file, or of every
        /// open file when the dialog says All Files.
        /// </summary>
        public void Replace(ReplaceForm dialog)
        {
            if (string.IsNullOrEmpty(dialog.SearchValue))
            {
                return;
            }
            Regex search = new Regex(Regex.Escape(dialog.SearchValue), dialog.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            string replacement = (dialog.ReplaceValue ?? "").Replace("$", "$$");
            for (int i = 0; i < configs.Count; i++)
            {
                if (!dialog.ApplyToAllFiles && i != tabControl.SelectedIndex)
                {
                    continue;
                }
                foreach (KeyValueConfigurationElement setting in configs[i].AppSettings.Settings)
                {
                    setting.Value = search.Replace(setting.Value, replacement);
                }
                Save(i);
            }
        }

        private void Save(int index)
        {
            configs[index].Save(ConfigurationSaveMode.Modified);
            ShowSettings(index);
        }

        private void ShowSettings(int index)
        {
            ListView listView = (ListView)tabControl.TabPages[index].Controls[0];
            listView.Items.Clear();
            foreach (KeyValueConfigurationElement setting in configs[index].AppSettings.Settings)
            {
                listView.Items.Add(new ListViewItem(new string[] { setting.Key, setting.Value }));
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (configs.Count == 0)
            {
                openToolStripMenuItem_Click(sender, e);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Config files (*.exe.config)|*.exe.config|All files (*.*)|*.*";
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string fileName in dialog.FileNames)
                    {
                        OpenFile(fileName);
                    }
                }
            }
        }

        private void addPropertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (configs.Count == 0)
            {
                return;
            }
            using (AddPropertyForm dialog = new AddPropertyForm())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddProperty(dialog);
                }
            }
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (configs.Count == 0)
            {
                return;
            }
            using (ReplaceForm dialog = new ReplaceForm())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Replace(dialog);
                }
            }
        }
    }
}
