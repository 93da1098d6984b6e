/*
 * Fixed-size About box showing the program name and the edition passed in with " Edition"
 * appended; OK, Enter or Escape closes it.
 */
using System.Windows.Forms;

namespace Compact
{
    public class About : BaseForm
    {
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblEdition;
        private System.Windows.Forms.Button btnOk;

        public About(string edition)
        {
            InitializeComponent();
            lblEdition.Text = edition + " Edition";
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblEdition = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(12, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(256, 32);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Compact";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEdition.Location = new System.Drawing.Point(12, 52);
            this.lblEdition.Name = "lblEdition";
            this.lblEdition.Size = new System.Drawing.Size(256, 20);
            this.lblEdition.TabIndex = 1;
            this.lblEdition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(102, 84);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 117);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblEdition);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Compact";
            this.ResumeLayout(false);
        }
    }
}
