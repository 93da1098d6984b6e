using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Start-up notice for the Unlicensed and Lite editions.
    /// </summary>
    public class IALite : BaseForm
    {
        private System.Windows.Forms.Label lblNotice;
        public System.Windows.Forms.CheckBox chkDoNotShow;
        private System.Windows.Forms.Button btnOk;

        public IALite(string message)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the label exists; an empty message keeps the
            // default edition notice.
            if (message != "")
                lblNotice.Text = message;
        }

        private void InitializeComponent()
        {
            this.lblNotice = new System.Windows.Forms.Label();
            this.chkDoNotShow = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblNotice.Location = new System.Drawing.Point(12, 12);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(336, 100);
            this.lblNotice.TabIndex = 0;
            this.lblNotice.Text = "You are using the Unlicensed / Lite edition of Compact.\n\n"
                + "Some features are limited in this edition.\n\n"
                + "To unlock the full program, choose Upgrade > Upgrade Compact from the menu and enter your licence name, e-mail and key.";
            this.chkDoNotShow.Location = new System.Drawing.Point(12, 120);
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.Size = new System.Drawing.Size(200, 20);
            this.chkDoNotShow.TabIndex = 1;
            this.chkDoNotShow.Text = "Do not show this again";
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(273, 118);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(360, 152);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkDoNotShow);
            this.Controls.Add(this.lblNotice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IALite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compact Lite";
            this.ResumeLayout(false);
        }
    }
}
