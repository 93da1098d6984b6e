using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Log window for batch runs and for viewing a log file; a run's first line shows it. Batch
    /// runs call it from worker threads, so the handle is made in the constructor and every call
    /// is passed to the thread that built it.
    /// </summary>
    public class progressMonitor : BaseForm
    {
        private System.Windows.Forms.RichTextBox txtLog;
        private System.Windows.Forms.Button btnClose;

        public progressMonitor()
        {
            InitializeComponent();
            // Without a handle, InvokeRequired is false on every thread, so worker calls would
            // reach the controls directly. Making the handle before the form is shown lets the
            // checks below redirect those calls.
            CreateHandle();
        }

        public progressMonitor(string logFile) : this()
        {
            Text = "Log - " + logFile;
            txtLog.Text = File.Exists(logFile) ? File.ReadAllText(logFile) : "The log is empty.";
            // A viewed log is already complete, so Close is enabled at once. In a batch run only
            // finish enables it.
            btnClose.Enabled = true;
        }

        public void addLine(bool important, string line)
        {
            // Lines that arrive after the window is closed are dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Posted, not waited on, so a worker never blocks on the window.
                BeginInvoke(new MethodInvoker(delegate { addLine(important, line); }));
                return;
            }
            if (!Visible)
                Show();
            txtLog.SelectionStart = txtLog.TextLength;
            txtLog.SelectionFont = important ? new Font(txtLog.Font, FontStyle.Bold) : txtLog.Font;
            txtLog.SelectionColor = important ? Color.DarkRed : txtLog.ForeColor;
            txtLog.AppendText(line.EndsWith("\n") ? line : line + "\n");
            txtLog.ScrollToCaret();
        }

        public void finish()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(finish));
            else
                btnClose.Enabled = true;
        }

        public new void Show()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Show));
            else
                base.Show();
        }

        public override void Refresh()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Refresh));
            else
                base.Refresh();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.txtLog = new System.Windows.Forms.RichTextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.BackColor = System.Drawing.SystemColors.Window;
            this.txtLog.Location = new System.Drawing.Point(8, 8);
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.Size = new System.Drawing.Size(476, 300);
            this.txtLog.TabIndex = 0;
            this.txtLog.Text = "";
            this.txtLog.WordWrap = false;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Enabled = false;
            this.btnClose.Location = new System.Drawing.Point(409, 316);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.ClientSize = new System.Drawing.Size(492, 347);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtLog);
            this.Name = "progressMonitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress Monitor";
            this.ResumeLayout(false);
        }
    }
}
