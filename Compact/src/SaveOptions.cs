/*
 * Sets the default JPEG quality from 1 to 100 with a slider and a spinner kept in step; the caller
 * passes the value in with setQuality and reads it back with getQuality.
 */
using System.Windows.Forms;

namespace Compact
{
    public class SaveOptions : BaseForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar tbQuality;
        private System.Windows.Forms.NumericUpDown numQuality;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public SaveOptions()
        {
            InitializeComponent();
        }

        public void setQuality(int quality)
        {
            // Out-of-range input is clamped, e.g. 0 becomes 1 and 150 becomes 100, because a value
            // outside the spinner's range would throw.
            numQuality.Value = quality < 1 ? 1 : (quality > 100 ? 100 : quality);
        }

        public int getQuality()
        {
            return (int)numQuality.Value;
        }

        private void tbQuality_Scroll(object sender, System.EventArgs e)
        {
            // Setting the spinner raises its ValueChanged, which writes the same value back to the
            // slider, so the exchange stops there.
            numQuality.Value = tbQuality.Value;
        }

        private void numQuality_ValueChanged(object sender, System.EventArgs e)
        {
            tbQuality.Value = (int)numQuality.Value;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbQuality = new System.Windows.Forms.TrackBar();
            this.numQuality = new System.Windows.Forms.NumericUpDown();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuality)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Default JPEG quality (1 - 100):";
            this.tbQuality.Location = new System.Drawing.Point(12, 32);
            this.tbQuality.Maximum = 100;
            this.tbQuality.Minimum = 1;
            this.tbQuality.Name = "tbQuality";
            this.tbQuality.Size = new System.Drawing.Size(196, 45);
            this.tbQuality.TabIndex = 1;
            this.tbQuality.TickFrequency = 10;
            this.tbQuality.Value = 75;
            this.tbQuality.Scroll += new System.EventHandler(this.tbQuality_Scroll);
            this.numQuality.Location = new System.Drawing.Point(214, 34);
            this.numQuality.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numQuality.Name = "numQuality";
            this.numQuality.Size = new System.Drawing.Size(58, 20);
            this.numQuality.TabIndex = 2;
            this.numQuality.Value = new decimal(new int[] {75, 0, 0, 0});
            this.numQuality.ValueChanged += new System.EventHandler(this.numQuality_ValueChanged);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(116, 84);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 117);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.numQuality);
            this.Controls.Add(this.tbQuality);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Defaults";
            ((System.ComponentModel.ISupportInitialize)(this.tbQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuality)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
