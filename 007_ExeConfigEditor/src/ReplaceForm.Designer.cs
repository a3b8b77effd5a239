using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExeConfigEditor
{
    partial class ReplaceForm
    {
        private IContainer components;
        private TextBox textBoxReplaceValue;
        private TextBox textBoxSearchValue;
        private Button buttonCancel;
        private Button buttonReplace;
        private Label labelReplace;
        private Label labelSearch;
        private GroupBox groupBoxLookIn;
        private RadioButton radioButtonAllFiles;
        private RadioButton radioButtonCurrentFile;
        private CheckBox checkBoxMatchCase;
        private GroupBox groupBoxFindOption;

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
            this.textBoxReplaceValue = new TextBox();
            this.textBoxSearchValue = new TextBox();
            this.buttonCancel = new Button();
            this.buttonReplace = new Button();
            this.labelReplace = new Label();
            this.labelSearch = new Label();
            this.groupBoxLookIn = new GroupBox();
            this.radioButtonCurrentFile = new RadioButton();
            this.radioButtonAllFiles = new RadioButton();
            this.checkBoxMatchCase = new CheckBox();
            this.groupBoxFindOption = new GroupBox();
            this.groupBoxLookIn.SuspendLayout();
            this.groupBoxFindOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxReplaceValue
            // 
            this.textBoxReplaceValue.Location = new Point(76, 43);
            this.textBoxReplaceValue.Name = "textBoxReplaceValue";
            this.textBoxReplaceValue.Size = new Size(218, 20);
            this.textBoxReplaceValue.TabIndex = 15;
            // 
            // textBoxSearchValue
            // 
            this.textBoxSearchValue.Location = new Point(76, 17);
            this.textBoxSearchValue.Name = "textBoxSearchValue";
            this.textBoxSearchValue.Size = new Size(218, 20);
            this.textBoxSearchValue.TabIndex = 14;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(227, 151);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(67, 22);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonReplace
            // 
            this.buttonReplace.DialogResult = DialogResult.OK;
            this.buttonReplace.Location = new Point(152, 151);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new Size(67, 22);
            this.buttonReplace.TabIndex = 17;
            this.buttonReplace.Text = "Replace";
            this.buttonReplace.UseVisualStyleBackColor = true;
            this.buttonReplace.Click += new EventHandler(this.buttonReplace_Click);
            // 
            // labelReplace
            // 
            this.labelReplace.AutoSize = true;
            this.labelReplace.Location = new Point(8, 46);
            this.labelReplace.Name = "labelReplace";
            this.labelReplace.Size = new Size(67, 13);
            this.labelReplace.TabIndex = 16;
            this.labelReplace.Text = "Replace With";
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new Point(15, 21);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new Size(60, 13);
            this.labelSearch.TabIndex = 19;
            this.labelSearch.Text = "Search For";
            // 
            // groupBoxLookIn
            // 
            this.groupBoxLookIn.Controls.Add(this.radioButtonAllFiles);
            this.groupBoxLookIn.Controls.Add(this.radioButtonCurrentFile);
            this.groupBoxLookIn.Location = new Point(4, 73);
            this.groupBoxLookIn.Name = "groupBoxLookIn";
            this.groupBoxLookIn.Size = new Size(290, 45);
            this.groupBoxLookIn.TabIndex = 20;
            this.groupBoxLookIn.TabStop = false;
            this.groupBoxLookIn.Text = "Look in";
            // 
            // radioButtonCurrentFile
            // 
            this.radioButtonCurrentFile.AutoSize = true;
            this.radioButtonCurrentFile.Location = new Point(7, 20);
            this.radioButtonCurrentFile.Name = "radioButtonCurrentFile";
            this.radioButtonCurrentFile.Size = new Size(87, 17);
            this.radioButtonCurrentFile.TabIndex = 0;
            this.radioButtonCurrentFile.TabStop = true;
            this.radioButtonCurrentFile.Text = "Current File";
            this.radioButtonCurrentFile.UseVisualStyleBackColor = true;
            // 
            // radioButtonAllFiles
            // 
            this.radioButtonAllFiles.AutoSize = true;
            this.radioButtonAllFiles.Checked = true;
            this.radioButtonAllFiles.Location = new Point(170, 20);
            this.radioButtonAllFiles.Name = "radioButtonAllFiles";
            this.radioButtonAllFiles.Size = new Size(70, 17);
            this.radioButtonAllFiles.TabIndex = 1;
            this.radioButtonAllFiles.TabStop = true;
            this.radioButtonAllFiles.Text = "All Files";
            this.radioButtonAllFiles.UseVisualStyleBackColor = true;
            // 
            // checkBoxMatchCase
            // 
            this.checkBoxMatchCase.AutoSize = true;
            this.checkBoxMatchCase.Checked = true;
            this.checkBoxMatchCase.CheckState = CheckState.Checked;
            this.checkBoxMatchCase.Location = new Point(12, 19);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.Size = new Size(82, 17);
            this.checkBoxMatchCase.TabIndex = 0;
            this.checkBoxMatchCase.Text = "Match Case";
            this.checkBoxMatchCase.UseVisualStyleBackColor = true;
            // 
            // groupBoxFindOption
            // 
            this.groupBoxFindOption.Controls.Add(this.checkBoxMatchCase);
            this.groupBoxFindOption.Location = new Point(4, 120);
            this.groupBoxFindOption.Name = "groupBoxFindOption";
            this.groupBoxFindOption.Size = new Size(290, 45);
            this.groupBoxFindOption.TabIndex = 21;
            this.groupBoxFindOption.TabStop = false;
            this.groupBoxFindOption.Text = "Find Options";
            // 
            // ReplaceForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxFindOption);
            this.Controls.Add(this.groupBoxLookIn);
            this.Controls.Add(this.textBoxReplaceValue);
            this.Controls.Add(this.textBoxSearchValue);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.labelReplace);
            this.Controls.Add(this.labelSearch);
            this.Name = "ReplaceForm";
            this.Activated += new EventHandler(this.ReplaceForm_Activated);
            this.groupBoxLookIn.ResumeLayout(false);
            this.groupBoxLookIn.PerformLayout();
            this.groupBoxFindOption.ResumeLayout(false);
            this.groupBoxFindOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
