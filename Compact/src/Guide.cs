/*
 * Read-only viewer for Guide.txt in the folder passed in, or for a not-found notice when that file
 * is missing.
 */
using System.IO;
using System.Windows.Forms;

namespace Compact
{
    public class Guide : BaseForm
    {
        private System.Windows.Forms.TextBox txtGuide;
        private System.Windows.Forms.Button btnClose;

        public Guide(string startDir)
        {
            InitializeComponent();
            string file = startDir + "\\Guide.txt";
            // Replacing CRLF with LF and then every LF with CRLF turns mixed or bare-LF endings
            // into CRLF without doubling existing ones.
            txtGuide.Text = File.Exists(file) ? File.ReadAllText(file).Replace("\r\n", "\n").Replace("\n", "\r\n") : "The guide file " + file + " was not found.";
            txtGuide.SelectionStart = 0;
        }

        private void InitializeComponent()
        {
            this.txtGuide = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.txtGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGuide.BackColor = System.Drawing.SystemColors.Window;
            this.txtGuide.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.txtGuide.Location = new System.Drawing.Point(8, 8);
            this.txtGuide.Multiline = true;
            this.txtGuide.Name = "txtGuide";
            this.txtGuide.ReadOnly = true;
            this.txtGuide.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtGuide.Size = new System.Drawing.Size(576, 420);
            this.txtGuide.TabIndex = 0;
            this.txtGuide.WordWrap = false;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(509, 436);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(592, 467);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtGuide);
            this.Name = "Guide";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quick Guide";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
