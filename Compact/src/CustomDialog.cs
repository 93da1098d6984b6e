/*
 * Modal three-choice prompt whose title, message and button captions all come from the caller, who
 * reads the choice from DialogResult; Enter picks the first button and Escape the third.
 */
using System.Windows.Forms;

namespace Compact
{
    /// <summary>
    /// Three-button chooser: the buttons return Yes, No and Cancel.
    /// </summary>
    public class CustomDialog : BaseForm
    {
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Button btn2;
        private System.Windows.Forms.Button btn3;

        public CustomDialog(string title, string prompt, string button1, string button2, string button3)
        {
            InitializeComponent();
            Text = title;
            lblPrompt.Text = prompt;
            btn1.Text = button1;
            btn2.Text = button2;
            btn3.Text = button3;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.btn1 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new System.Drawing.Point(12, 12);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(237, 20);
            this.lblPrompt.TabIndex = 0;
            this.btn1.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btn1.Location = new System.Drawing.Point(12, 42);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(75, 23);
            this.btn1.TabIndex = 1;
            this.btn2.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn2.Location = new System.Drawing.Point(93, 42);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(75, 23);
            this.btn2.TabIndex = 2;
            this.btn3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn3.Location = new System.Drawing.Point(174, 42);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(75, 23);
            this.btn3.TabIndex = 3;
            this.AcceptButton = this.btn1;
            this.CancelButton = this.btn3;
            this.ClientSize = new System.Drawing.Size(261, 77);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.lblPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
