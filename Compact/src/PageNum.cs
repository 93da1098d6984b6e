/*
 * Asks for a page number from 1 to a given count, with a caption the caller supplies; numPage is
 * public so the caller reads the choice after OK.
 */
using System.Windows.Forms;

namespace Compact
{
    public class PageNum : BaseForm
    {
        private System.Windows.Forms.Label lblCaption;
        public System.Windows.Forms.NumericUpDown numPage;
        private System.Windows.Forms.Label lblOf;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public PageNum(int pageCount, string caption)
        {
            InitializeComponent();
            lblCaption.Text = caption;
            lblOf.Text = "of " + pageCount;
            // Kept at least 1 so Maximum never falls below the spinner's Minimum of 1; a count of
            // 0 shows "of 0" yet still allows page 1.
            numPage.Maximum = pageCount < 1 ? 1 : pageCount;
        }

        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.numPage = new System.Windows.Forms.NumericUpDown();
            this.lblOf = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).BeginInit();
            this.SuspendLayout();
            this.lblCaption.Location = new System.Drawing.Point(12, 15);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(72, 16);
            this.lblCaption.TabIndex = 0;
            this.numPage.Location = new System.Drawing.Point(90, 12);
            this.numPage.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numPage.Name = "numPage";
            this.numPage.Size = new System.Drawing.Size(60, 20);
            this.numPage.TabIndex = 1;
            this.numPage.Value = new decimal(new int[] {1, 0, 0, 0});
            this.lblOf.Location = new System.Drawing.Point(156, 15);
            this.lblOf.Name = "lblOf";
            this.lblOf.Size = new System.Drawing.Size(60, 16);
            this.lblOf.TabIndex = 2;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(60, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(141, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(228, 77);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblOf);
            this.Controls.Add(this.numPage);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PageNum";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page";
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
