/*
 * Shows image pages one at a time and sends all of them to the printer. Both public constructors
 * copy every image into a Bitmap, then SetPages sizes the page spinner and ShowPage renders the
 * chosen page onto a white sheet for the picture box. Printing reuses DrawPage with the printer's
 * margin bounds and advances pageIndex once per PrintPage event. Closing the form disposes the
 * page bitmaps and the last sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Atalasoft.Imaging;

namespace Compact
{
    /// <summary>
    /// Print preview window. Each page is drawn as large as fits inside the page margins. The
    /// preview draws on a Letter sheet with one-inch margins itself, so it needs no printer.
    /// </summary>
    public class Print : BaseForm
    {
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.NumericUpDown numPage;
        private System.Windows.Forms.PictureBox preview;
        private System.Drawing.Printing.PrintDocument printDoc;
        /// <summary>
        /// Bitmaps owned by this form and disposed when it closes.
        /// </summary>
        private List<Bitmap> pages = new List<Bitmap>();
        /// <summary>
        /// Next page to print; BeginPrint resets it so every print job starts at the first page.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// At 100 units per inch, Paper is 8.5 by 11 and Margins leaves an inch on each side: 100 +
        /// 650 + 100 = 850 across and 100 + 900 + 100 = 1100 down.
        /// </summary>
        private static readonly Rectangle Paper = new Rectangle(0, 0, 850, 1100), Margins = new Rectangle(100, 100, 650, 900);

        public Print(ImageCollection pages) : this()
        {
            foreach (AtalaImage page in pages)
                this.pages.Add(page.GetBitmap());
            SetPages();
        }

        public Print(AtalaImage page) : this()
        {
            pages.Add(page.GetBitmap());
            SetPages();
        }

        private Print()
        {
            InitializeComponent();
        }

        private void SetPages()
        {
            // Math.Max keeps the maximum at least 1, matching the spinner's minimum, even when
            // there are no pages.
            numPage.Maximum = Math.Max(1, pages.Count);
            lblPage.Text = "of " + pages.Count;
            ShowPage();
        }

        private void ShowPage()
        {
            // A new sheet is built first; the old preview image is disposed only when the new one
            // is ready to replace it.
            Bitmap sheet = new Bitmap(Paper.Width, Paper.Height);
            using (Graphics g = Graphics.FromImage(sheet))
            {
                g.Clear(Color.White);
                // With no pages the sheet stays blank white; otherwise the 1-based spinner value
                // selects the page.
                if (pages.Count > 0)
                    DrawPage(g, pages[(int)numPage.Value - 1], Margins);
            }
            if (preview.Image != null)
                preview.Image.Dispose();
            preview.Image = sheet;
        }

        private static void DrawPage(Graphics g, Bitmap bmp, Rectangle m)
        {
            // The smaller ratio keeps the aspect ratio and fits both sides, e.g. a 1300 by 1000
            // bitmap in 650 by 900 gives scale 0.5, so 650 by 500, drawn at x 100 and y 100 + (900
            // - 500) / 2 = 300.
            float scale = Math.Min((float)m.Width / bmp.Width, (float)m.Height / bmp.Height);
            int w = (int)(bmp.Width * scale), h = (int)(bmp.Height * scale);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(bmp, m.Left + (m.Width - w) / 2, m.Top + (m.Height - h) / 2, w, h);
        }

        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            pageIndex = 0;
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Uses the printer's own margin bounds rather than the preview Margins.
            DrawPage(e.Graphics, pages[pageIndex], e.MarginBounds);
            pageIndex++;
            // Stops after the last bitmap, so a single page ends after the first event.
            e.HasMorePages = pageIndex < pages.Count;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                printDoc.Print();
            }
            catch (Exception ex)
            {
                // Any error from printing is reported here instead of leaving the handler.
                MessageBox.Show("Error printing:\n" + ex.Message, "Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void numPage_ValueChanged(object sender, EventArgs e)
        {
            // Every spinner change renders the preview sheet again.
            ShowPage();
        }

        private void Print_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (Bitmap bmp in pages)
                bmp.Dispose();
            pages.Clear();
            // The current sheet belongs to this form too and is released with the pages.
            if (preview.Image != null)
                preview.Image.Dispose();
        }

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.lblPage = new System.Windows.Forms.Label();
            this.numPage = new System.Windows.Forms.NumericUpDown();
            this.preview = new System.Windows.Forms.PictureBox();
            this.printDoc = new System.Drawing.Printing.PrintDocument();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).BeginInit();
            this.SuspendLayout();
            this.pnlTop.Controls.Add(this.lblPage);
            this.pnlTop.Controls.Add(this.numPage);
            this.pnlTop.Controls.Add(this.btnPrint);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(592, 34);
            this.pnlTop.TabIndex = 0;
            this.btnPrint.Location = new System.Drawing.Point(6, 5);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "&Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.numPage.Location = new System.Drawing.Point(96, 7);
            this.numPage.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numPage.Name = "numPage";
            this.numPage.Size = new System.Drawing.Size(50, 20);
            this.numPage.TabIndex = 1;
            this.numPage.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numPage.ValueChanged += new System.EventHandler(this.numPage_ValueChanged);
            this.lblPage.Location = new System.Drawing.Point(152, 10);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(80, 16);
            this.lblPage.TabIndex = 2;
            this.printDoc.DocumentName = "Compact";
            this.printDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDoc_BeginPrint);
            this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            this.preview.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preview.Name = "preview";
            this.preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.preview.TabIndex = 1;
            this.ClientSize = new System.Drawing.Size(592, 640);
            this.Controls.Add(this.preview);
            this.Controls.Add(this.pnlTop);
            this.Name = "Print";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Preview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Print_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numPage)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
