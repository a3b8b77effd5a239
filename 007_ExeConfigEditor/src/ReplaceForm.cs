/*
 * Replace dialog: clicking Replace copies the search text, replacement text, match-case and scope
 * choices into public properties, and the button's OK result closes the form so the caller can
 * read them.
 */
using System;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    public partial class ReplaceForm : Form
    {
        public ReplaceForm()
        {
            InitializeComponent();
        }

        public string SearchValue { get; set; }
        public string ReplaceValue { get; set; }
        public bool ApplyToAllFiles { get; set; }
        public bool MatchCase { get; set; }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            this.SearchValue = this.textBoxSearchValue.Text;
            this.ReplaceValue = this.textBoxReplaceValue.Text;
            this.MatchCase = this.checkBoxMatchCase.Checked;
            // False means Current File was chosen; All Files starts checked.
            this.ApplyToAllFiles = this.radioButtonAllFiles.Checked;
        }

        private void ReplaceForm_Activated(object sender, EventArgs e)
        {
            textBoxSearchValue.Focus();
        }
    }
}
