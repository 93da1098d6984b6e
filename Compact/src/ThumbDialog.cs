using System;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;

namespace Compact
{
    /// <summary>
    /// Writes a smaller copy of the image beside its source file as "name_thumb.ext", in the
    /// source's format (JPEG for formats without a matching encoder).
    /// </summary>
    public class ThumbDialog : BaseForm
    {
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numWidth;
        private System.Windows.Forms.NumericUpDown numHeight;
        private System.Windows.Forms.CheckBox chkProportion;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private AtalaImage image;
        private string sourceFile;
        private string thumbPath;
        private bool updating;

        public ThumbDialog(AtalaImage image, string sourceFile)
        {
            InitializeComponent();
            this.image = image;
            this.sourceFile = sourceFile;
            lblSize.Text = string.Format("Image size: {0} x {1}", image.Width, image.Height);
            // The maxima are set before any value, since NumericUpDown throws when Value falls
            // outside its range. The thumbnail can never be larger than the source.
            numWidth.Maximum = image.Width;
            numHeight.Maximum = image.Height;
            // The longer side starts at 100, or at the image's own length when that is smaller. An
            // 800x600 image starts at 100x75, a 40x30 one at 40x30.
            int longest = Math.Min(100, Math.Max(image.Width, image.Height));
            // This stops the ValueChanged handlers from recomputing one side from the other while
            // both are set here.
            updating = true;
            if (image.Width >= image.Height)
            {
                numWidth.Value = longest;
                numHeight.Value = Fit(longest, image.Height, image.Width);
            }
            else
            {
                numHeight.Value = longest;
                numWidth.Value = Fit(longest, image.Width, image.Height);
            }
            updating = false;
        }

        public string GetThumbPath()
        {
            return thumbPath;
        }

        private static int Fit(int value, int num, int den)
        {
            // This scales value by num/den, rounds it, and never returns less than 1. Fit(100,
            // 600, 800) gives 75, and Fit(100, 3, 800) gives 1 rather than 0.
            return Math.Max(1, (int)Math.Round((double)value * num / den));
        }

        private void numWidth_ValueChanged(object sender, EventArgs e)
        {
            if (updating || !chkProportion.Checked)
                return;
            // The flag keeps the height handler from firing back and rounding the width again.
            updating = true;
            numHeight.Value = Math.Min(numHeight.Maximum, Fit((int)numWidth.Value, image.Height, image.Width));
            updating = false;
        }

        private void numHeight_ValueChanged(object sender, EventArgs e)
        {
            if (updating || !chkProportion.Checked)
                return;
            updating = true;
            numWidth.Value = Math.Min(numWidth.Maximum, Fit((int)numHeight.Value, image.Width, image.Height));
            updating = false;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (sourceFile == "")
            {
                MessageBox.Show("Please save the image first: the thumbnail is written beside the image file.", "Make Thumbnail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                string ext = Path.GetExtension(sourceFile);
                ImageEncoder encoder;
                switch (ext.ToLower())
                {
                    case ".jpg":
                    case ".jpeg": encoder = new JpegEncoder(); break;
                    case ".png": encoder = new PngEncoder(); break;
                    case ".bmp": encoder = new BmpEncoder(); break;
                    case ".gif": encoder = new GifEncoder(false); break;
                    case ".tif":
                    case ".tiff": encoder = new TiffEncoder(TiffCompression.Auto); break;
                    case ".tga": encoder = new TgaEncoder(); break;
                    case ".pcx": encoder = new PcxEncoder(); break;
                    default: encoder = new JpegEncoder(); break;
                }
                string name = sourceFile.Substring(0, sourceFile.Length - ext.Length) + "_thumb";
                // An extension with no matching encoder gets JPEG and ".jpg", so "scan.psd"
                // becomes "scan_thumb.jpg". A ".jpeg" source keeps its own extension.
                thumbPath = name + (encoder is JpegEncoder && ext.ToLower() != ".jpeg" ? ".jpg" : ext);
                ResampleCommand resample = new ResampleCommand(new System.Drawing.Size((int)numWidth.Value, (int)numHeight.Value));
                AtalaImage thumb = resample.ApplyToImage(image);
                thumb.Save(thumbPath, encoder, null);
                thumb.Dispose();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The path is cleared so GetThumbPath returns null after a failure. The dialog
                // stays open because DialogResult is not set.
                thumbPath = null;
                MessageBox.Show("The thumbnail could not be created:\n" + ex.Message, "Make Thumbnail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.lblSize = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.chkProportion = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            this.SuspendLayout();
            this.lblSize.Location = new System.Drawing.Point(12, 12);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(220, 16);
            this.lblSize.TabIndex = 0;
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Thumb width:";
            this.numWidth.Location = new System.Drawing.Point(108, 36);
            this.numWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(70, 20);
            this.numWidth.TabIndex = 2;
            this.numWidth.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numWidth.ValueChanged += new System.EventHandler(this.numWidth_ValueChanged);
            this.label2.Location = new System.Drawing.Point(12, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Thumb height:";
            this.numHeight.Location = new System.Drawing.Point(108, 64);
            this.numHeight.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new System.Drawing.Size(70, 20);
            this.numHeight.TabIndex = 4;
            this.numHeight.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numHeight.ValueChanged += new System.EventHandler(this.numHeight_ValueChanged);
            this.chkProportion.Checked = true;
            this.chkProportion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProportion.Location = new System.Drawing.Point(12, 92);
            this.chkProportion.Name = "chkProportion";
            this.chkProportion.Size = new System.Drawing.Size(160, 20);
            this.chkProportion.TabIndex = 5;
            this.chkProportion.Text = "Keep proportions";
            this.btnOk.Location = new System.Drawing.Point(76, 122);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(157, 122);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 155);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkProportion);
            this.Controls.Add(this.numHeight);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numWidth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThumbDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Make Thumbnail";
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
