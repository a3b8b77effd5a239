/*
 * Modal dialog for a name and value: Add copies both boxes into the properties, then its OK result
 * closes the form.
 */
using System;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    public partial class AddPropertyForm : Form
    {
        public AddPropertyForm()
        {
            InitializeComponent();
        }

        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Cancel skips this copy, leaving both properties unset.
            PropertyName = textBoxPropertyName.Text;
            PropertyValue = textBoxPropertyValue.Text;
        }

        private void AddPropertyForm_Activated(object sender, EventArgs e)
        {
            textBoxPropertyName.Focus();
        }
    }
}
