/*
 * Collects the width and height for a new blank image, each limited to 1 to 10000 pixels and
 * starting at 640 by 480. OK copies the spinner values into the public fields before the dialog
 * closes.
 */
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Size of a new blank image. OK creates it, Scan returns Retry so the caller scans instead.
    /// </summary>
    public class NewImageSizeDialog : BaseForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numWidth;
        private System.Windows.Forms.NumericUpDown numHeight;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnCancel;
        public int imgWidth;
        public int imgHeight;

        public NewImageSizeDialog()
        {
            InitializeComponent();
            // Seeding the fields here means a caller that reads them after Scan or Cancel still
            // gets the starting 640 by 480.
            imgWidth = (int)numWidth.Value;
            imgHeight = (int)numHeight.Value;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            imgWidth = (int)numWidth.Value;
            imgHeight = (int)numHeight.Value;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Width (pixels):";
            this.numWidth.Location = new System.Drawing.Point(108, 12);
            this.numWidth.Maximum = new decimal(new int[] {10000, 0, 0, 0});
            this.numWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(80, 20);
            this.numWidth.TabIndex = 1;
            this.numWidth.Value = new decimal(new int[] {640, 0, 0, 0});
            this.label2.Location = new System.Drawing.Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Height (pixels):";
            this.numHeight.Location = new System.Drawing.Point(108, 40);
            this.numHeight.Maximum = new decimal(new int[] {10000, 0, 0, 0});
            this.numHeight.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new System.Drawing.Size(80, 20);
            this.numHeight.TabIndex = 3;
            this.numHeight.Value = new decimal(new int[] {480, 0, 0, 0});
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(12, 76);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnScan.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnScan.Location = new System.Drawing.Point(93, 76);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(75, 23);
            this.btnScan.TabIndex = 5;
            this.btnScan.Text = "&Scan";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(174, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(261, 111);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.numHeight);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numWidth);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewImageSizeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Image";
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
