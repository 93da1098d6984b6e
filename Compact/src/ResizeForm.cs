/*
 * Resizes images held in a private ImageCollection and hands the collection back to the caller.
 * The caller adds clones through SetImages, then reads the results with GetImages after the form
 * hides itself. The first tab resizes only the first image, either by a fixed preset factor or by
 * the percent slider. The Advanced tab takes an explicit width and height in pixels or percent, a
 * resampling method, and optionally all pages. While Constrain Proportions is checked, the width
 * and height boxes are kept in step through the stored width-to-height ratio. Failures go to
 * repError, which shows a box and appends to a temp log.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Atalasoft;
using Atalasoft.Imaging;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.Codec;
using System.IO;
using Atalasoft.Imaging.ImageProcessing;

namespace Compact
{
	/// <summary>
	/// Summary description for Resize.
	/// </summary>
	public class ResizeForm : BaseForm
	{
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.NumericUpDown num1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpPreset;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button btnQuart;
		private System.Windows.Forms.Button btnHalf;
		private System.Windows.Forms.Button btnDouble;
		private System.Windows.Forms.Button btn15x;
		private System.Windows.Forms.Button btnQuad;
		private System.Windows.Forms.Button btn8x;
		private System.Windows.Forms.Button btn10x;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkConstProp;
		private System.Windows.Forms.RadioButton radPixels;
		private System.Windows.Forms.RadioButton radPercent;
		private System.Windows.Forms.GroupBox grpAdv;
		private System.Windows.Forms.CheckBox chkAdv;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown numWidth;
		
		/// <summary>
		/// Largest side in pixels allowed by the preset enlargements and the simple percent path;
		/// the advanced boxes are capped at 100000 instead.
		/// </summary>
		int maxPix = 18000;
		/// <summary>
		/// Holds the clones added by SetImages; index 0 is the only image the presets and the
		/// simple percent path touch.
		/// </summary>
		ImageCollection myImages;
		/// <summary>
		/// Width divided by height of the first image, set by updateSize; for example, 800x600
		/// gives 1.333. It stays 0 until an image with a positive size has been set.
		/// </summary>
		double proportion;
		private System.Windows.Forms.Button btnResize;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Rebuilt for every resize, so it only ever holds the last command used.
		/// </summary>
		ResampleCommand myResample;
		private System.Windows.Forms.ComboBox cmbMethod;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radFirst;
		private System.Windows.Forms.RadioButton radAll;
		private System.Windows.Forms.Button btnOrigSize;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numHeight;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ResizeForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			try
			{
				// Created here so SetImages can append to it. Index 0 selects "Default", so
				// Resample always starts from a valid method.
				myImages = new ImageCollection();
				cmbMethod.SelectedIndex = 0;
			}
			catch(System.Exception err)
			{repError("Error initialising Resize Form: ", err.ToString());}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResizeForm));
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.num1 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.grpPreset = new System.Windows.Forms.GroupBox();
			this.btn10x = new System.Windows.Forms.Button();
			this.btn8x = new System.Windows.Forms.Button();
			this.btnQuart = new System.Windows.Forms.Button();
			this.btnHalf = new System.Windows.Forms.Button();
			this.btnDouble = new System.Windows.Forms.Button();
			this.btn15x = new System.Windows.Forms.Button();
			this.btnQuad = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkAdv = new System.Windows.Forms.CheckBox();
			this.grpAdv = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.btnOrigSize = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radFirst = new System.Windows.Forms.RadioButton();
			this.radAll = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbMethod = new System.Windows.Forms.ComboBox();
			this.numWidth = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radPercent = new System.Windows.Forms.RadioButton();
			this.radPixels = new System.Windows.Forms.RadioButton();
			this.chkConstProp = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnResize = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num1)).BeginInit();
			this.grpPreset.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.grpAdv.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.BackColor = System.Drawing.Color.Gainsboro;
			this.trackBar1.LargeChange = 20;
			this.trackBar1.Location = new System.Drawing.Point(8, 88);
			this.trackBar1.Maximum = 500;
			this.trackBar1.Minimum = 1;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(568, 42);
			this.trackBar1.TabIndex = 1;
			this.trackBar1.TickFrequency = 5;
			this.trackBar1.Value = 100;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// num1
			// 
			this.num1.Location = new System.Drawing.Point(280, 64);
			this.num1.Maximum = new System.Decimal(new int[] {
																 500,
																 0,
																 0,
																 0});
			this.num1.Minimum = new System.Decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.num1.Name = "num1";
			this.num1.Size = new System.Drawing.Size(64, 21);
			this.num1.TabIndex = 3;
			this.num1.Value = new System.Decimal(new int[] {
															   100,
															   0,
															   0,
															   0});
			this.num1.ValueChanged += new System.EventHandler(this.num1_ValueChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(216, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "Percent:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// grpPreset
			// 
			this.grpPreset.BackColor = System.Drawing.Color.Transparent;
			this.grpPreset.Controls.Add(this.btn10x);
			this.grpPreset.Controls.Add(this.btn8x);
			this.grpPreset.Controls.Add(this.btnQuart);
			this.grpPreset.Controls.Add(this.btnHalf);
			this.grpPreset.Controls.Add(this.btnDouble);
			this.grpPreset.Controls.Add(this.btn15x);
			this.grpPreset.Controls.Add(this.btnQuad);
			this.grpPreset.Location = new System.Drawing.Point(8, 8);
			this.grpPreset.Name = "grpPreset";
			this.grpPreset.Size = new System.Drawing.Size(568, 48);
			this.grpPreset.TabIndex = 5;
			this.grpPreset.TabStop = false;
			this.grpPreset.Text = "Presets";
			// 
			// btn10x
			// 
			this.btn10x.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn10x.BackgroundImage")));
			this.btn10x.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn10x.Location = new System.Drawing.Point(408, 16);
			this.btn10x.Name = "btn10x";
			this.btn10x.Size = new System.Drawing.Size(72, 24);
			this.btn10x.TabIndex = 2;
			this.btn10x.Text = "10x";
			this.btn10x.Click += new System.EventHandler(this.btn10x_Click);
			// 
			// btn8x
			// 
			this.btn8x.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn8x.BackgroundImage")));
			this.btn8x.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn8x.Location = new System.Drawing.Point(328, 16);
			this.btn8x.Name = "btn8x";
			this.btn8x.Size = new System.Drawing.Size(72, 24);
			this.btn8x.TabIndex = 1;
			this.btn8x.Text = "8x";
			this.btn8x.Click += new System.EventHandler(this.btn8x_Click);
			// 
			// btnQuart
			// 
			this.btnQuart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQuart.BackgroundImage")));
			this.btnQuart.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnQuart.Location = new System.Drawing.Point(8, 16);
			this.btnQuart.Name = "btnQuart";
			this.btnQuart.Size = new System.Drawing.Size(72, 24);
			this.btnQuart.TabIndex = 0;
			this.btnQuart.Text = "1/4 Size";
			this.btnQuart.Click += new System.EventHandler(this.btnQuart_Click);
			// 
			// btnHalf
			// 
			this.btnHalf.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnHalf.BackgroundImage")));
			this.btnHalf.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnHalf.Location = new System.Drawing.Point(88, 16);
			this.btnHalf.Name = "btnHalf";
			this.btnHalf.Size = new System.Drawing.Size(72, 24);
			this.btnHalf.TabIndex = 0;
			this.btnHalf.Text = "1/2 Size";
			this.btnHalf.Click += new System.EventHandler(this.btnHalf_Click);
			// 
			// btnDouble
			// 
			this.btnDouble.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDouble.BackgroundImage")));
			this.btnDouble.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnDouble.Location = new System.Drawing.Point(168, 16);
			this.btnDouble.Name = "btnDouble";
			this.btnDouble.Size = new System.Drawing.Size(72, 24);
			this.btnDouble.TabIndex = 0;
			this.btnDouble.Text = "2x";
			this.btnDouble.Click += new System.EventHandler(this.btnDouble_Click);
			// 
			// btn15x
			// 
			this.btn15x.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn15x.BackgroundImage")));
			this.btn15x.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn15x.Location = new System.Drawing.Point(488, 16);
			this.btn15x.Name = "btn15x";
			this.btn15x.Size = new System.Drawing.Size(72, 24);
			this.btn15x.TabIndex = 0;
			this.btn15x.Text = "15x";
			this.btn15x.Click += new System.EventHandler(this.btn15x_Click);
			// 
			// btnQuad
			// 
			this.btnQuad.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQuad.BackgroundImage")));
			this.btnQuad.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnQuad.Location = new System.Drawing.Point(248, 16);
			this.btnQuad.Name = "btnQuad";
			this.btnQuad.Size = new System.Drawing.Size(72, 24);
			this.btnQuad.TabIndex = 0;
			this.btnQuad.Text = "4x";
			this.btnQuad.Click += new System.EventHandler(this.btnQuad_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(592, 168);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 7;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.Transparent;
			this.tabPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage1.BackgroundImage")));
			this.tabPage1.Controls.Add(this.grpPreset);
			this.tabPage1.Controls.Add(this.trackBar1);
			this.tabPage1.Controls.Add(this.num1);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(584, 139);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Resize";
			// 
			// tabPage2
			// 
			this.tabPage2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage2.BackgroundImage")));
			this.tabPage2.Controls.Add(this.chkAdv);
			this.tabPage2.Controls.Add(this.grpAdv);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(584, 139);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Advanced";
			// 
			// chkAdv
			// 
			this.chkAdv.BackColor = System.Drawing.Color.Transparent;
			this.chkAdv.Location = new System.Drawing.Point(8, 8);
			this.chkAdv.Name = "chkAdv";
			this.chkAdv.Size = new System.Drawing.Size(152, 16);
			this.chkAdv.TabIndex = 6;
			this.chkAdv.Text = "Use Advanced Options";
			this.chkAdv.CheckedChanged += new System.EventHandler(this.chkAdv_CheckedChanged);
			// 
			// grpAdv
			// 
			this.grpAdv.BackColor = System.Drawing.Color.Transparent;
			this.grpAdv.Controls.Add(this.label3);
			this.grpAdv.Controls.Add(this.numHeight);
			this.grpAdv.Controls.Add(this.btnOrigSize);
			this.grpAdv.Controls.Add(this.groupBox2);
			this.grpAdv.Controls.Add(this.label5);
			this.grpAdv.Controls.Add(this.cmbMethod);
			this.grpAdv.Controls.Add(this.numWidth);
			this.grpAdv.Controls.Add(this.groupBox1);
			this.grpAdv.Controls.Add(this.chkConstProp);
			this.grpAdv.Controls.Add(this.label2);
			this.grpAdv.Enabled = false;
			this.grpAdv.Location = new System.Drawing.Point(8, 32);
			this.grpAdv.Name = "grpAdv";
			this.grpAdv.Size = new System.Drawing.Size(568, 96);
			this.grpAdv.TabIndex = 5;
			this.grpAdv.TabStop = false;
			this.grpAdv.Text = "Advanced Options";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 20);
			this.label3.TabIndex = 13;
			this.label3.Text = "Height:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numHeight
			// 
			this.numHeight.Location = new System.Drawing.Point(56, 40);
			this.numHeight.Maximum = new System.Decimal(new int[] {
																	  100000,
																	  0,
																	  0,
																	  0});
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(72, 21);
			this.numHeight.TabIndex = 14;
			this.numHeight.Value = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.numHeight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numHeight_KeyUp);
			// 
			// btnOrigSize
			// 
			this.btnOrigSize.BackColor = System.Drawing.SystemColors.Control;
			this.btnOrigSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOrigSize.BackgroundImage")));
			this.btnOrigSize.Location = new System.Drawing.Point(24, 64);
			this.btnOrigSize.Name = "btnOrigSize";
			this.btnOrigSize.Size = new System.Drawing.Size(104, 23);
			this.btnOrigSize.TabIndex = 12;
			this.btnOrigSize.Text = "Original";
			this.btnOrigSize.Click += new System.EventHandler(this.btnOrigSize_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radFirst);
			this.groupBox2.Controls.Add(this.radAll);
			this.groupBox2.Location = new System.Drawing.Point(392, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(168, 72);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Multi-page Images";
			// 
			// radFirst
			// 
			this.radFirst.Checked = true;
			this.radFirst.Location = new System.Drawing.Point(8, 16);
			this.radFirst.Name = "radFirst";
			this.radFirst.Size = new System.Drawing.Size(160, 24);
			this.radFirst.TabIndex = 0;
			this.radFirst.TabStop = true;
			this.radFirst.Text = "Resize first image only";
			// 
			// radAll
			// 
			this.radAll.Location = new System.Drawing.Point(8, 40);
			this.radAll.Name = "radAll";
			this.radAll.Size = new System.Drawing.Size(160, 24);
			this.radAll.TabIndex = 0;
			this.radAll.Text = "Resize all pages";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(224, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 16);
			this.label5.TabIndex = 10;
			this.label5.Text = "Resampling Method";
			// 
			// cmbMethod
			// 
			this.cmbMethod.Items.AddRange(new object[] {
														   "Default",
														   "Nearest Neighbour",
														   "Bi-Linear",
														   "Bi-Cubic",
														   "Lancoz Filter"});
			this.cmbMethod.Location = new System.Drawing.Point(224, 32);
			this.cmbMethod.Name = "cmbMethod";
			this.cmbMethod.Size = new System.Drawing.Size(160, 21);
			this.cmbMethod.TabIndex = 9;
			// 
			// numWidth
			// 
			this.numWidth.Location = new System.Drawing.Point(56, 16);
			this.numWidth.Maximum = new System.Decimal(new int[] {
																	 100000,
																	 0,
																	 0,
																	 0});
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(72, 21);
			this.numWidth.TabIndex = 8;
			this.numWidth.Value = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.numWidth.Click += new System.EventHandler(this.numWidth_Click);
			this.numWidth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numWidth_KeyUp);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radPercent);
			this.groupBox1.Controls.Add(this.radPixels);
			this.groupBox1.Location = new System.Drawing.Point(136, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(80, 72);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Units";
			// 
			// radPercent
			// 
			this.radPercent.Location = new System.Drawing.Point(8, 40);
			this.radPercent.Name = "radPercent";
			this.radPercent.Size = new System.Drawing.Size(72, 24);
			this.radPercent.TabIndex = 4;
			this.radPercent.Text = "Percent";
			this.radPercent.CheckedChanged += new System.EventHandler(this.radPercent_CheckedChanged);
			// 
			// radPixels
			// 
			this.radPixels.Checked = true;
			this.radPixels.Location = new System.Drawing.Point(8, 16);
			this.radPixels.Name = "radPixels";
			this.radPixels.Size = new System.Drawing.Size(64, 24);
			this.radPixels.TabIndex = 4;
			this.radPixels.TabStop = true;
			this.radPixels.Text = "Pixels";
			this.radPixels.CheckedChanged += new System.EventHandler(this.radPixels_CheckedChanged);
			// 
			// chkConstProp
			// 
			this.chkConstProp.Checked = true;
			this.chkConstProp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkConstProp.Location = new System.Drawing.Point(232, 64);
			this.chkConstProp.Name = "chkConstProp";
			this.chkConstProp.Size = new System.Drawing.Size(152, 16);
			this.chkConstProp.TabIndex = 3;
			this.chkConstProp.Text = "Constrain Proportions";
			this.chkConstProp.CheckedChanged += new System.EventHandler(this.chkConstProp_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "Width:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnResize
			// 
			this.btnResize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnResize.BackgroundImage")));
			this.btnResize.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnResize.Location = new System.Drawing.Point(192, 176);
			this.btnResize.Name = "btnResize";
			this.btnResize.TabIndex = 6;
			this.btnResize.Text = "&OK";
			this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(328, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ResizeForm
			// 
			this.AcceptButton = this.btnResize;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(608, 207);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnResize);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResizeForm";
			this.ShowInTaskbar = false;
			this.Text = "Resize Image";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ResizeForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num1)).EndInit();
			this.grpPreset.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.grpAdv.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The slider and num1 mirror each other and share the range 1 to 500, so the cast always
		/// fits. The loop stops because setting an unchanged value raises no further ValueChanged.
		/// </summary>
		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			num1.Value = trackBar1.Value;
		}

		private void num1_ValueChanged(object sender, System.EventArgs e)
		{
			trackBar1.Value = (int)num1.Value;
		}

		private void chkAdv_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkAdv.Checked)
				grpAdv.Enabled = true;
			else if (!chkAdv.Checked)
				grpAdv.Enabled = false;
		}

		/// <summary>
		/// Switching to pixels reloads the first image's real size, so SetImages must have run
		/// before the user reaches this tab.
		/// </summary>
		private void radPixels_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radPixels.Checked)
			{
				numHeight.Value = myImages[0].Height;
				numWidth.Value = myImages[0].Width;
			}
		}

		/// <summary>
		/// In percent mode, 100 in both boxes means unchanged size.
		/// </summary>
		private void radPercent_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radPercent.Checked)
			{
				numHeight.Value = 100;
				numWidth.Value = 100;
			}
		}

		private void chkConstProp_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkConstProp.Checked)
			{
				if(radPixels.Checked)
				{				
					// Width is derived from the current height and truncated, with a minimum of 1,
					// so the pixel width never drops to 0. At the 100000 cap the height is
					// recomputed to keep the ratio, as in numHeight_Click.
					int newWidth = (int)((double)numHeight.Value * proportion);
					// Example: proportion 2.0 and height 60000 give width 120000, so width becomes
					// 100000 and height 50000.
					if (newWidth > 100000)
					{
						numWidth.Value = 100000;
						numHeight.Value = (int)(100000 / proportion);
					}
					else if (newWidth > 1)
						numWidth.Value = newWidth;
					else numWidth.Value = 1;
				}
				else if(radPercent.Checked)
					numWidth.Value = numHeight.Value;
			}
		}

		/// <summary>
		/// Both sides are divided by 4 with integer division, and the resize is refused if either
		/// result falls below 10 pixels. For example, 36x100 would become 9x25 and is refused. The
		/// other presets follow the same pattern, using the library's default resampling.
		/// </summary>
		private void btnQuart_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width/4) < 10 | (myImages[0].Height /4)  < 10)
				{

					MessageBox.Show("Image is too Small to be resized", "Too Small", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width / 4, myImages[0].Height / 4));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					// Hiding rather than closing keeps the form and its collection alive for
					// GetImages.
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 1/4x", err.ToString());
			}
		}

		private void btnHalf_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width/2) < 10 | (myImages[0].Height /2)  < 10)
				{
					MessageBox.Show("Image is too Small to be resized", "Too Small", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width / 2, myImages[0].Height / 2));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 1/2x", err.ToString());
			}
		}

		private void btnDouble_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Enlargements are refused when either doubled side exceeds maxPix; for example, a
				// width of 9001 gives 18002, which is over 18000.
				if((myImages[0].Width*2) >maxPix | (myImages[0].Height*2) >maxPix)
				{
					MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width * 2, myImages[0].Height * 2));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 2x", err.ToString());
			}
		}

		private void btnQuad_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width *4) >maxPix | (myImages[0].Height *4) >maxPix)
				{
					MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width * 4, myImages[0].Height * 4));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 4x", err.ToString());
			}
		}

		private void btn8x_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width *8) >maxPix | (myImages[0].Height *8) >maxPix)
				{
					MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width * 8, myImages[0].Height * 8));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 8x", err.ToString());
			}
		}

		private void btn10x_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width *10) >maxPix | (myImages[0].Height *10) >maxPix)
				{
					MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width * 10, myImages[0].Height *10));
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 10x", err.ToString());
			}
		}

		private void btn15x_Click(object sender, System.EventArgs e)
		{
			try
			{
				if((myImages[0].Width *15) >maxPix | (myImages[0].Height *15) >maxPix)
				{
					MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					myResample = new ResampleCommand(new Size(myImages[0].Width * 15, myImages[0].Height * 15));			
					myImages[0] = this.myResample.ApplyToImage(myImages[0]);
					this.Hide();
				}
			}
			catch(System.Exception err)
			{
				repError("Error resizing image 15x", err.ToString());
			}
		}

		/// <summary>
		/// Only one of the two branches runs, because chkAdv does not change in between. The
		/// advanced branch hides the form even if a page failed, since Resample reports its own
		/// errors.
		/// </summary>
		private void btnResize_Click(object sender, System.EventArgs e)
		{
			if(chkAdv.Checked)
			{
				if(radAll.Checked)
				{
					for(int i = 0; i < myImages.Count; i++)
					{
						Resample(i);
					}
				}
				else
				{
					Resample(0);
				}
				this.Hide();
			}

			if(!chkAdv.Checked)
			{
				try
				{
					// The size is computed in decimal, so the check and the final size agree. For
					// example, 1000x750 at 33% passes with 330 by 247.5.
					if((decimal)myImages[0].Width / 100 * num1.Value >maxPix | (decimal)myImages[0].Height / 100 * num1.Value >maxPix)
					{
						MessageBox.Show("Image is too large to be resized", "Too Large", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						Size s = new Size(0,0);
						// The cast truncates, so 247.5 becomes 247.
						s.Height = (int)((decimal)myImages[0].Height / 100 * num1.Value);
						s.Width = (int)((decimal)myImages[0].Width / 100 * num1.Value);

						myResample = new ResampleCommand(s);
						myImages[0] = this.myResample.ApplyToImage(myImages[0]);
						this.Hide();
					}
				}
				catch(System.Exception err)
				{
					repError("Error resizing image", err.ToString());
				}
			}

		}//end resize

		/// <summary>
		/// In pixel mode, every page gets the same absolute size from the boxes. In percent mode,
		/// each page is scaled from its own width and height, so pages of different sizes keep
		/// their relative sizes.
		/// </summary>
		private void Resample(int index)
		{
			try
			{
				Size newSize = new Size(0,0);
				Atalasoft.Imaging.ImageProcessing.ResampleMethod method;

				if(radPixels.Checked)
					newSize = new Size((int)numWidth.Value, (int)numHeight.Value);
				else if(radPercent.Checked)
				{
					newSize.Width = (int)((decimal)myImages[index].Width / 100 * numWidth.Value);
					newSize.Height = (int)((decimal)myImages[index].Height / 100 * numHeight.Value);
				}
	
				// Combo indexes follow the item order set in InitializeComponent. Any other index
				// falls back to Default.
				switch(cmbMethod.SelectedIndex)
				{
					case 0: method = ResampleMethod.Default;
						break;
					case 1: method = ResampleMethod.NearestNeighbor;
						break;
					case 2: method = ResampleMethod.BiLinear;
						break;
					case 3: method = ResampleMethod.BiCubic;
						break;
					case 4: method = ResampleMethod.LanczosFilter;
						break;
					default : method = ResampleMethod.Default;
						break;
				}

				myResample = new ResampleCommand(newSize, method);
				myImages[index] = this.myResample.ApplyToImage(myImages[index]);
			}
			catch(System.Exception err)
			{
				// Errors are caught per page, so a failing page does not stop the loop in
				// btnResize_Click.
				repError("Error resampling", err.ToString());
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	
		/// <summary>
		/// Returns the field itself, so the caller sees every replacement the resize handlers made.
		/// </summary>
		public ImageCollection GetImages()
		{
			return this.myImages;
		}

		/// <summary>
		/// Reads only the first image and leaves the boxes and ratio untouched unless both sides
		/// are positive. Because the ratio is taken from the boxes after they are set, it matches
		/// what the user sees.
		/// </summary>
		private void updateSize()
		{
			if(myImages[0].Height > 0 & myImages[0].Width > 0)
			{
				numHeight.Value = myImages[0].Height;
				numWidth.Value = myImages[0].Width;
				proportion = (double)numWidth.Value / (double)numHeight.Value;
			}
		}
		
		//called from main program at the beginning to set images to be resized
		public bool SetImages(AtalaImage img, int ind)
		{
			try
			{
				// The image is cloned so resampling never alters the caller's object. Each call
				// appends, but updateSize always reads index 0, so the boxes and ratio follow the
				// first image added.
				myImages.Add((AtalaImage)img.Clone());
				updateSize();

				return true;
			}
			catch(System.Exception err)
			{
				repError("Error loading images for resizing: ", err.ToString());
				return false;
			}
		}

		/// <summary>
		/// An empty message skips the message box but still logs. Each entry, with date, time and a
		/// "ResizeDialog" prefix, is appended as ASCII to log.txt in the user's temp folder.
		/// </summary>
		public void repError(String message, String error)
		{
			if(message != "")
				MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			StreamWriter log = new StreamWriter(System.IO.Path.GetTempPath() + "log.txt", true, System.Text.Encoding.ASCII);
			log.WriteLine(DateTime.Now.ToLongDateString());
			log.WriteLine(DateTime.Now.ToLongTimeString());
			log.WriteLine("ResizeDialog: " + message + ": \n" + error);
			log.WriteLine();
			log.Close();
		}

		private void ResizeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Re-running the proportion logic on every key release keeps the partner box in step while
		/// the user types.
		/// </summary>
		private void numHeight_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.numHeight_Click(this, e);
		}

		private void numWidth_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.numWidth_Click(this, null);
		}

		/// <summary>
		/// Restores the boxes to the first image's size and recomputes the ratio, undoing any typed
		/// values.
		/// </summary>
		private void btnOrigSize_Click(object sender, System.EventArgs e)
		{
			this.updateSize();
		}

		/// <summary>
		/// Runs only from numHeight_KeyUp. It derives the width from the height using the stored
		/// ratio and truncates the result, with a floor of 1. For example, a ratio of 1.5 and a
		/// height of 400 give a width of 600.
		/// </summary>
		private void numHeight_Click(object sender, System.EventArgs e)
		{
			try
			{
				//if numHeight was clicked, width proportion should be maintained if chkdConstProp
			if(chkConstProp.Checked && numHeight.Value >0)
			{
				if(numHeight.Value > 100000)
					numHeight.Value = 100000;
				if(radPixels.Checked)
				{
					int newWidth = (int)((double)numHeight.Value * proportion);
					if(newWidth < 1)
					{
						numWidth.Value = 1;
					}
					else if(newWidth > 100000)
					{
						numWidth.Value = 100000;
						// When the width would pass the cap, the height is pulled back to match
						// the capped width.
						numHeight.Value = (int)(100000 / proportion);
					}
					else
					{
						numWidth.Value = newWidth;
					}
				}
				else if(radPercent.Checked)
					numWidth.Value = numHeight.Value;
			}
			}
			catch(System.Exception err)
			{
				repError("Error in HeightChanged", err.ToString());
			}
		}

		private void numWidth_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Requiring a positive ratio avoids dividing by zero before any image size is
				// known.
				if(chkConstProp.Checked && numWidth.Value >0 && proportion >0)
					{
						if(numWidth.Value > 100000)
						numWidth.Value = (decimal)100000;
						if(radPixels.Checked)
						{				
							// Example: a ratio of 1.333 (800x600) and a width of 400 give 300.07,
							// which truncates to a height of 300.
							int newHeight = (int)((double)numWidth.Value / proportion);
							if (newHeight < 1)
							numHeight.Value = 1;
							else if (newHeight > 100000)
							{
								numHeight.Value = (decimal)100000;
								// Example: a ratio of 0.5 and a width of 60000 give a height of
								// 120000, so the height becomes 100000 and the width 50000.
								numWidth.Value = (int)(100000 * proportion);
							}
							else numHeight.Value = (decimal)newHeight;
						}
						else if(radPercent.Checked)
							numHeight.Value = numWidth.Value;
					}
			}
			catch(System.Exception err)
			{
				repError("Error in WidthChanged", err.ToString());
			}
		}
	}
}
