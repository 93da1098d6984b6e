/*
 * A tabbed preview dialog for one image adjustment at a time: sharpen, blur, dust and scratch
 * removal, emboss, noise, red-eye removal, brightness and contrast, saturation, automatic colour,
 * contrast or levels, and sepia tint. The constructor keeps a private copy of the working image
 * and opens on the tab chosen by a mode number. Preview rebuilds an imaging command from the
 * selected tab's controls and applies it to a fresh copy of that image, so previews never stack.
 * Most control handlers only re-enable Preview after a setting changes. After the dialog closes,
 * getCom or getSepia rebuild the command from the controls' current values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Atalasoft.Imaging;
using Atalasoft.Imaging.ImageProcessing.Filters;
using Atalasoft.Imaging.ImageProcessing.Effects;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.ImageProcessing;

namespace Compact
{
	public class sharpenBlurDialog : BaseForm
	{
		private System.Windows.Forms.GroupBox grpSharpBlur;
		private System.Windows.Forms.GroupBox grpScratch;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox grpEmboss;
		private System.Windows.Forms.GroupBox grpNoise;

		/// <summary>
		/// Read only by the constructor's tab switch; nothing else in the class uses it afterwards.
		/// </summary>
		private int mode;
		/// <summary>
		/// The unmodified copy that every preview starts from; the viewer only ever shows a clone
		/// of it.
		/// </summary>
		private AtalaImage image;
		private System.Windows.Forms.NumericUpDown numParticle;
		private System.Windows.Forms.NumericUpDown numThreshold;
		private System.Windows.Forms.NumericUpDown numBlending;
		private System.Windows.Forms.ComboBox cmbNoise;
		private CustomTrackBar tbVariance;
		private Atalasoft.Imaging.WinControls.WorkspaceViewer WV1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnApply;
		/// <summary>
		/// Shows filter progress; the Applying callback fills it and hides it once the command
		/// reports completion.
		/// </summary>
		private ProgressForm myPF = new ProgressForm();
		private System.Windows.Forms.GroupBox grpRed;
		private CustomTrackBar tbRed;
		private System.Windows.Forms.NumericUpDown numRed;
		private System.Windows.Forms.Label label9;
		private CustomTrackBar tbRedRange;
		private System.Windows.Forms.Label label10;
		private CustomTabControl tabControl1;
		private System.Windows.Forms.TabPage tabSharpen;
		private System.Windows.Forms.TabPage tabDust;
		private System.Windows.Forms.TabPage tabEmboss;
		private System.Windows.Forms.TabPage tabAddNoise;
		private System.Windows.Forms.TabPage tabRedeye;
		private System.Windows.Forms.NumericUpDown numAngle;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown numHeight;
		private System.Windows.Forms.NumericUpDown numDepth;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabPage tabBlur;
		private System.Windows.Forms.Label label11;
		private CustomTrackBar tbSharpen;
		private System.Windows.Forms.NumericUpDown numSharpen;
		private System.Windows.Forms.Label lblSharpen;
		private CustomTrackBar tbBlur;
		private System.Windows.Forms.NumericUpDown numBlur;
		private System.Windows.Forms.TabPage tabAutomatic;
		private System.Windows.Forms.RadioButton radColor;
		private System.Windows.Forms.RadioButton radLevels;
		private System.Windows.Forms.RadioButton radContrast;
		private System.Windows.Forms.TabPage tabSepia;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TabPage tabLevels;
		private System.Windows.Forms.Label label16;
		private CustomTrackBar tbContrast;
		private System.Windows.Forms.Label label17;
		private CustomTrackBar tbBrightness;
		private System.Windows.Forms.TabPage tabSaturation;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TrackBar tbSaturation;
		private System.Windows.Forms.NumericUpDown numSat;
		/// <summary>
		/// Last tint chosen by getSepia; it starts as Beige and keeps its value if no colour button
		/// is checked.
		/// </summary>
		private Color sepiaColor = Color.Beige; 

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Mode numbers do not follow tab order past 5: mode 6 opens Redeye (tab 5), 7 Levels (tab
        /// 6), 8 Saturation (tab 7), 9 Automatic and 10 Sepia. Any other mode leaves the designer
        /// default, tab 0 (Sharpen).
        /// </summary>
        public sharpenBlurDialog(AtalaImage workImage, int mode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Cloned twice so that the kept original and the viewer's image are separate objects;
            // previews overwrite only the viewer's image.
            this.image = (AtalaImage)workImage.Clone();
			WV1.Image = (AtalaImage)image.Clone();
			this.mode = mode;
			switch(mode)
			{
				case 1:
					tabControl1.SelectedTab = tabSharpen;
					break;
				case 2:
					tabControl1.SelectedTab = tabBlur;
					break;
				case 3:					
					tabControl1.SelectedTab = tabDust;
					break;
				case 4:
					tabControl1.SelectedTab = tabEmboss;
					break;
				case 5:					
					tabControl1.SelectedTab = tabAddNoise;
					cmbNoise.SelectedIndex = 0;
					break;
				case 7:
					tabControl1.SelectedTab = tabLevels;
					break;
				case 8:
					tabControl1.SelectedTab = tabSaturation;
					break;
				case 6:
					tabControl1.SelectedTab = tabRedeye;					
					break;
				case 9:
					tabControl1.SelectedTab = tabAutomatic;
					break;
				case 10:
					tabControl1.SelectedTab = tabSepia;
					break;
			}
		    
		}
		
		/// <summary>
		/// Maps the selected tab index to a configured command, using the add order in
		/// InitializeComponent (0 Sharpen through 9 Sepia). Index 9 falls to default and returns
		/// null, because sepia is built by getSepia instead. Any exception during construction is
		/// shown in a message box and also yields null.
		/// </summary>
		private ImageRegionCommand getCommand()
		{
			try
			{
				switch(tabControl1.SelectedIndex)
				{
					case 0:
						return new SharpenCommand((double) numSharpen.Value);
					case 1:
						return new BlurCommand((double) numBlur.Value);
					case 2:
						return new DustAndScratchRemovalCommand(((int) numParticle.Value), ((int) numThreshold.Value), (double) numBlending.Value);
					case 3:
						return new EmbossCommand((int) numAngle.Value, (int) numHeight.Value, (int) numDepth.Value);
					case 4:
						return new AddNoiseCommand(getNoiseType(), (double) tbVariance.Value, true);
					case 5:
						// The threshold is inverted against the decimal control value; numRed's
						// minimum of 1 keeps the divisor non-zero. Examples: 100 gives 1/100*100 =
						// 1, 50 gives 2, 3 gives 33.33 truncated to 33, and 1 gives 100.
						return new RedEyeRemovalCommand((int) (1/numRed.Value * 100), tbRedRange.Value);
					case 6:
						return new BrightnessContrastCommand(tbBrightness.Value, tbContrast.Value);
					case 7:
						// The slider runs 0 to 300 in percent, so 100 becomes a factor of 1.0 and
						// 300 becomes 3.0.
						return new SaturationCommand((double) tbSaturation.Value/100);
					case 8:
						ImageRegionCommand myX;
						// Contrast is checked before falling back to levels, so Levels is chosen
						// only when neither of the other two buttons is checked.
						if(radColor.Checked == true)
						{

							myX = new AutoColorCommand();
						}
						else if(radContrast.Checked == true)
						{
							myX = new AutoContrastCommand();
						}
						else
						{
							myX = new AutoLevelsCommand();
						}
						return myX;	
					default:
						return null;						
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(string.Format("Error in Get Command: {0}", ex.ToString()));
				return null;
			}
		}

		/// <summary>
		/// Follows the item order of cmbNoise. An index of -1 (nothing selected) or anything out of
		/// range falls back to Gaussian.
		/// </summary>
		private AddNoiseFilterType getNoiseType()
		{
			switch(cmbNoise.SelectedIndex)
			{
				case 0:
					return AddNoiseFilterType.Gaussian;
				case 1:
					return AddNoiseFilterType.Negative;
				case 2:
					return AddNoiseFilterType.Rayleigh;
				case 3:
					return AddNoiseFilterType.Uniform;
				default:
					return AddNoiseFilterType.Gaussian;
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Tabs are added to tabControl1 in this order: Sharpen, Blur, Dust, Emboss, Add Noise,
		/// Redeye, Levels, Saturation, Automatic, Sepia. getCommand and the title switch rely on
		/// these indices, so reordering the adds changes which filter each tab runs.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(sharpenBlurDialog));
			this.tbSharpen = new Compact.CustomTrackBar();
			this.numSharpen = new System.Windows.Forms.NumericUpDown();
			this.lblSharpen = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpSharpBlur = new System.Windows.Forms.GroupBox();
			this.grpEmboss = new System.Windows.Forms.GroupBox();
			this.grpNoise = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbVariance = new Compact.CustomTrackBar();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbNoise = new System.Windows.Forms.ComboBox();
			this.WV1 = new Atalasoft.Imaging.WinControls.WorkspaceViewer();
			this.grpScratch = new System.Windows.Forms.GroupBox();
			this.numBlending = new System.Windows.Forms.NumericUpDown();
			this.numParticle = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numThreshold = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.grpRed = new System.Windows.Forms.GroupBox();
			this.tbRed = new Compact.CustomTrackBar();
			this.numRed = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.tbRedRange = new Compact.CustomTrackBar();
			this.label10 = new System.Windows.Forms.Label();
			this.tabControl1 = new Compact.CustomTabControl();
			this.tabSharpen = new System.Windows.Forms.TabPage();
			this.tabBlur = new System.Windows.Forms.TabPage();
			this.tbBlur = new Compact.CustomTrackBar();
			this.numBlur = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.tabDust = new System.Windows.Forms.TabPage();
			this.tabEmboss = new System.Windows.Forms.TabPage();
			this.numAngle = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.numDepth = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.tabAddNoise = new System.Windows.Forms.TabPage();
			this.tabRedeye = new System.Windows.Forms.TabPage();
			this.tabLevels = new System.Windows.Forms.TabPage();
			this.tbContrast = new Compact.CustomTrackBar();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.tbBrightness = new Compact.CustomTrackBar();
			this.tabSaturation = new System.Windows.Forms.TabPage();
			this.numSat = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.tbSaturation = new System.Windows.Forms.TrackBar();
			this.tabAutomatic = new System.Windows.Forms.TabPage();
			this.radColor = new System.Windows.Forms.RadioButton();
			this.radContrast = new System.Windows.Forms.RadioButton();
			this.radLevels = new System.Windows.Forms.RadioButton();
			this.tabSepia = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.tbSharpen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSharpen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbVariance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBlending)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numParticle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
			this.grpRed.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRedRange)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabSharpen.SuspendLayout();
			this.tabBlur.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbBlur)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBlur)).BeginInit();
			this.tabDust.SuspendLayout();
			this.tabEmboss.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
			this.tabAddNoise.SuspendLayout();
			this.tabRedeye.SuspendLayout();
			this.tabLevels.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbContrast)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBrightness)).BeginInit();
			this.tabSaturation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).BeginInit();
			this.tabAutomatic.SuspendLayout();
			this.tabSepia.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbSharpen
			// 
			this.tbSharpen.BackColor = System.Drawing.Color.Gainsboro;
			this.tbSharpen.Location = new System.Drawing.Point(8, 56);
			this.tbSharpen.Maximum = 100;
			this.tbSharpen.Name = "tbSharpen";
			this.tbSharpen.Size = new System.Drawing.Size(216, 42);
			this.tbSharpen.TabIndex = 0;
			this.tbSharpen.TickFrequency = 2;
			this.tbSharpen.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbSharpen.ValueChanged += new System.EventHandler(this.tbSharpen_ValueChanged);
			// 
			// numSharpen
			// 
			this.numSharpen.BackColor = System.Drawing.Color.White;
			this.numSharpen.Location = new System.Drawing.Point(88, 104);
			this.numSharpen.Name = "numSharpen";
			this.numSharpen.Size = new System.Drawing.Size(56, 21);
			this.numSharpen.TabIndex = 1;
			this.numSharpen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numSharpen_KeyPress);
			this.numSharpen.Click += new System.EventHandler(this.numSharpen_ValueChanged);
			this.numSharpen.ValueChanged += new System.EventHandler(this.numSharpen_ValueChanged);
			// 
			// lblSharpen
			// 
			this.lblSharpen.BackColor = System.Drawing.Color.Transparent;
			this.lblSharpen.Location = new System.Drawing.Point(64, 40);
			this.lblSharpen.Name = "lblSharpen";
			this.lblSharpen.Size = new System.Drawing.Size(112, 16);
			this.lblSharpen.TabIndex = 2;
			this.lblSharpen.Text = "Sharpen Intensity";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(552, 544);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 24);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// grpSharpBlur
			// 
			this.grpSharpBlur.Location = new System.Drawing.Point(48, 40);
			this.grpSharpBlur.Name = "grpSharpBlur";
			this.grpSharpBlur.Size = new System.Drawing.Size(56, 16);
			this.grpSharpBlur.TabIndex = 5;
			this.grpSharpBlur.TabStop = false;
			this.grpSharpBlur.Text = "<from constructor>";
			this.grpSharpBlur.Visible = false;
			// 
			// grpEmboss
			// 
			this.grpEmboss.Location = new System.Drawing.Point(72, 72);
			this.grpEmboss.Name = "grpEmboss";
			this.grpEmboss.Size = new System.Drawing.Size(56, 32);
			this.grpEmboss.TabIndex = 5;
			this.grpEmboss.TabStop = false;
			this.grpEmboss.Text = "Emboss";
			this.grpEmboss.Visible = false;
			// 
			// grpNoise
			// 
			this.grpNoise.Location = new System.Drawing.Point(120, 168);
			this.grpNoise.Name = "grpNoise";
			this.grpNoise.Size = new System.Drawing.Size(80, 32);
			this.grpNoise.TabIndex = 5;
			this.grpNoise.TabStop = false;
			this.grpNoise.Text = "Add Noise";
			this.grpNoise.Visible = false;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(24, 112);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(184, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "Variance";
			// 
			// tbVariance
			// 
			this.tbVariance.BackColor = System.Drawing.Color.Gainsboro;
			this.tbVariance.Location = new System.Drawing.Point(8, 128);
			this.tbVariance.Maximum = 100;
			this.tbVariance.Name = "tbVariance";
			this.tbVariance.Size = new System.Drawing.Size(216, 42);
			this.tbVariance.TabIndex = 2;
			this.tbVariance.TickFrequency = 2;
			this.tbVariance.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbVariance.Scroll += new System.EventHandler(this.tbVariance_Scroll);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(24, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(184, 16);
			this.label7.TabIndex = 1;
			this.label7.Text = "Noise Type";
			// 
			// cmbNoise
			// 
			this.cmbNoise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNoise.Items.AddRange(new object[] {
														  "Gaussian",
														  "Negative",
														  "Rayleigh",
														  "Uniform"});
			this.cmbNoise.Location = new System.Drawing.Point(24, 64);
			this.cmbNoise.Name = "cmbNoise";
			this.cmbNoise.Size = new System.Drawing.Size(184, 21);
			this.cmbNoise.TabIndex = 0;
			this.cmbNoise.SelectedIndexChanged += new System.EventHandler(this.cmbNoise_SelectedIndexChanged);
			// 
			// WV1
			// 
			this.WV1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.WV1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFitShrinkOnly;
			this.WV1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.WV1.DisplayProfile = null;
			this.WV1.Location = new System.Drawing.Point(8, 8);
			this.WV1.Magnifier.BackColor = System.Drawing.Color.White;
			this.WV1.Magnifier.BorderColor = System.Drawing.Color.Black;
			this.WV1.Magnifier.Size = new System.Drawing.Size(100, 100);
			this.WV1.Name = "WV1";
			this.WV1.OutputProfile = null;
			this.WV1.ScrollPosition = new System.Drawing.Point(0, 0);
			this.WV1.ScrollSize = new System.Drawing.Size(0, 0);
			this.WV1.Selection = null;
			this.WV1.Size = new System.Drawing.Size(528, 560);
			this.WV1.TabIndex = 6;
			// 
			// grpScratch
			// 
			this.grpScratch.Location = new System.Drawing.Point(8, 168);
			this.grpScratch.Name = "grpScratch";
			this.grpScratch.Size = new System.Drawing.Size(56, 16);
			this.grpScratch.TabIndex = 5;
			this.grpScratch.TabStop = false;
			this.grpScratch.Text = "Dust and Scratch Removal";
			this.grpScratch.Visible = false;
			// 
			// numBlending
			// 
			this.numBlending.Location = new System.Drawing.Point(152, 120);
			this.numBlending.Name = "numBlending";
			this.numBlending.Size = new System.Drawing.Size(56, 21);
			this.numBlending.TabIndex = 2;
			this.numBlending.Value = new System.Decimal(new int[] {
																	  50,
																	  0,
																	  0,
																	  0});
			this.numBlending.Click += new System.EventHandler(this.numBlending_ValueChanged);
			this.numBlending.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numBlending_KeyUp);
			this.numBlending.ValueChanged += new System.EventHandler(this.numBlending_ValueChanged);
			// 
			// numParticle
			// 
			this.numParticle.Location = new System.Drawing.Point(152, 40);
			this.numParticle.Name = "numParticle";
			this.numParticle.Size = new System.Drawing.Size(56, 21);
			this.numParticle.TabIndex = 1;
			this.numParticle.Value = new System.Decimal(new int[] {
																	  50,
																	  0,
																	  0,
																	  0});
			this.numParticle.Click += new System.EventHandler(this.numParticle_ValueChanged);
			this.numParticle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numParticle_KeyUp);
			this.numParticle.ValueChanged += new System.EventHandler(this.numParticle_ValueChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(32, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Particle Size Filter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numThreshold
			// 
			this.numThreshold.Location = new System.Drawing.Point(152, 80);
			this.numThreshold.Name = "numThreshold";
			this.numThreshold.Size = new System.Drawing.Size(56, 21);
			this.numThreshold.TabIndex = 1;
			this.numThreshold.Value = new System.Decimal(new int[] {
																	   50,
																	   0,
																	   0,
																	   0});
			this.numThreshold.Click += new System.EventHandler(this.numThreshold_ValueChanged);
			this.numThreshold.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numThreshold_KeyUp);
			this.numThreshold.ValueChanged += new System.EventHandler(this.numThreshold_ValueChanged);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(32, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "Threshold";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(32, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 20);
			this.label3.TabIndex = 0;
			this.label3.Text = "Blending";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(712, 544);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnApply.BackgroundImage")));
			this.btnApply.Location = new System.Drawing.Point(640, 544);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(56, 24);
			this.btnApply.TabIndex = 8;
			this.btnApply.Text = "&Preview";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// grpRed
			// 
			this.grpRed.Controls.Add(this.grpScratch);
			this.grpRed.Controls.Add(this.grpSharpBlur);
			this.grpRed.Controls.Add(this.grpNoise);
			this.grpRed.Controls.Add(this.grpEmboss);
			this.grpRed.Location = new System.Drawing.Point(248, 336);
			this.grpRed.Name = "grpRed";
			this.grpRed.Size = new System.Drawing.Size(32, 16);
			this.grpRed.TabIndex = 5;
			this.grpRed.TabStop = false;
			this.grpRed.Text = "Red Eye Removal";
			this.grpRed.Visible = false;
			// 
			// tbRed
			// 
			this.tbRed.BackColor = System.Drawing.Color.Gainsboro;
			this.tbRed.Location = new System.Drawing.Point(8, 56);
			this.tbRed.Maximum = 100;
			this.tbRed.Minimum = 1;
			this.tbRed.Name = "tbRed";
			this.tbRed.Size = new System.Drawing.Size(216, 42);
			this.tbRed.TabIndex = 0;
			this.tbRed.TickFrequency = 2;
			this.tbRed.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbRed.Value = 100;
			this.tbRed.Scroll += new System.EventHandler(this.tbRed_Scroll);
			// 
			// numRed
			// 
			this.numRed.Location = new System.Drawing.Point(88, 112);
			this.numRed.Minimum = new System.Decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.numRed.Name = "numRed";
			this.numRed.Size = new System.Drawing.Size(56, 21);
			this.numRed.TabIndex = 1;
			this.numRed.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.numRed.ValueChanged += new System.EventHandler(this.numRed_ValueChanged);
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(80, 40);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 16);
			this.label9.TabIndex = 2;
			this.label9.Text = "Threshold";
			// 
			// tbRedRange
			// 
			this.tbRedRange.BackColor = System.Drawing.Color.Gainsboro;
			this.tbRedRange.Location = new System.Drawing.Point(8, 168);
			this.tbRedRange.Maximum = 100;
			this.tbRedRange.Minimum = 1;
			this.tbRedRange.Name = "tbRedRange";
			this.tbRedRange.Size = new System.Drawing.Size(216, 42);
			this.tbRedRange.TabIndex = 0;
			this.tbRedRange.TickFrequency = 2;
			this.tbRedRange.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbRedRange.Value = 100;
			this.tbRedRange.Scroll += new System.EventHandler(this.tbRedRange_Scroll);
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Location = new System.Drawing.Point(88, 152);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.TabIndex = 2;
			this.label10.Text = "Range";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabSharpen);
			this.tabControl1.Controls.Add(this.tabBlur);
			this.tabControl1.Controls.Add(this.tabDust);
			this.tabControl1.Controls.Add(this.tabEmboss);
			this.tabControl1.Controls.Add(this.tabAddNoise);
			this.tabControl1.Controls.Add(this.tabRedeye);
			this.tabControl1.Controls.Add(this.tabLevels);
			this.tabControl1.Controls.Add(this.tabSaturation);
			this.tabControl1.Controls.Add(this.tabAutomatic);
			this.tabControl1.Controls.Add(this.tabSepia);
			this.tabControl1.Location = new System.Drawing.Point(544, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 536);
			this.tabControl1.TabIndex = 9;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabSharpen
			// 
			this.tabSharpen.BackColor = System.Drawing.Color.Transparent;
			this.tabSharpen.Controls.Add(this.tbSharpen);
			this.tabSharpen.Controls.Add(this.numSharpen);
			this.tabSharpen.Controls.Add(this.lblSharpen);
			this.tabSharpen.Location = new System.Drawing.Point(4, 22);
			this.tabSharpen.Name = "tabSharpen";
			this.tabSharpen.Size = new System.Drawing.Size(232, 510);
			this.tabSharpen.TabIndex = 0;
			this.tabSharpen.Text = "Sharpen";
			// 
			// tabBlur
			// 
			this.tabBlur.BackColor = System.Drawing.Color.Transparent;
			this.tabBlur.Controls.Add(this.tbBlur);
			this.tabBlur.Controls.Add(this.numBlur);
			this.tabBlur.Controls.Add(this.label11);
			this.tabBlur.Location = new System.Drawing.Point(4, 22);
			this.tabBlur.Name = "tabBlur";
			this.tabBlur.Size = new System.Drawing.Size(232, 510);
			this.tabBlur.TabIndex = 5;
			this.tabBlur.Text = "Blur";
			// 
			// tbBlur
			// 
			this.tbBlur.BackColor = System.Drawing.Color.Gainsboro;
			this.tbBlur.Location = new System.Drawing.Point(8, 56);
			this.tbBlur.Maximum = 100;
			this.tbBlur.Name = "tbBlur";
			this.tbBlur.Size = new System.Drawing.Size(216, 42);
			this.tbBlur.TabIndex = 3;
			this.tbBlur.TickFrequency = 2;
			this.tbBlur.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbBlur.Scroll += new System.EventHandler(this.tbBlur_Scroll);
			// 
			// numBlur
			// 
			this.numBlur.Location = new System.Drawing.Point(88, 104);
			this.numBlur.Name = "numBlur";
			this.numBlur.Size = new System.Drawing.Size(56, 21);
			this.numBlur.TabIndex = 4;
			this.numBlur.Click += new System.EventHandler(this.numBlur_ValueChanged);
			this.numBlur.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numBlur_KeyUp);
			this.numBlur.ValueChanged += new System.EventHandler(this.numBlur_ValueChanged);
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Location = new System.Drawing.Point(72, 40);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(88, 16);
			this.label11.TabIndex = 5;
			this.label11.Text = "Blur Intensity";
			// 
			// tabDust
			// 
			this.tabDust.BackColor = System.Drawing.Color.Transparent;
			this.tabDust.Controls.Add(this.numThreshold);
			this.tabDust.Controls.Add(this.label2);
			this.tabDust.Controls.Add(this.label3);
			this.tabDust.Controls.Add(this.numParticle);
			this.tabDust.Controls.Add(this.numBlending);
			this.tabDust.Controls.Add(this.label1);
			this.tabDust.Location = new System.Drawing.Point(4, 22);
			this.tabDust.Name = "tabDust";
			this.tabDust.Size = new System.Drawing.Size(232, 510);
			this.tabDust.TabIndex = 1;
			this.tabDust.Text = "Dust and Scratch Removal";
			// 
			// tabEmboss
			// 
			this.tabEmboss.BackColor = System.Drawing.Color.Transparent;
			this.tabEmboss.Controls.Add(this.numAngle);
			this.tabEmboss.Controls.Add(this.label4);
			this.tabEmboss.Controls.Add(this.label5);
			this.tabEmboss.Controls.Add(this.numHeight);
			this.tabEmboss.Controls.Add(this.numDepth);
			this.tabEmboss.Controls.Add(this.label6);
			this.tabEmboss.Location = new System.Drawing.Point(4, 22);
			this.tabEmboss.Name = "tabEmboss";
			this.tabEmboss.Size = new System.Drawing.Size(232, 510);
			this.tabEmboss.TabIndex = 2;
			this.tabEmboss.Text = "Emboss";
			// 
			// numAngle
			// 
			this.numAngle.Location = new System.Drawing.Point(152, 40);
			this.numAngle.Maximum = new System.Decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 0});
			this.numAngle.Name = "numAngle";
			this.numAngle.Size = new System.Drawing.Size(56, 21);
			this.numAngle.TabIndex = 6;
			this.numAngle.Value = new System.Decimal(new int[] {
																   45,
																   0,
																   0,
																   0});
			this.numAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numAngle_KeyPress);
			this.numAngle.ValueChanged += new System.EventHandler(this.numAngle_ValueChanged);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(32, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "Angle (degrees)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(32, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.TabIndex = 3;
			this.label5.Text = "Height";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numHeight
			// 
			this.numHeight.Location = new System.Drawing.Point(152, 88);
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(56, 21);
			this.numHeight.TabIndex = 8;
			this.numHeight.Value = new System.Decimal(new int[] {
																	50,
																	0,
																	0,
																	0});
			this.numHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numHeight_KeyPress);
			this.numHeight.ValueChanged += new System.EventHandler(this.numHeight_ValueChanged);
			// 
			// numDepth
			// 
			this.numDepth.Location = new System.Drawing.Point(152, 136);
			this.numDepth.Minimum = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.numDepth.Name = "numDepth";
			this.numDepth.Size = new System.Drawing.Size(56, 21);
			this.numDepth.TabIndex = 7;
			this.numDepth.Value = new System.Decimal(new int[] {
																   50,
																   0,
																   0,
																   0});
			this.numDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numDepth_KeyPress);
			this.numDepth.ValueChanged += new System.EventHandler(this.numDepth_ValueChanged);
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(32, 136);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 20);
			this.label6.TabIndex = 4;
			this.label6.Text = "Depth";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabAddNoise
			// 
			this.tabAddNoise.BackColor = System.Drawing.Color.Transparent;
			this.tabAddNoise.Controls.Add(this.cmbNoise);
			this.tabAddNoise.Controls.Add(this.label8);
			this.tabAddNoise.Controls.Add(this.tbVariance);
			this.tabAddNoise.Controls.Add(this.label7);
			this.tabAddNoise.Location = new System.Drawing.Point(4, 22);
			this.tabAddNoise.Name = "tabAddNoise";
			this.tabAddNoise.Size = new System.Drawing.Size(232, 510);
			this.tabAddNoise.TabIndex = 3;
			this.tabAddNoise.Text = "Add Noise";
			// 
			// tabRedeye
			// 
			this.tabRedeye.BackColor = System.Drawing.Color.Transparent;
			this.tabRedeye.Controls.Add(this.tbRed);
			this.tabRedeye.Controls.Add(this.numRed);
			this.tabRedeye.Controls.Add(this.label9);
			this.tabRedeye.Controls.Add(this.tbRedRange);
			this.tabRedeye.Controls.Add(this.label10);
			this.tabRedeye.Location = new System.Drawing.Point(4, 22);
			this.tabRedeye.Name = "tabRedeye";
			this.tabRedeye.Size = new System.Drawing.Size(232, 510);
			this.tabRedeye.TabIndex = 4;
			this.tabRedeye.Text = "Redeye Removal";
			// 
			// tabLevels
			// 
			this.tabLevels.BackColor = System.Drawing.Color.Transparent;
			this.tabLevels.Controls.Add(this.tbContrast);
			this.tabLevels.Controls.Add(this.label16);
			this.tabLevels.Controls.Add(this.label17);
			this.tabLevels.Controls.Add(this.tbBrightness);
			this.tabLevels.Location = new System.Drawing.Point(4, 22);
			this.tabLevels.Name = "tabLevels";
			this.tabLevels.Size = new System.Drawing.Size(232, 510);
			this.tabLevels.TabIndex = 8;
			this.tabLevels.Text = "Levels";
			// 
			// tbContrast
			// 
			this.tbContrast.BackColor = System.Drawing.Color.Gainsboro;
			this.tbContrast.Location = new System.Drawing.Point(16, 136);
			this.tbContrast.Maximum = 100;
			this.tbContrast.Minimum = -100;
			this.tbContrast.Name = "tbContrast";
			this.tbContrast.Size = new System.Drawing.Size(200, 42);
			this.tbContrast.TabIndex = 1;
			this.tbContrast.TickFrequency = 10;
			this.tbContrast.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbContrast.ValueChanged += new System.EventHandler(this.tbContrast_ValueChanged);
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Location = new System.Drawing.Point(88, 120);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 16);
			this.label16.TabIndex = 0;
			this.label16.Text = "Contrast";
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Location = new System.Drawing.Point(88, 40);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(72, 16);
			this.label17.TabIndex = 0;
			this.label17.Text = "Brightness";
			// 
			// tbBrightness
			// 
			this.tbBrightness.BackColor = System.Drawing.Color.Gainsboro;
			this.tbBrightness.Location = new System.Drawing.Point(16, 56);
			this.tbBrightness.Maximum = 100;
			this.tbBrightness.Minimum = -100;
			this.tbBrightness.Name = "tbBrightness";
			this.tbBrightness.Size = new System.Drawing.Size(200, 42);
			this.tbBrightness.TabIndex = 1;
			this.tbBrightness.TickFrequency = 10;
			this.tbBrightness.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbBrightness.ValueChanged += new System.EventHandler(this.tbContrast_ValueChanged);
			// 
			// tabSaturation
			// 
			this.tabSaturation.BackColor = System.Drawing.Color.Transparent;
			this.tabSaturation.Controls.Add(this.numSat);
			this.tabSaturation.Controls.Add(this.label18);
			this.tabSaturation.Controls.Add(this.tbSaturation);
			this.tabSaturation.Location = new System.Drawing.Point(4, 22);
			this.tabSaturation.Name = "tabSaturation";
			this.tabSaturation.Size = new System.Drawing.Size(232, 510);
			this.tabSaturation.TabIndex = 9;
			this.tabSaturation.Text = "Saturation";
			// 
			// numSat
			// 
			this.numSat.Location = new System.Drawing.Point(80, 112);
			this.numSat.Maximum = new System.Decimal(new int[] {
																   300,
																   0,
																   0,
																   0});
			this.numSat.Name = "numSat";
			this.numSat.ReadOnly = true;
			this.numSat.Size = new System.Drawing.Size(64, 21);
			this.numSat.TabIndex = 5;
			this.numSat.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.Color.Transparent;
			this.label18.Location = new System.Drawing.Point(80, 48);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(100, 16);
			this.label18.TabIndex = 2;
			this.label18.Text = "Saturation (%)";
			// 
			// tbSaturation
			// 
			this.tbSaturation.BackColor = System.Drawing.Color.Gainsboro;
			this.tbSaturation.LargeChange = 10;
			this.tbSaturation.Location = new System.Drawing.Point(8, 64);
			this.tbSaturation.Maximum = 300;
			this.tbSaturation.Name = "tbSaturation";
			this.tbSaturation.Size = new System.Drawing.Size(216, 42);
			this.tbSaturation.TabIndex = 3;
			this.tbSaturation.TickFrequency = 10;
			this.tbSaturation.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.tbSaturation.Value = 100;
			this.tbSaturation.ValueChanged += new System.EventHandler(this.tbSaturation_ValueChanged);
			// 
			// tabAutomatic
			// 
			this.tabAutomatic.BackColor = System.Drawing.Color.Transparent;
			this.tabAutomatic.Controls.Add(this.radColor);
			this.tabAutomatic.Controls.Add(this.radContrast);
			this.tabAutomatic.Controls.Add(this.radLevels);
			this.tabAutomatic.Location = new System.Drawing.Point(4, 22);
			this.tabAutomatic.Name = "tabAutomatic";
			this.tabAutomatic.Size = new System.Drawing.Size(232, 510);
			this.tabAutomatic.TabIndex = 6;
			this.tabAutomatic.Text = "Automatic Adjustments";
			// 
			// radColor
			// 
			this.radColor.BackColor = System.Drawing.Color.Transparent;
			this.radColor.Checked = true;
			this.radColor.Location = new System.Drawing.Point(32, 40);
			this.radColor.Name = "radColor";
			this.radColor.Size = new System.Drawing.Size(192, 24);
			this.radColor.TabIndex = 1;
			this.radColor.TabStop = true;
			this.radColor.Text = "Auto Colour";
			this.radColor.CheckedChanged += new System.EventHandler(this.radColor_CheckedChanged);
			// 
			// radContrast
			// 
			this.radContrast.BackColor = System.Drawing.Color.Transparent;
			this.radContrast.Location = new System.Drawing.Point(32, 72);
			this.radContrast.Name = "radContrast";
			this.radContrast.TabIndex = 1;
			this.radContrast.Text = "Auto Contrast";
			this.radContrast.CheckedChanged += new System.EventHandler(this.radContrast_CheckedChanged);
			// 
			// radLevels
			// 
			this.radLevels.BackColor = System.Drawing.Color.Transparent;
			this.radLevels.Location = new System.Drawing.Point(32, 104);
			this.radLevels.Name = "radLevels";
			this.radLevels.TabIndex = 1;
			this.radLevels.Text = "Auto Levels";
			this.radLevels.CheckedChanged += new System.EventHandler(this.radLevels_CheckedChanged);
			// 
			// tabSepia
			// 
			this.tabSepia.BackColor = System.Drawing.Color.Transparent;
			this.tabSepia.Controls.Add(this.groupBox1);
			this.tabSepia.Location = new System.Drawing.Point(4, 22);
			this.tabSepia.Name = "tabSepia";
			this.tabSepia.Size = new System.Drawing.Size(232, 510);
			this.tabSepia.TabIndex = 7;
			this.tabSepia.Text = "Sepia";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Controls.Add(this.radioButton4);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Location = new System.Drawing.Point(32, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(168, 80);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Colour";
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Tan;
			this.label12.Location = new System.Drawing.Point(8, 48);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(32, 24);
			this.label12.TabIndex = 2;
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(16, 24);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(16, 24);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(56, 24);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(16, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(96, 24);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(16, 24);
			this.radioButton3.TabIndex = 1;
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// radioButton4
			// 
			this.radioButton4.Location = new System.Drawing.Point(136, 24);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(16, 24);
			this.radioButton4.TabIndex = 1;
			this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(106)), ((System.Byte)(82)));
			this.label13.Location = new System.Drawing.Point(48, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(32, 24);
			this.label13.TabIndex = 2;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.BurlyWood;
			this.label14.Location = new System.Drawing.Point(88, 48);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 24);
			this.label14.TabIndex = 2;
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.LightSlateGray;
			this.label15.Location = new System.Drawing.Point(128, 48);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(32, 24);
			this.label15.TabIndex = 2;
			// 
			// sharpenBlurDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.WV1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpRed);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 250);
			this.Name = "sharpenBlurDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<From Contructor>";
			this.Load += new System.EventHandler(this.sharpenBlurDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.tbSharpen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSharpen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbVariance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBlending)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numParticle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
			this.grpRed.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRedRange)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabSharpen.ResumeLayout(false);
			this.tabBlur.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbBlur)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBlur)).EndInit();
			this.tabDust.ResumeLayout(false);
			this.tabEmboss.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
			this.tabAddNoise.ResumeLayout(false);
			this.tabRedeye.ResumeLayout(false);
			this.tabLevels.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbContrast)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBrightness)).EndInit();
			this.tabSaturation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numSat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).EndInit();
			this.tabAutomatic.ResumeLayout(false);
			this.tabSepia.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Copies the slider into the numeric box; that assignment raises numSharpen_ValueChanged
		/// in turn.
		/// </summary>
		private void tbSharpen_ValueChanged(object sender, System.EventArgs e)
		{
			this.numSharpen.Value = (decimal) this.tbSharpen.Value;
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Pushes the typed or clicked value back to the slider and re-enables Preview. The numeric
		/// box has the default 0 to 100 range, which matches the slider's range.
		/// </summary>
		private void numSharpen_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numSharpen.Value > this.tbSharpen.Minimum | this.numSharpen.Value < this.tbSharpen.Maximum)
			{
				this.tbSharpen.Value = (int) this.numSharpen.Value;
				btnApply.Enabled = true;
			}
		}

		private void cmbNoise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void tbVariance_Scroll(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numParticle_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numThreshold_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numBlending_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numAngle_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numHeight_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void numDepth_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}
		/// <summary>
		/// True when the Sepia tab is selected, meaning the tint command comes from getSepia rather
		/// than getCom.
		/// </summary>
		public bool isSepia()
		{
			if(this.tabControl1.SelectedTab == this.tabSepia)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// The checks run in order, so if more than one button were checked the last one would win.
		/// With none checked, sepiaColor keeps its previous colour, which starts as Beige.
		/// </summary>
		public ImageCommand getSepia()
		{
            
			if(radioButton1.Checked == true)
			{
				sepiaColor = label12.BackColor;
			}
			if(radioButton2.Checked == true)
			{
				sepiaColor = label13.BackColor;
			}
			if(radioButton3.Checked == true)
			{
				sepiaColor = label14.BackColor;
			}
			if(radioButton4.Checked == true)
			{
				sepiaColor = label15.BackColor;
			}
			return new TintGrayscaleCommand(sepiaColor);
		}
       
        /// <summary>
        /// Builds a new command from the controls' current values, not the instance used by the
        /// last preview.
        /// </summary>
        public ImageRegionCommand getCom()
		{
			return getCommand();
		}

		/// <summary>
		/// btnOk already carries DialogResult.OK, so hiding the form is enough to let a modal show
		/// return OK.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Does nothing when the selected tab was disabled in Load because of the image's pixel
		/// format.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if(tabControl1.SelectedTab.Enabled)
			{
			try
			{
				// Restarting from the kept original means each preview shows only the current
				// settings, not the sum of earlier previews.
				WV1.Image = (AtalaImage)image.Clone();
				this.Cursor = Cursors.WaitCursor;
				myPF.setText("Applying Filter");
				ImageCommand myC;
				if(this.tabControl1.SelectedTab == this.tabSepia)
				{


					myC = getSepia();
                    myC.Progress = new ProgressEventHandler(Applying);
					// The tint command works on grayscale, so the image is converted to 8-bit
					// grayscale first; the tinted preview therefore loses the original colour.
					WV1.Image = WV1.Image.GetChangedPixelFormat(PixelFormat.Pixel8bppGrayscale);
					WV1.Image = myC.ApplyToImage(WV1.Image);
				}
				else
				{
					myC = getCommand();
					// A null command comes from the Sepia index or a construction error, which was
					// already reported. The cursor and progress form are reset before returning.
					if(myC == null)
					{
						this.Cursor = Cursors.Default;
						myPF.Hide();
						return;
					}
                    myC.Progress = new ProgressEventHandler(Applying);
					WV1.Image = myC.ApplyToImage(WV1.Image);
				}
				// Preview stays disabled until some control handler enables it again.
				btnApply.Enabled = false;
				this.Cursor = Cursors.Arrow;
			}
			catch(Atalasoft.Imaging.IncompatiblePixelFormatException ex)
			{
				// Only pixel-format errors are caught here; the message suggests raising the
				// colour depth and includes the exception text.
				MessageBox.Show(string.Format("Incompatible color depth, please increase image colour depth (i.e. 24bit RGB) and try again.:\n{0}", ex), "Incompatible Pixel Format", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				this.Cursor = Cursors.Default;
				myPF.Hide();
			}
			}
		}

		/// <summary>
		/// Progress callback for commands. It updates the bar and hides the form once Current
		/// reaches Total.
		/// </summary>
		private void Applying(Object sender, Atalasoft.Imaging.ProgressEventArgs e )
		{
			myPF.setPB(e.Current, e.Total);
			if(e.Current == e.Total)
			{
				myPF.Hide();
			}
		}

		/// <summary>
		/// Setting numRed raises numRed_ValueChanged, which writes the same value back to tbRed and
		/// enables Preview.
		/// </summary>
		private void tbRed_Scroll(object sender, System.EventArgs e)
		{
			this.numRed.Value = (decimal) this.tbRed.Value;
		}

		/// <summary>
		/// Both controls span 1 to 100, so this range check passes for any value numRed accepts.
		/// </summary>
		private void numRed_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numRed.Value >= this.tbRed.Minimum & this.numRed.Value <= this.tbRed.Maximum)
			{
				this.tbRed.Value = (int) numRed.Value;
				btnApply.Enabled = true; 
			}
		}

		/// <summary>
		/// Calls the value handler with null arguments; the handler does not read its arguments.
		/// </summary>
		private void numSharpen_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			numSharpen_ValueChanged(this, null);
		}

		private void tbRedRange_Scroll(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Runs on each key release so typing in the box enables Preview, even before the typed
		/// value is committed.
		/// </summary>
		private void numParticle_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numParticle_ValueChanged(this, null);
		}

		private void numThreshold_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numThreshold_ValueChanged(this, null);
		}

		private void numBlending_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numBlending_ValueChanged(this, null);
		}

		/// <summary>
		/// Same pairing as the sharpen controls: the slider sets the numeric box, whose handler
		/// writes the value back to the slider.
		/// </summary>
		private void tbBlur_Scroll(object sender, System.EventArgs e)
		{
			this.numBlur.Value = (decimal) this.tbBlur.Value;
			btnApply.Enabled = true;
		}

		private void numBlur_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numBlur.Value < this.tbBlur.Maximum | this.numBlur.Value> this.tbBlur.Minimum)
			{
				this.tbBlur.Value = (int) this.numBlur.Value;
				btnApply.Enabled = true;
			}
		}

		private void numBlur_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numBlur_ValueChanged(this, null);
		}

		/// <summary>
		/// Disabled tabs also disable OK, so a format that cannot take the filter cannot be
		/// accepted. Indices outside 0 to 9 leave the title unchanged.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tabControl1.SelectedTab.Enabled == false)
			{
				btnOk.Enabled = false;
				btnApply.Enabled = false;
			}
			else if(tabControl1.SelectedTab.Enabled == true)
			{
				btnOk.Enabled = true;
				btnApply.Enabled = true;
			}
			switch(tabControl1.SelectedIndex)
			{
				case 0:
					this.Text = "Sharpen";
					break;
				case 1:
					this.Text = "Blur";
					break;
				case 2:
					this.Text ="Remove Dust and Scratches";
					break;
				case 3:
					this.Text ="Emboss";
					break;
				case 4:
					this.Text ="Add Noise";
					break;
				case 5:
					this.Text ="Redeye Removal";
					break;
				case 6:
					this.Text ="Brightness and Contrast";
					break;
				case 7:
					this.Text ="Saturation";
					break;
				case 8:
					this.Text ="Automatic Adjustment";
					break;
				case 9:
					this.Text ="Sepia";
					break;

			}
		}

		private void radContrast_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void radColor_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void radLevels_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void numAngle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void numHeight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void numDepth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			btnApply.Enabled = true; 
		}

		/// <summary>
		/// Disables features by the viewer image's pixel format. Grayscale images lose Auto Colour,
		/// and Auto Contrast becomes the default. Indexed 1, 4 and 8-bit images lose Noise, Redeye,
		/// Automatic and Saturation. 32-bit BGRA loses Redeye and Automatic.
		/// </summary>
		private void sharpenBlurDialog_Load(object sender, System.EventArgs e)
		{
			// Ensures a noise type is selected even when the dialog did not open on the noise tab.
			this.cmbNoise.SelectedIndex = 0;
			if(this.WV1.Image.PixelFormat == PixelFormat.Pixel16bppGrayscale | this.WV1.Image.PixelFormat == PixelFormat.Pixel8bppGrayscale)
			{
				this.radColor.Enabled = false;
				this.radColor.Checked = false;
				this.radColor.Text = this.radColor.Text + " - Incompatible color format";
				this.radContrast.Checked = true;
			}
			if(this.WV1.Image.PixelFormat == PixelFormat.Pixel1bppIndexed | this.WV1.Image.PixelFormat == PixelFormat.Pixel4bppIndexed | this.WV1.Image.PixelFormat == PixelFormat.Pixel8bppIndexed)
			{
				this.tabAddNoise.Enabled = false;
				this.tabRedeye.Enabled = false;
				this.tabAutomatic.Enabled = false;
				this.tabSaturation.Enabled = false;
			}
			if(this.WV1.Image.PixelFormat == PixelFormat.Pixel32bppBgra)
			{
				this.tabRedeye.Enabled = false;
				this.tabAutomatic.Enabled = false;
			}
			// The tab chosen in the constructor raised no SelectedIndexChanged (no handle yet), so
			// the title and the OK/Preview state are set for it here.
			tabControl1_SelectedIndexChanged(this, null);
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true; 
		}

		/// <summary>
		/// Shared by both the brightness and the contrast sliders, as wired in InitializeComponent.
		/// </summary>
		private void tbContrast_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void tbSaturation_ValueChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
			// numSat is read-only and its maximum of 300 matches the slider's, so every slider
			// value fits.
			this.numSat.Value = (decimal)this.tbSaturation.Value;
		}
	}
}
