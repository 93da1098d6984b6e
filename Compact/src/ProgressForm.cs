/*
 * A topmost tool window with no control box that shows a line of text and a progress bar, and that
 * may be driven from any thread. Each public method checks InvokeRequired and, off the owning
 * thread, queues itself there with BeginInvoke, so the caller does not wait for the update.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Modeless progress window. Its handle is made in the constructor so that calls from worker
    /// threads can be passed to the thread that built it.
    /// </summary>
    public class ProgressForm : BaseForm
    {
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.ProgressBar pb1;

        public ProgressForm()
        {
            InitializeComponent();
            // Without a handle, InvokeRequired is false on every thread, so worker calls would
            // touch the controls directly.
            CreateHandle();
        }

        public void setText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { setText(text); }));
                return;
            }
            lblText.Text = text;
            // The window title mirrors the label text.
            Text = text;
            lblText.Refresh();
        }

        public void setPB(int current, int total)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { setPB(current, total); }));
                return;
            }
            // A total of 0 or less becomes 1 so Maximum stays positive; current is then clamped
            // into 0 to Maximum, e.g. setPB(7, 5) shows 5 of 5 and setPB(-2, 5) shows 0.
            pb1.Maximum = total > 0 ? total : 1;
            pb1.Value = current < 0 ? 0 : (current > pb1.Maximum ? pb1.Maximum : current);
            pb1.Refresh();
        }

        /// <summary>
        /// Declared with new rather than override, so this marshalling applies only when called
        /// through a ProgressForm reference; the same holds for Hide.
        /// </summary>
        public new void Show()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Show));
            else
            {
                base.Show();
                Refresh();
            }
        }

        public new void Hide()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Hide));
            else
                base.Hide();
        }

        private void InitializeComponent()
        {
            this.lblText = new System.Windows.Forms.Label();
            this.pb1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            this.lblText.Location = new System.Drawing.Point(12, 9);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(296, 20);
            this.lblText.TabIndex = 0;
            this.pb1.Location = new System.Drawing.Point(12, 34);
            this.pb1.Name = "pb1";
            this.pb1.Size = new System.Drawing.Size(296, 20);
            this.pb1.TabIndex = 1;
            this.ClientSize = new System.Drawing.Size(320, 66);
            this.Controls.Add(this.pb1);
            this.Controls.Add(this.lblText);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
