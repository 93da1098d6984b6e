using System.Drawing;
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// There is one splash window at a time. Show does nothing while one is open, Close does
    /// nothing when none is, and setting Status or Version with no window open is ignored.
    /// </summary>
    public static class Splasher
    {
        private static Form frmSplash;
        private static Label lblTitle;
        private static Label lblVersion;
        private static Label lblStatus;

        public static string Status
        {
            set { SetText(lblStatus, value); }
        }

        public static string Version
        {
            // " Edition" is added here, so "Lite" shows as "Lite Edition".
            set { SetText(lblVersion, value + " Edition"); }
        }

        public static void Show()
        {
            if (frmSplash != null)
                return;
            frmSplash = new Form();
            lblTitle = new Label();
            lblVersion = new Label();
            lblStatus = new Label();

            lblTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            lblTitle.Location = new Point(12, 20);
            lblTitle.Size = new Size(336, 40);
            lblTitle.Text = "Compact";
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblVersion.Location = new Point(12, 64);
            lblVersion.Size = new Size(336, 20);
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;

            lblStatus.Location = new Point(12, 110);
            lblStatus.Size = new Size(336, 20);
            lblStatus.Text = "Starting...";

            frmSplash.BackColor = Color.White;
            frmSplash.ClientSize = new Size(360, 140);
            frmSplash.Controls.Add(lblTitle);
            frmSplash.Controls.Add(lblVersion);
            frmSplash.Controls.Add(lblStatus);
            frmSplash.FormBorderStyle = FormBorderStyle.None;
            frmSplash.ShowInTaskbar = false;
            frmSplash.StartPosition = FormStartPosition.CenterScreen;
            frmSplash.Show();
            // DoEvents lets the window paint before the caller's start-up work holds the thread.
            Application.DoEvents();
        }

        public static void Close()
        {
            if (frmSplash == null)
                return;
            frmSplash.Close();
            frmSplash.Dispose();
            // Clearing the field lets a later Show build a new window.
            frmSplash = null;
        }

        private static void SetText(Label label, string text)
        {
            if (frmSplash == null)
                return;
            label.Text = text;
            label.Refresh();
            Application.DoEvents();
        }
    }
}
