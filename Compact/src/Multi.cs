/*
 * Collects the new names in a list, then on OK copies the source under each name and reports the
 * number copied to the owner form. After at least one copy it removes the source unless
 * keepOriginal is set, and moves the owner to its next document.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Renames one file to several names: the source is copied to each listed name (keeping its
    /// extension) in the output folder and then deleted unless the original is kept.
    /// </summary>
    public class Multi : BaseForm
    {
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstNames;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private CompactLibrary library = new CompactLibrary();
        private string sourceFile;
        private string outputFolder;
        private bool keepOriginal;
        private IAForm owner;

        /// <summary>
        /// The rename text comes in pre-filled with the caret at its end, so typing extends it.
        /// </summary>
        public Multi(string sourceFilePath, string outputFolder, bool keepOriginal, IAForm owner, string renameText)
        {
            InitializeComponent();
            sourceFile = sourceFilePath;
            this.outputFolder = outputFolder;
            this.keepOriginal = keepOriginal;
            this.owner = owner;
            lblSource.Text = "File: " + sourceFilePath;
            txtName.Text = renameText;
            txtName.SelectionStart = txtName.Text.Length;
        }

        /// <summary>
        /// Adds the trimmed name if library.fncValidateFileName accepts it, clearing the box on
        /// success. An invalid name stays in the box, and an exact duplicate (case-sensitive) is
        /// not added again.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == "")
                return;
            if (!library.fncValidateFileName(name))
            {
                MessageBox.Show("File names cannot contain any of the following characters:\n : \\ / * ? < > | \"", "Invalid File Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!lstNames.Items.Contains(name))
                lstNames.Items.Add(name);
            txtName.Text = "";
            txtName.Focus();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstNames.SelectedIndex >= 0)
                lstNames.Items.RemoveAt(lstNames.SelectedIndex);
        }

        /// <summary>
        /// Adds any pending text first; text that is still there means it was rejected, so OK
        /// stops, as it does with an empty list.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            btnAdd_Click(sender, e);
            if (txtName.Text.Trim() != "" || lstNames.Items.Count == 0)
                return;
            // The file name is whatever follows the last \ or /; it keeps a dot and what
            // library.fncGetExtension returns only when the name contains a dot.
            string fileName = sourceFile.Substring(Math.Max(sourceFile.LastIndexOf('\\'), sourceFile.LastIndexOf('/')) + 1);
            string ext = fileName.Contains(".") ? "." + library.fncGetExtension(fileName) : "";
            int copied = 0;
            try
            {
                foreach (string name in lstNames.Items)
                {
                    string target = outputFolder + "\\" + name + ext;
                    // The overwrite question defaults to No, and a declined name is skipped and
                    // not counted.
                    if (File.Exists(target) && MessageBox.Show("File: " + target + " already exists, do you wish to overwrite?", "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        continue;
                    File.Copy(sourceFile, target, true);
                    copied++;
                }
                // If nothing was copied the source is kept and the owner is not advanced, but the
                // dialog still closes with OK.
                if (copied > 0)
                {
                    owner.setFileCount(owner.getFileCount() + copied);
                    if (!keepOriginal)
                        File.Delete(sourceFile);
                    owner.nextDoc();
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error renaming " + sourceFile + ":\n" + ex.Message, "Multi-Rename", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// AcceptButton is Add, so Enter adds the typed name instead of finishing.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSource = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstNames = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblSource.AutoEllipsis = true;
            this.lblSource.Location = new System.Drawing.Point(12, 12);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(300, 16);
            this.lblSource.TabIndex = 0;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "New name (without extension):";
            this.txtName.Location = new System.Drawing.Point(12, 56);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(219, 20);
            this.txtName.TabIndex = 2;
            this.btnAdd.Location = new System.Drawing.Point(237, 54);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "&Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.lstNames.Location = new System.Drawing.Point(12, 84);
            this.lstNames.Name = "lstNames";
            this.lstNames.Size = new System.Drawing.Size(219, 121);
            this.lstNames.TabIndex = 4;
            this.btnRemove.Location = new System.Drawing.Point(237, 84);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnOk.Location = new System.Drawing.Point(156, 216);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.AcceptButton = this.btnAdd;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 251);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lstNames);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Multi";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Multi-Rename";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
