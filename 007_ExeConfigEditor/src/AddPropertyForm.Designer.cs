using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    partial class AddPropertyForm
    {
        private IContainer components;
        private Label labelPropertyName;
        private Label labelPropertyValue;
        private Button buttonAdd;
        private Button buttonCancel;
        private TextBox textBoxPropertyName;
        private TextBox textBoxPropertyValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelPropertyName = new Label();
            this.labelPropertyValue = new Label();
            this.buttonAdd = new Button();
            this.buttonCancel = new Button();
            this.textBoxPropertyName = new TextBox();
            this.textBoxPropertyValue = new TextBox();
            this.SuspendLayout();
            // 
            // labelPropertyName
            // 
            this.labelPropertyName.AutoSize = true;
            this.labelPropertyName.Location = new Point(3, 9);
            this.labelPropertyName.Name = "labelPropertyName";
            this.labelPropertyName.Size = new Size(81, 13);
            this.labelPropertyName.TabIndex = 1;
            this.labelPropertyName.Text = "Name Property";
            // 
            // labelPropertyValue
            // 
            this.labelPropertyValue.AutoSize = true;
            this.labelPropertyValue.Location = new Point(3, 34);
            this.labelPropertyValue.Name = "labelPropertyValue";
            this.labelPropertyValue.Size = new Size(85, 13);
            this.labelPropertyValue.TabIndex = 2;
            this.labelPropertyValue.Text = "Value Property";
            // 
            // buttonAdd
            // 
            this.buttonAdd.DialogResult = DialogResult.OK;
            this.buttonAdd.Location = new Point(227, 58);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(63, 22);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(172, 58);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(49, 22);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxPropertyName
            // 
            this.textBoxPropertyName.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxPropertyName.Location = new Point(94, 6);
            this.textBoxPropertyName.Name = "textBoxPropertyName";
            this.textBoxPropertyName.Size = new Size(196, 20);
            this.textBoxPropertyName.TabIndex = 6;
            // 
            // textBoxPropertyValue
            // 
            this.textBoxPropertyValue.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxPropertyValue.Location = new Point(94, 31);
            this.textBoxPropertyValue.Name = "textBoxPropertyValue";
            this.textBoxPropertyValue.Size = new Size(196, 20);
            this.textBoxPropertyValue.TabIndex = 7;
            // 
            // AddPropertyForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBoxPropertyValue);
            this.Controls.Add(this.textBoxPropertyName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.labelPropertyValue);
            this.Controls.Add(this.labelPropertyName);
            this.Name = "AddPropertyForm";
            this.Activated += new EventHandler(this.AddPropertyForm_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
