/*
 * Presents a fixed-size save dialog that shows only the options panel matching a lowercase file
 * extension, then turns the user's choices into an Atalasoft encoder and a target pixel format.
 * The constructor stores the extension, the image size and the incoming pixel format, and Load
 * picks the panel. The OK click builds the encoder in myEncoder and may replace OutputPixelFormat,
 * BlackAndWhite and transparent, which the caller reads after the dialog closes. Quality spinners
 * hold 0.5 to 10 and are multiplied by ten for the encoders, and the TIFF compression choice also
 * decides whether the output is one-bit.
 */
namespace Compact
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Resources;
	using System.Windows.Forms;
	using Atalasoft.Imaging;
	using Atalasoft.Imaging.Codec;
	using Atalasoft.Imaging.Codec.Pdf;
	using Atalasoft.Imaging.WinControls;

	public class saveAsDialog : Compact.BaseForm
	{
		// Controls for Save Options Dialog:
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlSaveGif;
		private System.Windows.Forms.CheckBox chkInterlace;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbJpgQual;
		private System.Windows.Forms.NumericUpDown numJpgQual;
		private System.Windows.Forms.Panel pnlSaveJpg;
		private System.Windows.Forms.Panel pnlSaveTif;
		private System.Windows.Forms.ComboBox cmbTifCompression;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel pnlSavePdf;
		private System.Windows.Forms.ComboBox cmbPdfQual;
		private System.Windows.Forms.NumericUpDown numPdfQual;
		private string fileType;
		/// <summary>
		/// Encoder built by btnOk_Click; it stays null when the dialog is cancelled, because only
		/// the OK handler assigns it.
		/// </summary>
		public Atalasoft.Imaging.Codec.ImageEncoder myEncoder;
		/// <summary>
		/// Starts as the pixel format passed to the constructor; the jpg and pdf branches keep it
		/// as passed in, while the other handled types overwrite it on OK.
		/// </summary>
		public Atalasoft.Imaging.PixelFormat OutputPixelFormat;
		public bool gray;
		/// <summary>
		/// Set by the PDF checkbox or as a side effect of getTifComp; Load resets it to false.
		/// </summary>
		public bool BlackAndWhite;
		public bool noOpt;
		/// <summary>
		/// Written only in the gif branch; for other types it keeps whatever value it already had.
		/// </summary>
		public bool transparent;
		private System.Windows.Forms.CheckBox chkGifGray;
		private System.Windows.Forms.Panel pnlSavePng;
		private System.Windows.Forms.Label lblpng;
		private System.Windows.Forms.Panel pnlSaveTga;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel pnlSavePcx;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton radTga24;
		private System.Windows.Forms.RadioButton radTga8;
		private System.Windows.Forms.RadioButton radPng24;
		private System.Windows.Forms.RadioButton radPng8;
		private System.Windows.Forms.RadioButton radPcx24;
		private System.Windows.Forms.RadioButton radPcx8;
		private System.Windows.Forms.RadioButton radPng8g;
		private System.Windows.Forms.RadioButton radTga8g;
		private System.Windows.Forms.RadioButton radPcx8g;
		private System.Windows.Forms.CheckBox chkPdfBnw;
		private System.Windows.Forms.CheckBox chkTransparent;
		/// <summary>
		/// Used by the PDF encoder as its custom page size.
		/// </summary>
		private System.Drawing.Size imgSize;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public saveAsDialog(string type, System.Drawing.Size mySize, Atalasoft.Imaging.PixelFormat PixelIn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Lowercased so "JPG" and "jpg" reach the same switch cases in Load and btnOk_Click.
			this.fileType = type.ToLower();
			this.imgSize = mySize;
			this.OutputPixelFormat = PixelIn;
			// Index 0 is No Compression, so getTifComp returns a valid compression and
			// BlackAndWhite stays false if the user never touches the list.
			this.cmbTifCompression.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(saveAsDialog));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlSaveGif = new System.Windows.Forms.Panel();
			this.chkGifGray = new System.Windows.Forms.CheckBox();
			this.chkInterlace = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkTransparent = new System.Windows.Forms.CheckBox();
			this.pnlSaveJpg = new System.Windows.Forms.Panel();
			this.cmbJpgQual = new System.Windows.Forms.ComboBox();
			this.numJpgQual = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.pnlSaveTif = new System.Windows.Forms.Panel();
			this.cmbTifCompression = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.pnlSavePdf = new System.Windows.Forms.Panel();
			this.chkPdfBnw = new System.Windows.Forms.CheckBox();
			this.cmbPdfQual = new System.Windows.Forms.ComboBox();
			this.numPdfQual = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlSavePng = new System.Windows.Forms.Panel();
			this.radPng24 = new System.Windows.Forms.RadioButton();
			this.radPng8g = new System.Windows.Forms.RadioButton();
			this.radPng8 = new System.Windows.Forms.RadioButton();
			this.lblpng = new System.Windows.Forms.Label();
			this.pnlSaveTga = new System.Windows.Forms.Panel();
			this.radTga24 = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.radTga8g = new System.Windows.Forms.RadioButton();
			this.radTga8 = new System.Windows.Forms.RadioButton();
			this.pnlSavePcx = new System.Windows.Forms.Panel();
			this.radPcx24 = new System.Windows.Forms.RadioButton();
			this.radPcx8g = new System.Windows.Forms.RadioButton();
			this.radPcx8 = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.pnlSaveGif.SuspendLayout();
			this.pnlSaveJpg.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numJpgQual)).BeginInit();
			this.pnlSaveTif.SuspendLayout();
			this.pnlSavePdf.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPdfQual)).BeginInit();
			this.pnlSavePng.SuspendLayout();
			this.pnlSaveTga.SuspendLayout();
			this.pnlSavePcx.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(8, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(104, 24);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(120, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// pnlSaveGif
			// 
			this.pnlSaveGif.BackColor = System.Drawing.Color.Transparent;
			this.pnlSaveGif.Controls.Add(this.chkGifGray);
			this.pnlSaveGif.Controls.Add(this.chkInterlace);
			this.pnlSaveGif.Controls.Add(this.label1);
			this.pnlSaveGif.Controls.Add(this.chkTransparent);
			this.pnlSaveGif.Location = new System.Drawing.Point(8, 8);
			this.pnlSaveGif.Name = "pnlSaveGif";
			this.pnlSaveGif.Size = new System.Drawing.Size(216, 104);
			this.pnlSaveGif.TabIndex = 3;
			this.pnlSaveGif.Visible = false;
			// 
			// chkGifGray
			// 
			this.chkGifGray.BackColor = System.Drawing.Color.Transparent;
			this.chkGifGray.Location = new System.Drawing.Point(8, 48);
			this.chkGifGray.Name = "chkGifGray";
			this.chkGifGray.Size = new System.Drawing.Size(80, 16);
			this.chkGifGray.TabIndex = 6;
			this.chkGifGray.Text = "Grayscale";
			// 
			// chkInterlace
			// 
			this.chkInterlace.BackColor = System.Drawing.Color.Transparent;
			this.chkInterlace.Location = new System.Drawing.Point(8, 32);
			this.chkInterlace.Name = "chkInterlace";
			this.chkInterlace.Size = new System.Drawing.Size(80, 16);
			this.chkInterlace.TabIndex = 4;
			this.chkInterlace.Text = "Interlaced";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "GIF Options";
			// 
			// chkTransparent
			// 
			this.chkTransparent.Location = new System.Drawing.Point(8, 64);
			this.chkTransparent.Name = "chkTransparent";
			this.chkTransparent.Size = new System.Drawing.Size(168, 32);
			this.chkTransparent.TabIndex = 7;
			this.chkTransparent.Text = "Set top left corner colour as transparent";
			// 
			// pnlSaveJpg
			// 
			this.pnlSaveJpg.BackColor = System.Drawing.Color.Transparent;
			this.pnlSaveJpg.Controls.Add(this.cmbJpgQual);
			this.pnlSaveJpg.Controls.Add(this.numJpgQual);
			this.pnlSaveJpg.Controls.Add(this.label2);
			this.pnlSaveJpg.Location = new System.Drawing.Point(8, 8);
			this.pnlSaveJpg.Name = "pnlSaveJpg";
			this.pnlSaveJpg.Size = new System.Drawing.Size(216, 104);
			this.pnlSaveJpg.TabIndex = 3;
			this.pnlSaveJpg.Visible = false;
			// 
			// cmbJpgQual
			// 
			this.cmbJpgQual.Items.AddRange(new object[] {
															"Minimum",
															"Low",
															"Medium",
															"High",
															"Maximum"});
			this.cmbJpgQual.Location = new System.Drawing.Point(56, 32);
			this.cmbJpgQual.Name = "cmbJpgQual";
			this.cmbJpgQual.Size = new System.Drawing.Size(104, 21);
			this.cmbJpgQual.TabIndex = 6;
			this.cmbJpgQual.Text = "Select Quality";
			this.cmbJpgQual.SelectedIndexChanged += new System.EventHandler(this.cmbJpgQual_SelectedIndexChanged);
			// 
			// numJpgQual
			// 
			this.numJpgQual.DecimalPlaces = 1;
			this.numJpgQual.Increment = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 65536});
			this.numJpgQual.Location = new System.Drawing.Point(8, 32);
			this.numJpgQual.Maximum = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.numJpgQual.Minimum = new System.Decimal(new int[] {
																	   5,
																	   0,
																	   0,
																	   65536});
			this.numJpgQual.Name = "numJpgQual";
			this.numJpgQual.Size = new System.Drawing.Size(40, 21);
			this.numJpgQual.TabIndex = 5;
			this.numJpgQual.Value = new System.Decimal(new int[] {
																	 80,
																	 0,
																	 0,
																	 65536});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Jpeg Options";
			// 
			// pnlSaveTif
			// 
			this.pnlSaveTif.BackColor = System.Drawing.Color.Transparent;
			this.pnlSaveTif.Controls.Add(this.cmbTifCompression);
			this.pnlSaveTif.Controls.Add(this.label3);
			this.pnlSaveTif.Location = new System.Drawing.Point(8, 8);
			this.pnlSaveTif.Name = "pnlSaveTif";
			this.pnlSaveTif.Size = new System.Drawing.Size(216, 104);
			this.pnlSaveTif.TabIndex = 3;
			this.pnlSaveTif.Visible = false;
			// 
			// cmbTifCompression
			// 
			this.cmbTifCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTifCompression.Items.AddRange(new object[] {
																   "No Compression",
																   "CCITT Group 3",
																   "CCITT Group 4",
																   "Modified huffman",
																   "JPEG",
																   "LZW",
																   "Macintosh PackBits",
																   "Deflate"});
			this.cmbTifCompression.Location = new System.Drawing.Point(8, 32);
			this.cmbTifCompression.Name = "cmbTifCompression";
			this.cmbTifCompression.Size = new System.Drawing.Size(152, 21);
			this.cmbTifCompression.TabIndex = 6;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Tiff Options";
			// 
			// pnlSavePdf
			// 
			this.pnlSavePdf.BackColor = System.Drawing.Color.Transparent;
			this.pnlSavePdf.Controls.Add(this.chkPdfBnw);
			this.pnlSavePdf.Controls.Add(this.cmbPdfQual);
			this.pnlSavePdf.Controls.Add(this.numPdfQual);
			this.pnlSavePdf.Controls.Add(this.label4);
			this.pnlSavePdf.Location = new System.Drawing.Point(8, 8);
			this.pnlSavePdf.Name = "pnlSavePdf";
			this.pnlSavePdf.Size = new System.Drawing.Size(216, 104);
			this.pnlSavePdf.TabIndex = 3;
			this.pnlSavePdf.Visible = false;
			// 
			// chkPdfBnw
			// 
			this.chkPdfBnw.Location = new System.Drawing.Point(8, 40);
			this.chkPdfBnw.Name = "chkPdfBnw";
			this.chkPdfBnw.Size = new System.Drawing.Size(144, 16);
			this.chkPdfBnw.TabIndex = 8;
			this.chkPdfBnw.Text = "Black and White";
			this.chkPdfBnw.CheckedChanged += new System.EventHandler(this.chkPdfBnw_CheckedChanged);
			// 
			// cmbPdfQual
			// 
			this.cmbPdfQual.Items.AddRange(new object[] {
															"Minimum",
															"Low",
															"Medium",
															"High",
															"Maximum"});
			this.cmbPdfQual.Location = new System.Drawing.Point(56, 72);
			this.cmbPdfQual.Name = "cmbPdfQual";
			this.cmbPdfQual.Size = new System.Drawing.Size(104, 21);
			this.cmbPdfQual.TabIndex = 6;
			this.cmbPdfQual.Text = "Select Quality";
			this.cmbPdfQual.SelectedIndexChanged += new System.EventHandler(this.cmbPdfQual_SelectedIndexChanged);
			// 
			// numPdfQual
			// 
			this.numPdfQual.DecimalPlaces = 1;
			this.numPdfQual.Increment = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 65536});
			this.numPdfQual.Location = new System.Drawing.Point(8, 72);
			this.numPdfQual.Maximum = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.numPdfQual.Minimum = new System.Decimal(new int[] {
																	   5,
																	   0,
																	   0,
																	   65536});
			this.numPdfQual.Name = "numPdfQual";
			this.numPdfQual.Size = new System.Drawing.Size(40, 21);
			this.numPdfQual.TabIndex = 5;
			this.numPdfQual.Value = new System.Decimal(new int[] {
																	 80,
																	 0,
																	 0,
																	 65536});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "PDF Options";
			// 
			// pnlSavePng
			// 
			this.pnlSavePng.BackColor = System.Drawing.Color.Transparent;
			this.pnlSavePng.Controls.Add(this.radPng24);
			this.pnlSavePng.Controls.Add(this.radPng8g);
			this.pnlSavePng.Controls.Add(this.radPng8);
			this.pnlSavePng.Controls.Add(this.lblpng);
			this.pnlSavePng.Location = new System.Drawing.Point(8, 8);
			this.pnlSavePng.Name = "pnlSavePng";
			this.pnlSavePng.Size = new System.Drawing.Size(216, 104);
			this.pnlSavePng.TabIndex = 6;
			this.pnlSavePng.Visible = false;
			// 
			// radPng24
			// 
			this.radPng24.Checked = true;
			this.radPng24.Location = new System.Drawing.Point(16, 64);
			this.radPng24.Name = "radPng24";
			this.radPng24.Size = new System.Drawing.Size(104, 16);
			this.radPng24.TabIndex = 4;
			this.radPng24.TabStop = true;
			this.radPng24.Text = "24 bit colour";
			// 
			// radPng8g
			// 
			this.radPng8g.Location = new System.Drawing.Point(16, 48);
			this.radPng8g.Name = "radPng8g";
			this.radPng8g.Size = new System.Drawing.Size(104, 16);
			this.radPng8g.TabIndex = 3;
			this.radPng8g.Text = "8 bit grayscale";
			// 
			// radPng8
			// 
			this.radPng8.Location = new System.Drawing.Point(16, 32);
			this.radPng8.Name = "radPng8";
			this.radPng8.Size = new System.Drawing.Size(104, 16);
			this.radPng8.TabIndex = 2;
			this.radPng8.Text = "8 bit colour";
			// 
			// lblpng
			// 
			this.lblpng.Location = new System.Drawing.Point(8, 8);
			this.lblpng.Name = "lblpng";
			this.lblpng.Size = new System.Drawing.Size(100, 16);
			this.lblpng.TabIndex = 0;
			this.lblpng.Text = "PNG Options";
			// 
			// pnlSaveTga
			// 
			this.pnlSaveTga.BackColor = System.Drawing.Color.Transparent;
			this.pnlSaveTga.Controls.Add(this.radTga24);
			this.pnlSaveTga.Controls.Add(this.label5);
			this.pnlSaveTga.Controls.Add(this.radTga8g);
			this.pnlSaveTga.Controls.Add(this.radTga8);
			this.pnlSaveTga.Location = new System.Drawing.Point(8, 8);
			this.pnlSaveTga.Name = "pnlSaveTga";
			this.pnlSaveTga.Size = new System.Drawing.Size(216, 104);
			this.pnlSaveTga.TabIndex = 7;
			this.pnlSaveTga.Visible = false;
			// 
			// radTga24
			// 
			this.radTga24.Checked = true;
			this.radTga24.Location = new System.Drawing.Point(16, 64);
			this.radTga24.Name = "radTga24";
			this.radTga24.Size = new System.Drawing.Size(104, 16);
			this.radTga24.TabIndex = 1;
			this.radTga24.TabStop = true;
			this.radTga24.Text = "24 bit colour";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "TGA Options";
			// 
			// radTga8g
			// 
			this.radTga8g.Location = new System.Drawing.Point(16, 48);
			this.radTga8g.Name = "radTga8g";
			this.radTga8g.Size = new System.Drawing.Size(104, 16);
			this.radTga8g.TabIndex = 1;
			this.radTga8g.Text = "8 bit grayscale";
			// 
			// radTga8
			// 
			this.radTga8.Location = new System.Drawing.Point(16, 32);
			this.radTga8.Name = "radTga8";
			this.radTga8.Size = new System.Drawing.Size(104, 16);
			this.radTga8.TabIndex = 1;
			this.radTga8.Text = "8 bit colour";
			// 
			// pnlSavePcx
			// 
			this.pnlSavePcx.BackColor = System.Drawing.Color.Transparent;
			this.pnlSavePcx.Controls.Add(this.radPcx24);
			this.pnlSavePcx.Controls.Add(this.radPcx8g);
			this.pnlSavePcx.Controls.Add(this.radPcx8);
			this.pnlSavePcx.Controls.Add(this.label6);
			this.pnlSavePcx.Location = new System.Drawing.Point(8, 8);
			this.pnlSavePcx.Name = "pnlSavePcx";
			this.pnlSavePcx.Size = new System.Drawing.Size(216, 104);
			this.pnlSavePcx.TabIndex = 7;
			this.pnlSavePcx.Visible = false;
			// 
			// radPcx24
			// 
			this.radPcx24.Checked = true;
			this.radPcx24.Location = new System.Drawing.Point(16, 64);
			this.radPcx24.Name = "radPcx24";
			this.radPcx24.Size = new System.Drawing.Size(104, 16);
			this.radPcx24.TabIndex = 4;
			this.radPcx24.TabStop = true;
			this.radPcx24.Text = "24 bit colour";
			// 
			// radPcx8g
			// 
			this.radPcx8g.Location = new System.Drawing.Point(16, 48);
			this.radPcx8g.Name = "radPcx8g";
			this.radPcx8g.Size = new System.Drawing.Size(104, 16);
			this.radPcx8g.TabIndex = 3;
			this.radPcx8g.Text = "8 bit grayscale";
			// 
			// radPcx8
			// 
			this.radPcx8.Location = new System.Drawing.Point(16, 32);
			this.radPcx8.Name = "radPcx8";
			this.radPcx8.Size = new System.Drawing.Size(104, 16);
			this.radPcx8.TabIndex = 2;
			this.radPcx8.Text = "8 bit colour";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "PCX Options";
			// 
			// saveAsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(234, 143);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlSaveGif);
			this.Controls.Add(this.pnlSaveJpg);
			this.Controls.Add(this.pnlSaveTif);
			this.Controls.Add(this.pnlSavePcx);
			this.Controls.Add(this.pnlSavePng);
			this.Controls.Add(this.pnlSaveTga);
			this.Controls.Add(this.pnlSavePdf);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "saveAsDialog";
			this.ShowInTaskbar = false;
			this.Text = "Save As";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.saveAsDialog_Load);
			this.pnlSaveGif.ResumeLayout(false);
			this.pnlSaveJpg.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numJpgQual)).EndInit();
			this.pnlSaveTif.ResumeLayout(false);
			this.pnlSavePdf.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numPdfQual)).EndInit();
			this.pnlSavePng.ResumeLayout(false);
			this.pnlSaveTga.ResumeLayout(false);
			this.pnlSavePcx.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void saveAsDialog_Load(object sender, System.EventArgs e)
		{
			// Clears flags that an earlier use of the dialog might have set, before any branch
			// reads them.
			BlackAndWhite = gray = false;
			switch (fileType)
			{
				case "jpg":
					this.pnlSaveJpg.Visible = true;
					break;

				case "gif":
					this.pnlSaveGif.Visible = true;
					break;

				case "pdf":
					this.pnlSavePdf.Visible = true;
					break;

				case "tif":
					this.pnlSaveTif.Visible = true;
					break;

				case "png":
					this.pnlSavePng.Visible = true;
					break;

				case "tga":
					this.pnlSaveTga.Visible = true;
					break;

				case "pcx":
					this.pnlSavePcx.Visible = true;
					break;

				// Any extension without an options panel reports an error and closes the dialog.
				default:
					MessageBox.Show("Invalid File Format");
					this.Close();
					break;
			}
		}

		private void cmbJpgQual_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Maps preset names to spinner values on the 0.5 to 10 scale; for example High (index
			// 3) sets 8, which btnOk_Click sends to the encoder as 80. Typed text that matches no
			// item leaves SelectedIndex at -1, and the spinner is left unchanged.
			switch (this.cmbJpgQual.SelectedIndex)
			{
				case 0:
					numJpgQual.Value = 1;
					break;

				case 1:
					numJpgQual.Value = 3;
					break;

				case 2:
					numJpgQual.Value = 5;
					break;

				case 3:
					numJpgQual.Value = 8;
					break;

				case 4:
					numJpgQual.Value = 10;
					break;

			}
		}
		/// <summary>
		/// Same preset table as the JPEG list, applied to the PDF spinner.
		/// </summary>
		private void cmbPdfQual_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (this.cmbPdfQual.SelectedIndex)
			{
				case 0:
					numPdfQual.Value = 1;
					break;

				case 1:
					numPdfQual.Value = 3;
					break;

				case 2:
					numPdfQual.Value = 5;
					break;

				case 3:
					numPdfQual.Value = 8;
					break;

				case 4:
					numPdfQual.Value = 10;
					break;

			}
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			switch (fileType)
			{
				case "bmp":
					this.myEncoder = new Atalasoft.Imaging.Codec.BmpEncoder();
					OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
					break;

				case "jpg":
					// The spinner's decimal is scaled by ten and truncated, so 8.0 gives quality
					// 80 and 0.5 gives 5.
					this.myEncoder = new Atalasoft.Imaging.Codec.JpegEncoder((int)(this.numJpgQual.Value * 10));
					break;

				case "gif":
					// The caller reads transparent to make the top left pixel's colour transparent.
					transparent	= this.chkTransparent.Checked;
					this.myEncoder = new Atalasoft.Imaging.Codec.GifEncoder(this.chkInterlace.Checked);
					if (this.chkGifGray.Checked)
					{
						OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale;
						// Grayscale plus transparency switches to a format with an alpha channel;
						// without grayscale the output is 8-bit indexed and only the transparent
						// flag carries the choice.
						if (this.chkTransparent.Checked) OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel16bppGrayscaleAlpha;
					}
					else OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppIndexed;
					break;

				case "pdf":

					Atalasoft.Imaging.Codec.Pdf.PdfMetadata myMetadata = new PdfMetadata("", System.Environment.UserName, "", "", "The Image Anvil (www.product-home.example)", "Image Anvil 1.0", DateTime.Now, DateTime.Now);
					// Quality comes from the spinner even when Black and White is checked and the
					// spinner is disabled; the page size is the image size given to the
					// constructor.
					this.myEncoder = new Atalasoft.Imaging.Codec.Pdf.PdfEncoder((int)(numPdfQual.Value * 10), Atalasoft.Imaging.Codec.Pdf.PdfPageSizeMode.CustomSize, this.imgSize, 0, myMetadata);
					BlackAndWhite = this.chkPdfBnw.Checked;
					break;

				case "tif":
					// getTifComp must run before the next line, because it sets BlackAndWhite from
					// the compression choice. The fax and Huffman schemes (indices 1 to 3) give
					// 1-bit output, and all others give 24-bit.
					this.myEncoder = new Atalasoft.Imaging.Codec.TiffEncoder(getTifComp());
					if (BlackAndWhite) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed;
					else OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
					break;

				case "png":
					this.myEncoder = new Atalasoft.Imaging.Codec.PngEncoder();
					// The radio buttons share one panel, so checking one clears the others, and
					// 24-bit is checked by default; the tga and pcx branches follow the same
					// pattern.
					if (this.radPng8.Checked) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppIndexed;
					else if (this.radPng8g.Checked) OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale;
					else if (this.radPng24.Checked) OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
					break;

				case "tga":
					this.myEncoder = new Atalasoft.Imaging.Codec.TgaEncoder();
					if (this.radTga8g.Checked) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale;
					else if (this.radTga24.Checked) OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
					else if (this.radTga8.Checked) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppIndexed;
					break;

				case "pcx":
					this.myEncoder = new Atalasoft.Imaging.Codec.PcxEncoder();
					if (this.radPcx8.Checked) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppIndexed;
					else if (this.radPcx8g.Checked) this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale;
					else if (this.radPcx24.Checked) OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
					break;

				// The last three types fix the pixel format without offering any options.
				case "emf":
					this.myEncoder = new Atalasoft.Imaging.Codec.EmfEncoder();
					this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel32bppBgr;
					break;

				case "wbmp":
					this.myEncoder = new Atalasoft.Imaging.Codec.WbmpEncoder();
					this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed;
					break;

				case "wmf":
					this.myEncoder = new Atalasoft.Imaging.Codec.WmfEncoder();
					this.OutputPixelFormat = Atalasoft.Imaging.PixelFormat.Pixel32bppBgra;
					break;
			}
		}
		/// <summary>
		/// Returns the TIFF compression for the selected list index and, as a side effect, sets
		/// BlackAndWhite, which is true only for the three one-bit schemes. Any other index falls
		/// back to no compression.
		/// </summary>
		private Atalasoft.Imaging.Codec.TiffCompression getTifComp()
		{
			switch (this.cmbTifCompression.SelectedIndex)
			{
				case 0:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.NoCompression;
				case 1:
					BlackAndWhite = true;
					return Atalasoft.Imaging.Codec.TiffCompression.Group3FaxEncoding;
				case 2:
					BlackAndWhite = true;
					return Atalasoft.Imaging.Codec.TiffCompression.Group4FaxEncoding;
				case 3:
					BlackAndWhite = true;
					return Atalasoft.Imaging.Codec.TiffCompression.ModifiedHuffman;
				case 4:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.JpegCompression;
				case 5:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.Lzw;
				case 6:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.PackBits;
				case 7:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.Deflate;
				default:
					BlackAndWhite = false;
					return Atalasoft.Imaging.Codec.TiffCompression.NoCompression;
			}
		}
		/// <summary>
		/// Disables the PDF quality controls while Black and White is checked and enables them
		/// again when it is cleared; the values they hold stay as they were.
		/// </summary>
		private void chkPdfBnw_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkPdfBnw.Checked)
			{
				this.numPdfQual.Enabled = false;
				this.cmbPdfQual.Enabled = false;
			}
			else if (!chkPdfBnw.Checked)
			{
				this.numPdfQual.Enabled = true;
				this.cmbPdfQual.Enabled = true;
			}
		}
	}
}
