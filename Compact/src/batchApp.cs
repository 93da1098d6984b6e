/*
 * Runs a window that batch renames or converts image files. The user picks a folder, and its image
 * files fill the left list. The user then moves chosen files into the right list; their order
 * there sets the numbering and the page order. START launches fncConvert, fncRename or
 * fncRenameAdv on a new thread. Each walks the right list, logs to a progressMonitor, steps pb1
 * and sends control changes to the window thread through onWindow. The shared working flag, copied
 * onto the owner form, keeps the folder watcher from refilling the lists mid-job. Combine writes
 * every chosen image as a page of one temporary TIFF, then copies that file out or wraps it in a
 * PDF.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Metadata;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Channels;


namespace Compact
{
	public class batchApp : BaseForm
	{
		#region designer stuff
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.FolderBrowserDialog fbd1;
		private System.Windows.Forms.Button btnDirectory;
		/// <summary>
		/// Folder being browsed, set only by btnDirectory_Click together with the watcher's path.
		/// It stays null until a folder is picked, which chkDir_CheckedChanged tests for.
		/// </summary>
		private string sFolder;
		/// <summary>
		/// Target folder for every job; each output path is built as outputDir + "\\" + name. It
		/// follows sFolder while chkDir is ticked, or takes the folder picked with btnOutput.
		/// </summary>
		private string outputDir;
		/// <summary>
		/// Output extension including its dot, set only by cmbOutput_SelectedIndexChanged, so it
		/// starts as ".bmp" once the constructor selects the first format.
		/// </summary>
		private string ext;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnAddAll;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.ListView lvwFiles;
		private System.Windows.Forms.ListView lvwSelect;
		private System.Windows.Forms.StatusBar stat;
		private System.Windows.Forms.StatusBarPanel stbPanel1;
		private System.Windows.Forms.StatusBarPanel stbPanel2;
		private System.Windows.Forms.StatusBarPanel stbPanel3;
		private System.Windows.Forms.ProgressBar pb1;
		private CustomTabControl tabControl1;
		private System.Windows.Forms.TabPage tabConvert;
		private System.Windows.Forms.Label lbl1;
		private System.Windows.Forms.Label lblOutput;
		private System.Windows.Forms.CheckBox chkDir;
		private System.Windows.Forms.Button btnOutput;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ComboBox cmbOutput;
		private System.Windows.Forms.ComboBox cmbInput;
		private System.Windows.Forms.CheckBox chkOverwrite;
		private System.Windows.Forms.CheckBox chkKeep;

		private System.Windows.Forms.GroupBox grpTiffOp;
		private System.Windows.Forms.GroupBox grpBmpOp;
		private System.Windows.Forms.GroupBox grpJpegOp;
		private System.Windows.Forms.ComboBox cmbTiff;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TrackBar tbQual;
		private System.Windows.Forms.NumericUpDown numTrack;
		private System.Windows.Forms.GroupBox grpGifOp;
		private System.Windows.Forms.PictureBox picPreview;
		private System.Windows.Forms.CheckBox chkInterlaced;
        private System.Windows.Forms.GroupBox grpPdf;
		private System.Windows.Forms.NumericUpDown numPdf;
		private System.Windows.Forms.TrackBar tbPdf;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox chkBnW;
        private System.IO.FileSystemWatcher fsw1;
		private progressMonitor myMon;
		private System.Windows.Forms.CheckBox chkGray;
		private System.Windows.Forms.ComboBox cmbPdfComp;
        private IAForm myIaForm;
		private System.Windows.Forms.CheckBox chkInvert;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkCombine;
		private System.Windows.Forms.SaveFileDialog SFD1;
		private System.Windows.Forms.CheckBox chkRename2Keep;
		private System.Windows.Forms.TabPage tabRename;
		private System.Windows.Forms.CheckBox chkOpenPDF;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;

		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.CheckBox chkPreview;
		private CustomTabControl tabCtrlRename;
		private System.Windows.Forms.TabPage tabSimple;
		private System.Windows.Forms.TabPage tabAdvanced;
		private System.Windows.Forms.TextBox txtPreview;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox chkRenameStart;
		private System.Windows.Forms.NumericUpDown numStart;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox chkFilename;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox chkEndWith;
		private System.Windows.Forms.NumericUpDown numEnds;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtAdvRename;
		private System.Windows.Forms.NumericUpDown numAdvStart;
		private System.Windows.Forms.NumericUpDown numAdvDigits;
		private System.Windows.Forms.TextBox txtAdvPreview;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Button button1;
		#endregion
		CompactLibrary CL = new CompactLibrary();
		/// <summary>
		/// BnW is true while the chosen TIFF or PDF compression needs a 1-bit image; the conversion
		/// paths then tick chkBnW. msg50 is cleared when a listing hits the 500-file cap. working
		/// is true while a job loops and makes populateFileView and the watcher handlers return
		/// early.
		/// </summary>
		bool BnW = false, msg50 = true, working;
		/// <summary>
		/// A single workspace that fncConvert reuses for every file, opening each in turn; its
		/// images are cleared at the start of each run.
		/// </summary>
		Workspace convWork = new Workspace();
		/// <summary>
		/// Progress window shown only while Combine encodes the PDF, and updated by Saving.
		/// </summary>
		ProgressForm myPF = new ProgressForm();

		public batchApp(IAForm owner, bool convert)
		{
			InitializeComponent();
			myIaForm = owner;
			
			// Each list gets a zero-width first column that holds the directory, plus a visible
			// name column. Every job rebuilds a full path as SubItems[0] + "\\" + SubItems[1].
			lvwFiles.Clear();
			lvwFiles.Columns.Add("fullDir", 0, HorizontalAlignment.Left);
			lvwFiles.Columns.Add("Name", (lvwFiles.Width - 4), HorizontalAlignment.Left);
			lvwSelect.Clear();
			lvwSelect.Columns.Add("fullDir", 0, HorizontalAlignment.Left);
			lvwSelect.Columns.Add("Name", (lvwSelect.Width - 4), HorizontalAlignment.Left);

			// Index 6 is "All Image Files", which chooseFiles turns into "*.*". cmbInput is still
			// disabled here, so its change handler does not try to list a folder that has not been
			// chosen.
			cmbInput.SelectedIndex = 6;
			// Selecting the first format fires cmbOutput_SelectedIndexChanged, which sets ext to
			// ".bmp" and shows the bitmap options group.
			cmbOutput.SelectedIndex = 0;
			cmbTiff.SelectedIndex = 0;
			cmbPdfComp.SelectedIndex = 0;

			// Opened for renaming, the window starts on the Rename tab; otherwise it stays on
			// Convert, the designer's default.
			if(!convert){
				tabControl1.SelectedTab = tabRename;
			}

			label15.Text = string.Format("Use <number> to represent an incremental number, starting at the value in the box above.\n" + 
										"Use the 'Digits' box to denote the number of preceding zeros added to lower numbers, i.e:\n" +
										"'2' will represent 1 as '01'\n" +
										"'4' will represent 1 as '0001'\n" + 
										"Use <original> to represent the original file name\n" + 
										"Any other text entered in the text box will be added to the filename.");
			// Fills the advanced preview from the default pattern. With start 0 and digits 1,
			// "<original>-filenumber-<number>" shows as "Sample-filenumber-0".
			Advpreview();

			// The Lite edition loses the last output entry, PDF. Indices 0 to 5 are unchanged, so
			// the switches on cmbOutput still match.
			if(myIaForm.IAver == Licensing.version.Lite){
				cmbOutput.Items.RemoveAt(cmbOutput.Items.Count - 1);
			}
		}

		#region windows form designer generated code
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


		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(batchApp));
			this.lvwFiles = new System.Windows.Forms.ListView();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnAddAll = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.lvwSelect = new System.Windows.Forms.ListView();
			this.btnDirectory = new System.Windows.Forms.Button();
			this.lblAddress = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.fbd1 = new System.Windows.Forms.FolderBrowserDialog();
			this.btnStart = new System.Windows.Forms.Button();
			this.stat = new System.Windows.Forms.StatusBar();
			this.stbPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.stbPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.stbPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.pb1 = new System.Windows.Forms.ProgressBar();
			this.tabControl1 = new Compact.CustomTabControl();
			this.tabConvert = new System.Windows.Forms.TabPage();
			this.chkCombine = new System.Windows.Forms.CheckBox();
			this.chkInvert = new System.Windows.Forms.CheckBox();
			this.chkGray = new System.Windows.Forms.CheckBox();
			this.chkBnW = new System.Windows.Forms.CheckBox();
			this.chkKeep = new System.Windows.Forms.CheckBox();
			this.chkOverwrite = new System.Windows.Forms.CheckBox();
			this.cmbOutput = new System.Windows.Forms.ComboBox();
			this.grpBmpOp = new System.Windows.Forms.GroupBox();
			this.grpGifOp = new System.Windows.Forms.GroupBox();
			this.chkInterlaced = new System.Windows.Forms.CheckBox();
			this.grpPdf = new System.Windows.Forms.GroupBox();
			this.chkOpenPDF = new System.Windows.Forms.CheckBox();
			this.numPdf = new System.Windows.Forms.NumericUpDown();
			this.tbPdf = new System.Windows.Forms.TrackBar();
			this.label6 = new System.Windows.Forms.Label();
			this.cmbPdfComp = new System.Windows.Forms.ComboBox();
			this.grpTiffOp = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbTiff = new System.Windows.Forms.ComboBox();
			this.grpJpegOp = new System.Windows.Forms.GroupBox();
			this.numTrack = new System.Windows.Forms.NumericUpDown();
			this.tbQual = new System.Windows.Forms.TrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.tabRename = new System.Windows.Forms.TabPage();
			this.tabCtrlRename = new Compact.CustomTabControl();
			this.tabSimple = new System.Windows.Forms.TabPage();
			this.txtPreview = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label16 = new System.Windows.Forms.Label();
			this.chkRenameStart = new System.Windows.Forms.CheckBox();
			this.numStart = new System.Windows.Forms.NumericUpDown();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.chkFilename = new System.Windows.Forms.CheckBox();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.chkEndWith = new System.Windows.Forms.CheckBox();
			this.numEnds = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.tabAdvanced = new System.Windows.Forms.TabPage();
			this.txtAdvPreview = new System.Windows.Forms.TextBox();
			this.txtAdvRename = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.numAdvStart = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.numAdvDigits = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.chkRename2Keep = new System.Windows.Forms.CheckBox();
			this.lbl1 = new System.Windows.Forms.Label();
			this.lblOutput = new System.Windows.Forms.Label();
			this.chkDir = new System.Windows.Forms.CheckBox();
			this.btnOutput = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmbInput = new System.Windows.Forms.ComboBox();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.fsw1 = new System.IO.FileSystemWatcher();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.SFD1 = new System.Windows.Forms.SaveFileDialog();
			this.lblCount = new System.Windows.Forms.Label();
			this.chkPreview = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel3)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabConvert.SuspendLayout();
			this.grpGifOp.SuspendLayout();
			this.grpPdf.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPdf)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPdf)).BeginInit();
			this.grpTiffOp.SuspendLayout();
			this.grpJpegOp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTrack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbQual)).BeginInit();
			this.tabRename.SuspendLayout();
			this.tabCtrlRename.SuspendLayout();
			this.tabSimple.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnds)).BeginInit();
			this.tabAdvanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAdvStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAdvDigits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fsw1)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwFiles
			// 
			this.lvwFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwFiles.AutoArrange = false;
			this.lvwFiles.FullRowSelect = true;
			this.lvwFiles.HideSelection = false;
			this.lvwFiles.Location = new System.Drawing.Point(8, 48);
			this.lvwFiles.Name = "lvwFiles";
			this.lvwFiles.Size = new System.Drawing.Size(192, 248);
			this.lvwFiles.TabIndex = 0;
			this.toolTip1.SetToolTip(this.lvwFiles, "Files in selected directory");
			this.lvwFiles.View = System.Windows.Forms.View.Details;
			this.lvwFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvw_KeyDown);
			this.lvwFiles.ItemActivate += new System.EventHandler(this.btnAdd_Click);
			this.lvwFiles.SelectedIndexChanged += new System.EventHandler(this.lvwFiles_SelectedIndexChanged);
			// 
			// btnClear
			// 
			this.btnClear.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnClear.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnClear.Location = new System.Drawing.Point(8, 16);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(56, 32);
			this.btnClear.TabIndex = 1;
			this.btnClear.Text = "Remove All";
			this.toolTip1.SetToolTip(this.btnClear, "Remove all files");
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnRemove.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnRemove.Location = new System.Drawing.Point(8, 56);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(56, 24);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "Remove";
			this.toolTip1.SetToolTip(this.btnRemove, "Remove selected files");
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAdd.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnAdd.Location = new System.Drawing.Point(8, 88);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(56, 24);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.toolTip1.SetToolTip(this.btnAdd, "Add selected files");
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnAddAll
			// 
			this.btnAddAll.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAddAll.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnAddAll.Location = new System.Drawing.Point(8, 120);
			this.btnAddAll.Name = "btnAddAll";
			this.btnAddAll.Size = new System.Drawing.Size(56, 32);
			this.btnAddAll.TabIndex = 4;
			this.btnAddAll.Text = "Add All";
			this.toolTip1.SetToolTip(this.btnAddAll, "Add all files");
			this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.btnDown);
			this.groupBox1.Controls.Add(this.btnUp);
			this.groupBox1.Controls.Add(this.btnClear);
			this.groupBox1.Controls.Add(this.btnAddAll);
			this.groupBox1.Controls.Add(this.btnRemove);
			this.groupBox1.Controls.Add(this.btnAdd);
			this.groupBox1.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.groupBox1.Location = new System.Drawing.Point(200, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(72, 248);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// btnDown
			// 
			this.btnDown.BackColor = System.Drawing.SystemColors.Control;
			this.btnDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDown.BackgroundImage")));
			this.btnDown.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnDown.Location = new System.Drawing.Point(8, 208);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(56, 32);
			this.btnDown.TabIndex = 6;
			this.btnDown.Text = "Move Down";
			this.toolTip1.SetToolTip(this.btnDown, "Move item one place down list");
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.BackColor = System.Drawing.SystemColors.Control;
			this.btnUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUp.BackgroundImage")));
			this.btnUp.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.btnUp.Location = new System.Drawing.Point(8, 168);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(56, 32);
			this.btnUp.TabIndex = 5;
			this.btnUp.Text = "Move Up";
			this.toolTip1.SetToolTip(this.btnUp, "Move item one place up list");
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// lvwSelect
			// 
			this.lvwSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwSelect.AutoArrange = false;
			this.lvwSelect.FullRowSelect = true;
			this.lvwSelect.Location = new System.Drawing.Point(272, 24);
			this.lvwSelect.Name = "lvwSelect";
			this.lvwSelect.Size = new System.Drawing.Size(200, 496);
			this.lvwSelect.TabIndex = 6;
			this.toolTip1.SetToolTip(this.lvwSelect, "Selected files");
			this.lvwSelect.View = System.Windows.Forms.View.Details;
			this.lvwSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvw_KeyDown);
			this.lvwSelect.ItemActivate += new System.EventHandler(this.btnRemove_Click);
			this.lvwSelect.SelectedIndexChanged += new System.EventHandler(this.lvwSelect_SelectedIndexChanged);
			// 
			// btnDirectory
			// 
			this.btnDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnDirectory.BackColor = System.Drawing.Color.Red;
			this.btnDirectory.Image = ((System.Drawing.Image)(resources.GetObject("btnDirectory.Image")));
			this.btnDirectory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDirectory.Location = new System.Drawing.Point(8, 0);
			this.btnDirectory.Name = "btnDirectory";
			this.btnDirectory.Size = new System.Drawing.Size(192, 24);
			this.btnDirectory.TabIndex = 7;
			this.btnDirectory.Text = "Select Directory";
			this.toolTip1.SetToolTip(this.btnDirectory, "Select directory to pick files from");
			this.btnDirectory.Click += new System.EventHandler(this.btnDirectory_Click);
			// 
			// lblAddress
			// 
			this.lblAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblAddress.BackColor = System.Drawing.Color.Transparent;
			this.lblAddress.Location = new System.Drawing.Point(8, 296);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(192, 16);
			this.lblAddress.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(312, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 24);
			this.label2.TabIndex = 10;
			this.label2.Text = "Files to Rename/Convert";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btnStart
			// 
			this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStart.BackColor = System.Drawing.Color.Lime;
			this.btnStart.Location = new System.Drawing.Point(272, 520);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(200, 24);
			this.btnStart.TabIndex = 11;
			this.btnStart.Text = "START";
			this.toolTip1.SetToolTip(this.btnStart, "start Renaming/Converting");
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// stat
			// 
			this.stat.Location = new System.Drawing.Point(0, 551);
			this.stat.Name = "stat";
			this.stat.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					this.stbPanel1,
																					this.stbPanel2,
																					this.stbPanel3});
			this.stat.ShowPanels = true;
			this.stat.Size = new System.Drawing.Size(792, 22);
			this.stat.TabIndex = 13;
			this.stat.Text = "statusBar1";
			// 
			// stbPanel1
			// 
			this.stbPanel1.Text = "-";
			this.stbPanel1.Width = 200;
			// 
			// stbPanel2
			// 
			this.stbPanel2.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.stbPanel2.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.stbPanel2.Text = "-";
			this.stbPanel2.Width = 300;
			// 
			// stbPanel3
			// 
			this.stbPanel3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.stbPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.stbPanel3.Text = "-";
			this.stbPanel3.Width = 276;
			// 
			// pb1
			// 
			this.pb1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pb1.Location = new System.Drawing.Point(208, 556);
			this.pb1.Maximum = 10;
			this.pb1.Name = "pb1";
			this.pb1.Size = new System.Drawing.Size(288, 16);
			this.pb1.Step = 1;
			this.pb1.TabIndex = 14;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabConvert);
			this.tabControl1.Controls.Add(this.tabRename);
			this.tabControl1.Location = new System.Drawing.Point(480, 232);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(304, 312);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabControl1.TabIndex = 15;
			this.toolTip1.SetToolTip(this.tabControl1, "Rename Options");
			// 
			// tabConvert
			// 
			this.tabConvert.BackColor = System.Drawing.Color.Transparent;
			this.tabConvert.Controls.Add(this.chkCombine);
			this.tabConvert.Controls.Add(this.chkInvert);
			this.tabConvert.Controls.Add(this.chkGray);
			this.tabConvert.Controls.Add(this.chkBnW);
			this.tabConvert.Controls.Add(this.chkKeep);
			this.tabConvert.Controls.Add(this.chkOverwrite);
			this.tabConvert.Controls.Add(this.cmbOutput);
			this.tabConvert.Controls.Add(this.grpBmpOp);
			this.tabConvert.Controls.Add(this.grpGifOp);
			this.tabConvert.Controls.Add(this.grpPdf);
			this.tabConvert.Controls.Add(this.grpTiffOp);
			this.tabConvert.Controls.Add(this.grpJpegOp);
			this.tabConvert.Location = new System.Drawing.Point(4, 22);
			this.tabConvert.Name = "tabConvert";
			this.tabConvert.Size = new System.Drawing.Size(296, 286);
			this.tabConvert.TabIndex = 1;
			this.tabConvert.Text = "Convert";
			this.tabConvert.ToolTipText = "Convert Options";
			// 
			// chkCombine
			// 
			this.chkCombine.Enabled = false;
			this.chkCombine.Location = new System.Drawing.Point(192, 104);
			this.chkCombine.Name = "chkCombine";
			this.chkCombine.Size = new System.Drawing.Size(88, 16);
			this.chkCombine.TabIndex = 21;
			this.chkCombine.Text = "Combine";
			this.chkCombine.CheckedChanged += new System.EventHandler(this.chkCombine_CheckedChanged);
			// 
			// chkInvert
			// 
			this.chkInvert.Location = new System.Drawing.Point(192, 128);
			this.chkInvert.Name = "chkInvert";
			this.chkInvert.Size = new System.Drawing.Size(80, 16);
			this.chkInvert.TabIndex = 7;
			this.chkInvert.Text = "Invert";
			this.toolTip1.SetToolTip(this.chkInvert, "Invert the Image");
			// 
			// chkGray
			// 
			this.chkGray.Location = new System.Drawing.Point(192, 152);
			this.chkGray.Name = "chkGray";
			this.chkGray.Size = new System.Drawing.Size(88, 16);
			this.chkGray.TabIndex = 6;
			this.chkGray.Text = "grayscale";
			this.toolTip1.SetToolTip(this.chkGray, "Convert eh image to grayscale");
			// 
			// chkBnW
			// 
			this.chkBnW.Location = new System.Drawing.Point(192, 176);
			this.chkBnW.Name = "chkBnW";
			this.chkBnW.Size = new System.Drawing.Size(104, 16);
			this.chkBnW.TabIndex = 5;
			this.chkBnW.Text = "black + white";
			this.toolTip1.SetToolTip(this.chkBnW, "convert the image to black and white");
			// 
			// chkKeep
			// 
			this.chkKeep.Checked = true;
			this.chkKeep.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKeep.Location = new System.Drawing.Point(8, 8);
			this.chkKeep.Name = "chkKeep";
			this.chkKeep.Size = new System.Drawing.Size(120, 16);
			this.chkKeep.TabIndex = 3;
			this.chkKeep.Text = "Keep original file?";
			// 
			// chkOverwrite
			// 
			this.chkOverwrite.Location = new System.Drawing.Point(128, 8);
			this.chkOverwrite.Name = "chkOverwrite";
			this.chkOverwrite.Size = new System.Drawing.Size(152, 16);
			this.chkOverwrite.TabIndex = 2;
			this.chkOverwrite.Text = "Overwrite existing files";
			// 
			// cmbOutput
			// 
			this.cmbOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOutput.Items.AddRange(new object[] {
														   "BMP - Bitmap",
														   "GIF - Compuserve Gif",
														   "JPG - JPEG Format",
														   "PNG - Portable Network Graphics",
														   "TIF - Tagged Image File Format",
														   "WMF - Windows Metafile",
														   "PDF - Portable Document Format"});
			this.cmbOutput.Location = new System.Drawing.Point(16, 40);
			this.cmbOutput.Name = "cmbOutput";
			this.cmbOutput.Size = new System.Drawing.Size(264, 21);
			this.cmbOutput.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cmbOutput, "Select output format");
			this.cmbOutput.SelectedIndexChanged += new System.EventHandler(this.cmbOutput_SelectedIndexChanged);
			// 
			// grpBmpOp
			// 
			this.grpBmpOp.BackColor = System.Drawing.Color.Transparent;
			this.grpBmpOp.Location = new System.Drawing.Point(16, 88);
			this.grpBmpOp.Name = "grpBmpOp";
			this.grpBmpOp.Size = new System.Drawing.Size(168, 112);
			this.grpBmpOp.TabIndex = 4;
			this.grpBmpOp.TabStop = false;
			this.grpBmpOp.Text = "Bitmap Options";
			// 
			// grpGifOp
			// 
			this.grpGifOp.BackColor = System.Drawing.Color.Transparent;
			this.grpGifOp.Controls.Add(this.chkInterlaced);
			this.grpGifOp.Location = new System.Drawing.Point(16, 88);
			this.grpGifOp.Name = "grpGifOp";
			this.grpGifOp.Size = new System.Drawing.Size(168, 112);
			this.grpGifOp.TabIndex = 20;
			this.grpGifOp.TabStop = false;
			this.grpGifOp.Text = "GIF Options";
			// 
			// chkInterlaced
			// 
			this.chkInterlaced.Location = new System.Drawing.Point(16, 24);
			this.chkInterlaced.Name = "chkInterlaced";
			this.chkInterlaced.Size = new System.Drawing.Size(80, 16);
			this.chkInterlaced.TabIndex = 0;
			this.chkInterlaced.Text = "Interlaced";
			// 
			// grpPdf
			// 
			this.grpPdf.BackColor = System.Drawing.Color.Transparent;
			this.grpPdf.Controls.Add(this.chkOpenPDF);
			this.grpPdf.Controls.Add(this.numPdf);
			this.grpPdf.Controls.Add(this.tbPdf);
			this.grpPdf.Controls.Add(this.label6);
			this.grpPdf.Controls.Add(this.cmbPdfComp);
			this.grpPdf.Location = new System.Drawing.Point(16, 88);
			this.grpPdf.Name = "grpPdf";
			this.grpPdf.Size = new System.Drawing.Size(168, 112);
			this.grpPdf.TabIndex = 4;
			this.grpPdf.TabStop = false;
			this.grpPdf.Text = "PDF options";
			this.grpPdf.Visible = false;
			// 
			// chkOpenPDF
			// 
			this.chkOpenPDF.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkOpenPDF.Location = new System.Drawing.Point(56, 88);
			this.chkOpenPDF.Name = "chkOpenPDF";
			this.chkOpenPDF.Size = new System.Drawing.Size(104, 16);
			this.chkOpenPDF.TabIndex = 9;
			this.chkOpenPDF.Text = "Open PDF after";
			this.chkOpenPDF.Visible = false;
			// 
			// numPdf
			// 
			this.numPdf.Location = new System.Drawing.Point(8, 80);
			this.numPdf.Minimum = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.numPdf.Name = "numPdf";
			this.numPdf.Size = new System.Drawing.Size(40, 21);
			this.numPdf.TabIndex = 5;
			this.numPdf.Value = new System.Decimal(new int[] {
																 80,
																 0,
																 0,
																 0});
			this.numPdf.ValueChanged += new System.EventHandler(this.numPdf_ValueChanged);
			// 
			// tbPdf
			// 
			this.tbPdf.AutoSize = false;
			this.tbPdf.Location = new System.Drawing.Point(8, 56);
			this.tbPdf.Maximum = 100;
			this.tbPdf.Minimum = 1;
			this.tbPdf.Name = "tbPdf";
			this.tbPdf.Size = new System.Drawing.Size(152, 16);
			this.tbPdf.TabIndex = 2;
			this.tbPdf.TickFrequency = 3;
			this.tbPdf.Value = 80;
			this.tbPdf.ValueChanged += new System.EventHandler(this.tbPdf_ValueChanged);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(16, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 16);
			this.label6.TabIndex = 1;
			this.label6.Text = "Jpeg quality/file size (colour):";
			// 
			// cmbPdfComp
			// 
			this.cmbPdfComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPdfComp.Items.AddRange(new object[] {
															"Auto",
															"None",
															"CCITT Group 4",
															"JPEG",
															"Deflate"});
			this.cmbPdfComp.Location = new System.Drawing.Point(8, 16);
			this.cmbPdfComp.Name = "cmbPdfComp";
			this.cmbPdfComp.Size = new System.Drawing.Size(152, 21);
			this.cmbPdfComp.TabIndex = 8;
			this.cmbPdfComp.SelectedIndexChanged += new System.EventHandler(this.cmbPdfComp_SelectedIndexChanged);
			// 
			// grpTiffOp
			// 
			this.grpTiffOp.BackColor = System.Drawing.Color.Transparent;
			this.grpTiffOp.Controls.Add(this.label5);
			this.grpTiffOp.Controls.Add(this.cmbTiff);
			this.grpTiffOp.Location = new System.Drawing.Point(16, 88);
			this.grpTiffOp.Name = "grpTiffOp";
			this.grpTiffOp.Size = new System.Drawing.Size(168, 112);
			this.grpTiffOp.TabIndex = 4;
			this.grpTiffOp.TabStop = false;
			this.grpTiffOp.Text = "Tiff options";
			this.grpTiffOp.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(152, 16);
			this.label5.TabIndex = 1;
			this.label5.Text = "Tiff Compression:";
			// 
			// cmbTiff
			// 
			this.cmbTiff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTiff.Items.AddRange(new object[] {
														 "No Compression",
														 "Group 3 Fax Encoding ",
														 "Group 4 Fax Encoding",
														 "Jpeg Compression (Colour)",
														 "LZW (Colour)",
														 "Macintosh Packbits (Colour)",
														 "Modified Huffman",
														 "Deflate (Colour)"});
			this.cmbTiff.Location = new System.Drawing.Point(8, 32);
			this.cmbTiff.Name = "cmbTiff";
			this.cmbTiff.Size = new System.Drawing.Size(152, 21);
			this.cmbTiff.TabIndex = 0;
			this.toolTip1.SetToolTip(this.cmbTiff, "Black and White/Colour compression of tiff");
			this.cmbTiff.SelectedIndexChanged += new System.EventHandler(this.cmbTiff_SelectedIndexChanged);
			// 
			// grpJpegOp
			// 
			this.grpJpegOp.BackColor = System.Drawing.Color.Transparent;
			this.grpJpegOp.Controls.Add(this.numTrack);
			this.grpJpegOp.Controls.Add(this.tbQual);
			this.grpJpegOp.Controls.Add(this.label4);
			this.grpJpegOp.Location = new System.Drawing.Point(16, 88);
			this.grpJpegOp.Name = "grpJpegOp";
			this.grpJpegOp.Size = new System.Drawing.Size(168, 112);
			this.grpJpegOp.TabIndex = 4;
			this.grpJpegOp.TabStop = false;
			this.grpJpegOp.Text = "Jpeg Options";
			this.grpJpegOp.Visible = false;
			// 
			// numTrack
			// 
			this.numTrack.Location = new System.Drawing.Point(56, 64);
			this.numTrack.Minimum = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.numTrack.Name = "numTrack";
			this.numTrack.Size = new System.Drawing.Size(40, 21);
			this.numTrack.TabIndex = 5;
			this.numTrack.Value = new System.Decimal(new int[] {
																   80,
																   0,
																   0,
																   0});
			this.numTrack.ValueChanged += new System.EventHandler(this.numTrack_ValueChanged);
			// 
			// tbQual
			// 
			this.tbQual.AutoSize = false;
			this.tbQual.Location = new System.Drawing.Point(8, 40);
			this.tbQual.Maximum = 100;
			this.tbQual.Minimum = 1;
			this.tbQual.Name = "tbQual";
			this.tbQual.Size = new System.Drawing.Size(152, 16);
			this.tbQual.TabIndex = 2;
			this.tbQual.Value = 80;
			this.tbQual.ValueChanged += new System.EventHandler(this.tbQual_ValueChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(128, 16);
			this.label4.TabIndex = 1;
			this.label4.Text = "Jpeg quality/file size:";
			// 
			// tabRename
			// 
			this.tabRename.BackColor = System.Drawing.Color.Transparent;
			this.tabRename.Controls.Add(this.tabCtrlRename);
			this.tabRename.Controls.Add(this.chkRename2Keep);
			this.tabRename.Location = new System.Drawing.Point(4, 22);
			this.tabRename.Name = "tabRename";
			this.tabRename.Size = new System.Drawing.Size(296, 286);
			this.tabRename.TabIndex = 2;
			this.tabRename.Text = "Rename";
			// 
			// tabCtrlRename
			// 
			this.tabCtrlRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabCtrlRename.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabCtrlRename.Controls.Add(this.tabSimple);
			this.tabCtrlRename.Controls.Add(this.tabAdvanced);
			this.tabCtrlRename.Location = new System.Drawing.Point(8, 24);
			this.tabCtrlRename.Name = "tabCtrlRename";
			this.tabCtrlRename.SelectedIndex = 0;
			this.tabCtrlRename.Size = new System.Drawing.Size(288, 256);
			this.tabCtrlRename.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabCtrlRename.TabIndex = 15;
			// 
			// tabSimple
			// 
			this.tabSimple.BackColor = System.Drawing.Color.Transparent;
			this.tabSimple.Controls.Add(this.txtPreview);
			this.tabSimple.Controls.Add(this.label1);
			this.tabSimple.Controls.Add(this.groupBox5);
			this.tabSimple.Controls.Add(this.groupBox4);
			this.tabSimple.Controls.Add(this.groupBox6);
			this.tabSimple.Location = new System.Drawing.Point(4, 25);
			this.tabSimple.Name = "tabSimple";
			this.tabSimple.Size = new System.Drawing.Size(280, 227);
			this.tabSimple.TabIndex = 0;
			this.tabSimple.Text = "Simple";
			// 
			// txtPreview
			// 
			this.txtPreview.CausesValidation = false;
			this.txtPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtPreview.Location = new System.Drawing.Point(64, 160);
			this.txtPreview.Name = "txtPreview";
			this.txtPreview.ReadOnly = true;
			this.txtPreview.Size = new System.Drawing.Size(192, 21);
			this.txtPreview.TabIndex = 34;
			this.txtPreview.Text = "Select files to enable preview";
			this.txtPreview.WordWrap = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 160);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 33;
			this.label1.Text = "Preview:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox5
			// 
			this.groupBox5.BackColor = System.Drawing.Color.Transparent;
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.chkRenameStart);
			this.groupBox5.Controls.Add(this.numStart);
			this.groupBox5.Location = new System.Drawing.Point(16, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(256, 40);
			this.groupBox5.TabIndex = 32;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Prefix";
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Location = new System.Drawing.Point(152, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(104, 16);
			this.label16.TabIndex = 18;
			this.label16.Text = "and goes up by 1";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkRenameStart
			// 
			this.chkRenameStart.BackColor = System.Drawing.Color.Transparent;
			this.chkRenameStart.Location = new System.Drawing.Point(8, 16);
			this.chkRenameStart.Name = "chkRenameStart";
			this.chkRenameStart.Size = new System.Drawing.Size(88, 20);
			this.chkRenameStart.TabIndex = 17;
			this.chkRenameStart.Text = "Starts with";
			this.chkRenameStart.CheckedChanged += new System.EventHandler(this.chkRenameStart_CheckedChanged);
			// 
			// numStart
			// 
			this.numStart.CausesValidation = false;
			this.numStart.Location = new System.Drawing.Point(96, 16);
			this.numStart.Maximum = new System.Decimal(new int[] {
																	 1000000,
																	 0,
																	 0,
																	 0});
			this.numStart.Name = "numStart";
			this.numStart.Size = new System.Drawing.Size(56, 21);
			this.numStart.TabIndex = 15;
			this.numStart.ValueChanged += new System.EventHandler(this.numStart_ValueChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.chkFilename);
			this.groupBox4.Controls.Add(this.txtFilename);
			this.groupBox4.Location = new System.Drawing.Point(16, 56);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(256, 40);
			this.groupBox4.TabIndex = 31;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "File Name";
			// 
			// chkFilename
			// 
			this.chkFilename.BackColor = System.Drawing.Color.Transparent;
			this.chkFilename.Location = new System.Drawing.Point(8, 16);
			this.chkFilename.Name = "chkFilename";
			this.chkFilename.Size = new System.Drawing.Size(80, 20);
			this.chkFilename.TabIndex = 18;
			this.chkFilename.Text = "Filename";
			this.chkFilename.CheckedChanged += new System.EventHandler(this.chkFilename_CheckedChanged);
			// 
			// txtFilename
			// 
			this.txtFilename.Location = new System.Drawing.Point(96, 16);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(152, 21);
			this.txtFilename.TabIndex = 17;
			this.txtFilename.Text = "";
			this.txtFilename.TextChanged += new System.EventHandler(this.validateText);
			// 
			// groupBox6
			// 
			this.groupBox6.BackColor = System.Drawing.Color.Transparent;
			this.groupBox6.Controls.Add(this.chkEndWith);
			this.groupBox6.Controls.Add(this.numEnds);
			this.groupBox6.Controls.Add(this.label18);
			this.groupBox6.Location = new System.Drawing.Point(16, 104);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(256, 40);
			this.groupBox6.TabIndex = 30;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Suffix";
			// 
			// chkEndWith
			// 
			this.chkEndWith.BackColor = System.Drawing.Color.Transparent;
			this.chkEndWith.Location = new System.Drawing.Point(8, 16);
			this.chkEndWith.Name = "chkEndWith";
			this.chkEndWith.Size = new System.Drawing.Size(80, 20);
			this.chkEndWith.TabIndex = 17;
			this.chkEndWith.Text = "Ends with";
			this.chkEndWith.CheckedChanged += new System.EventHandler(this.chkEndWith_CheckedChanged);
			// 
			// numEnds
			// 
			this.numEnds.Location = new System.Drawing.Point(96, 16);
			this.numEnds.Maximum = new System.Decimal(new int[] {
																	1000000,
																	0,
																	0,
																	0});
			this.numEnds.Name = "numEnds";
			this.numEnds.Size = new System.Drawing.Size(56, 21);
			this.numEnds.TabIndex = 15;
			this.numEnds.ValueChanged += new System.EventHandler(this.numEnds_ValueChanged);
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.Color.Transparent;
			this.label18.Location = new System.Drawing.Point(152, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(104, 16);
			this.label18.TabIndex = 18;
			this.label18.Text = "and goes up by 1";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabAdvanced
			// 
			this.tabAdvanced.BackColor = System.Drawing.Color.Transparent;
			this.tabAdvanced.Controls.Add(this.txtAdvPreview);
			this.tabAdvanced.Controls.Add(this.txtAdvRename);
			this.tabAdvanced.Controls.Add(this.label3);
			this.tabAdvanced.Controls.Add(this.label13);
			this.tabAdvanced.Controls.Add(this.label14);
			this.tabAdvanced.Controls.Add(this.numAdvStart);
			this.tabAdvanced.Controls.Add(this.label15);
			this.tabAdvanced.Controls.Add(this.numAdvDigits);
			this.tabAdvanced.Controls.Add(this.label17);
			this.tabAdvanced.Location = new System.Drawing.Point(4, 25);
			this.tabAdvanced.Name = "tabAdvanced";
			this.tabAdvanced.Size = new System.Drawing.Size(280, 227);
			this.tabAdvanced.TabIndex = 1;
			this.tabAdvanced.Text = "Advanced";
			// 
			// txtAdvPreview
			// 
			this.txtAdvPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtAdvPreview.Location = new System.Drawing.Point(8, 208);
			this.txtAdvPreview.Name = "txtAdvPreview";
			this.txtAdvPreview.ReadOnly = true;
			this.txtAdvPreview.Size = new System.Drawing.Size(264, 21);
			this.txtAdvPreview.TabIndex = 16;
			this.txtAdvPreview.Text = "";
			this.txtAdvPreview.WordWrap = false;
			// 
			// txtAdvRename
			// 
			this.txtAdvRename.Location = new System.Drawing.Point(8, 8);
			this.txtAdvRename.Name = "txtAdvRename";
			this.txtAdvRename.Size = new System.Drawing.Size(264, 21);
			this.txtAdvRename.TabIndex = 7;
			this.txtAdvRename.Text = "<original>-filenumber-<number>";
			this.txtAdvRename.TextChanged += new System.EventHandler(this.txtAdvRename_TextChanged);
			this.txtAdvRename.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numAdv_KeyUp);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(16, 195);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(184, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = "Sample.jpg would be renamed to:";
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(224, 51);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 20);
			this.label13.TabIndex = 14;
			this.label13.Text = "Digits.";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Location = new System.Drawing.Point(8, 27);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(200, 20);
			this.label14.TabIndex = 13;
			this.label14.Text = "Incremental number starts from:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numAdvStart
			// 
			this.numAdvStart.Location = new System.Drawing.Point(208, 27);
			this.numAdvStart.Maximum = new System.Decimal(new int[] {
																		10000000,
																		0,
																		0,
																		0});
			this.numAdvStart.Name = "numAdvStart";
			this.numAdvStart.Size = new System.Drawing.Size(64, 21);
			this.numAdvStart.TabIndex = 10;
			this.numAdvStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numAdv_KeyUp);
			this.numAdvStart.ValueChanged += new System.EventHandler(this.numAdvStart_ValueChanged);
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.LightGray;
			this.label15.Location = new System.Drawing.Point(8, 72);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(264, 120);
			this.label15.TabIndex = 9;
			this.label15.Text = "Label 15";
			// 
			// numAdvDigits
			// 
			this.numAdvDigits.Location = new System.Drawing.Point(168, 51);
			this.numAdvDigits.Maximum = new System.Decimal(new int[] {
																		 10000000,
																		 0,
																		 0,
																		 0});
			this.numAdvDigits.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.numAdvDigits.Name = "numAdvDigits";
			this.numAdvDigits.Size = new System.Drawing.Size(56, 21);
			this.numAdvDigits.TabIndex = 11;
			this.numAdvDigits.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numAdvDigits.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numAdv_KeyUp);
			this.numAdvDigits.ValueChanged += new System.EventHandler(this.numAdvDigits_ValueChanged);
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Location = new System.Drawing.Point(0, 51);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(168, 20);
			this.label17.TabIndex = 12;
			this.label17.Text = "And is displayed as at least:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkRename2Keep
			// 
			this.chkRename2Keep.BackColor = System.Drawing.Color.Transparent;
			this.chkRename2Keep.Location = new System.Drawing.Point(8, 8);
			this.chkRename2Keep.Name = "chkRename2Keep";
			this.chkRename2Keep.Size = new System.Drawing.Size(216, 16);
			this.chkRename2Keep.TabIndex = 14;
			this.chkRename2Keep.Text = "Keep a copy of original file";
			// 
			// lbl1
			// 
			this.lbl1.BackColor = System.Drawing.Color.Transparent;
			this.lbl1.Location = new System.Drawing.Point(8, 144);
			this.lbl1.Name = "lbl1";
			this.lbl1.Size = new System.Drawing.Size(96, 16);
			this.lbl1.TabIndex = 16;
			this.lbl1.Text = "Output Directory:";
			// 
			// lblOutput
			// 
			this.lblOutput.Location = new System.Drawing.Point(8, 160);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(288, 16);
			this.lblOutput.TabIndex = 16;
			this.lblOutput.Text = "-";
			// 
			// chkDir
			// 
			this.chkDir.Checked = true;
			this.chkDir.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDir.Location = new System.Drawing.Point(8, 120);
			this.chkDir.Name = "chkDir";
			this.chkDir.Size = new System.Drawing.Size(288, 16);
			this.chkDir.TabIndex = 17;
			this.chkDir.Text = "Rename/Convert to same Directory?";
			this.chkDir.CheckedChanged += new System.EventHandler(this.chkDir_CheckedChanged);
			// 
			// btnOutput
			// 
			this.btnOutput.BackColor = System.Drawing.SystemColors.Control;
			this.btnOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOutput.BackgroundImage")));
			this.btnOutput.Location = new System.Drawing.Point(8, 184);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(288, 24);
			this.btnOutput.TabIndex = 18;
			this.btnOutput.Text = "Select Output Directory";
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// cmbInput
			// 
			this.cmbInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput.Enabled = false;
			this.cmbInput.Items.AddRange(new object[] {
														  "BMP - Bitmap",
														  "GIF - Compuserve Gif",
														  "JPG - JPEG Format",
														  "PNG - Portable Network Graphics",
														  "TIF - Tagged Image File Format",
														  "WMF - Windows Metafile",
														  "All Image Files"});
			this.cmbInput.Location = new System.Drawing.Point(8, 24);
			this.cmbInput.Name = "cmbInput";
			this.cmbInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbInput.Size = new System.Drawing.Size(192, 21);
			this.cmbInput.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cmbInput, "Select output format");
			this.cmbInput.SelectedIndexChanged += new System.EventHandler(this.cmbInput_SelectedIndexChanged);
			// 
			// picPreview
			// 
			this.picPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.picPreview.BackColor = System.Drawing.Color.Transparent;
			this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picPreview.Location = new System.Drawing.Point(8, 336);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(192, 208);
			this.picPreview.TabIndex = 20;
			this.picPreview.TabStop = false;
			this.toolTip1.SetToolTip(this.picPreview, "Preview");
			// 
			// fsw1
			// 
			this.fsw1.EnableRaisingEvents = true;
			this.fsw1.SynchronizingObject = this;
			this.fsw1.Deleted += new System.IO.FileSystemEventHandler(this.fsw1_Changed);
			this.fsw1.Renamed += new System.IO.RenamedEventHandler(this.fsw1_Renamed);
			this.fsw1.Changed += new System.IO.FileSystemEventHandler(this.fsw1_Changed);
			this.fsw1.Created += new System.IO.FileSystemEventHandler(this.fsw1_Changed);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.chkDir);
			this.groupBox2.Controls.Add(this.lbl1);
			this.groupBox2.Controls.Add(this.lblOutput);
			this.groupBox2.Controls.Add(this.btnOutput);
			this.groupBox2.Location = new System.Drawing.Point(480, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(304, 216);
			this.groupBox2.TabIndex = 22;
			this.groupBox2.TabStop = false;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Red;
			this.label7.Location = new System.Drawing.Point(8, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(288, 16);
			this.label7.TabIndex = 25;
			this.label7.Text = "1. Select directory";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.LightGray;
			this.label8.Location = new System.Drawing.Point(8, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(288, 16);
			this.label8.TabIndex = 26;
			this.label8.Text = "2. Select file type";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(8, 64);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(288, 16);
			this.label9.TabIndex = 27;
			this.label9.Text = "3. Select files to rename/convert";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.LightGray;
			this.label10.Location = new System.Drawing.Point(8, 80);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(288, 16);
			this.label10.TabIndex = 22;
			this.label10.Text = "4. Set rename/convert options";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.Lime;
			this.label11.Location = new System.Drawing.Point(8, 96);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(288, 16);
			this.label11.TabIndex = 23;
			this.label11.Text = "5. Click \'START\'";
			this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.LightGray;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(288, 16);
			this.label12.TabIndex = 24;
			this.label12.Text = "INSTRUCTIONS:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SFD1
			// 
			this.SFD1.OverwritePrompt = false;
			this.SFD1.Title = "Select Save Directory";
			// 
			// lblCount
			// 
			this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCount.BackColor = System.Drawing.Color.Transparent;
			this.lblCount.Location = new System.Drawing.Point(272, 0);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(40, 24);
			this.lblCount.TabIndex = 23;
			this.lblCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// chkPreview
			// 
			this.chkPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkPreview.BackColor = System.Drawing.Color.Transparent;
			this.chkPreview.Checked = true;
			this.chkPreview.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPreview.Location = new System.Drawing.Point(32, 312);
			this.chkPreview.Name = "chkPreview";
			this.chkPreview.Size = new System.Drawing.Size(152, 24);
			this.chkPreview.TabIndex = 24;
			this.chkPreview.Text = "Preview";
			this.chkPreview.CheckedChanged += new System.EventHandler(this.chkPreview_CheckedChanged);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
			this.button1.Location = new System.Drawing.Point(208, 312);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 32);
			this.button1.TabIndex = 25;
			this.button1.Text = "Debug";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// batchApp
			// 
			this.AcceptButton = this.btnStart;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.chkPreview);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.picPreview);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.pb1);
			this.Controls.Add(this.stat);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.btnDirectory);
			this.Controls.Add(this.lvwSelect);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lvwFiles);
			this.Controls.Add(this.cmbInput);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(790, 590);
			this.Name = "batchApp";
			this.Text = "Batch Rename/Convert";
			this.Resize += new System.EventHandler(this.batchApp_Resize);
			this.Activated += new System.EventHandler(this.batchApp_Activated);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.stbPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel3)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabConvert.ResumeLayout(false);
			this.grpGifOp.ResumeLayout(false);
			this.grpPdf.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numPdf)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPdf)).EndInit();
			this.grpTiffOp.ResumeLayout(false);
			this.grpJpegOp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTrack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbQual)).EndInit();
			this.tabRename.ResumeLayout(false);
			this.tabCtrlRename.ResumeLayout(false);
			this.tabSimple.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numEnds)).EndInit();
			this.tabAdvanced.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numAdvStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAdvDigits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fsw1)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// The batch jobs run on worker threads, so every change they make to the window's
		/// controls, and every box they show, runs through here on the window's own thread. Once
		/// the window is closed there is nothing left to change.
		/// </summary>
		private void onWindow(MethodInvoker change){
			if(!this.IsDisposed){
				// Invoke blocks the worker until the change has run. A value set inside the
				// delegate, such as a dialog result, can therefore be read right after the call.
				this.Invoke(change);
			}
		}
		/// <summary>
		/// Simple rename on a worker thread. Each chosen file's new name is an optional prefix
		/// number, then either the fixed text or the file's own base name, then an optional suffix
		/// number. The file is moved or copied into outputDir, and the lists are then cleared and
		/// refilled.
		/// </summary>
		private void fncRename(){
			try{
				// With no part ticked, or only the fixed name, every file would get the same name
				// (or keep its own), so at least one counter is required.
				if(!chkFilename.Checked & !chkRenameStart.Checked & !chkEndWith.Checked){
					onWindow(delegate{ MessageBox.Show("Please select an at least an incremental number, otherwise all file names will be identical", "Filenames must be different", MessageBoxButtons.OK, MessageBoxIcon.Warning); });
					return;
				}
				if(chkFilename.Checked & !chkRenameStart.Checked & !chkEndWith.Checked){
					onWindow(delegate{ MessageBox.Show("Please select an incremental number, otherwise all file names will be identical", "Filenames must be different", MessageBoxButtons.OK, MessageBoxIcon.Warning); });
					return;
				}
				// An empty selection does nothing and shows no message.
				if(lvwSelect.Items.Count > 0){
					onWindow(delegate{
						lvwFiles.SuspendLayout();
						pb1.Maximum = lvwSelect.Items.Count; //as many steps as items in listview
						pb1.Step = 1;
					});

					// The two counters are read once, and both advance by one per file even if
					// only one is used.
					int startFrom = (int)numStart.Value;
					int endFrom = (int)numEnds.Value;

					// Both this form and the owner are flagged so that neither refills its file
					// list while files are moving.
					myIaForm.working = working = true;
					foreach(ListViewItem myLVI in lvwSelect.Items){
						myMon.addLine(false, "Renaming: " + myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text + "\n");
						myMon.Refresh();
						onWindow(pb1.PerformStep);
						string ori = myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text;
						string renFile = "";
						string newFile;
						if(chkRenameStart.Checked){
							// The width is recomputed from the current counter, so padding can
							// grow mid-run. With 12 files and start 1, the width is 2, giving
							// "01", "02" and so on. With 5 files and start 9, the names carry "9"
							// then "10".
							renFile += formatNumber(startFrom, calcDigits(startFrom));							
						}
						if(chkFilename.Checked){
							renFile += validate(txtFilename.Text);						
						}else{
							renFile += Path.GetFileNameWithoutExtension(myLVI.SubItems[1].Text);
						}
						if(chkEndWith.Checked){
							renFile += formatNumber(endFrom, calcDigits(endFrom));
						}


						newFile = outputDir + "\\" + renFile + "." + CL.fncGetExtension(ori);
						
						// Only an exact match with the source path gets "(2)". That name is built
						// from the original base name, not from the built one.
						if(ori == newFile){
							myMon.addLine(true, "Ouput file name is identical to input file name, appending '(2)' to file name\n");
							newFile = outputDir + "\\" + Path.GetFileNameWithoutExtension(ori) + "(2)" + "." + CL.fncGetExtension(ori);
						}
						
						// Without a kept copy, the attributes are reset to Normal so the move or
						// delete can go through. A JPEG staying a JPEG is rewritten through the
						// encoder with the markers read from the original, and the original is
						// then deleted; any other file is moved.
						if(!chkRename2Keep.Checked){
							File.SetAttributes(ori, FileAttributes.Normal);
							// Both tests look for a lowercase "jpg" ending, so ".jpeg" files take
							// the plain move. The single & evaluates both sides.
							if((ori.ToLower().EndsWith("jpg")) & newFile.ToLower().EndsWith("jpg")){
								JpegEncoder myEncod = new JpegEncoder();
								myEncod.AppMarkers = new JpegMarkerCollection(ori);
								myEncod.CopyJpegWithNewMarkers(ori, newFile);
								File.Delete(ori);
							}else{
								File.Move(ori, newFile);
							}					
							// The counters advance only after the file has been handled. An
							// exception jumps to the outer catch and ends the whole run.
							startFrom++;
							endFrom++;
						}else{	
							// The kept-copy branch writes a new file beside the original, through
							// the JPEG marker copy or File.Copy, and leaves the source untouched.
							if((ori.ToLower().EndsWith("jpg")) & newFile.ToLower().EndsWith("jpg")){
								JpegEncoder myEncod = new JpegEncoder();
								myEncod.AppMarkers = new JpegMarkerCollection(ori);
								myEncod.CopyJpegWithNewMarkers(ori, newFile);
							}else{
								File.Copy(ori, newFile);
							}							
							startFrom++;
							endFrom++;
						}
					}
					myIaForm.working = working = false;
					// The owner refreshes its own view only when its Renaming() reports true.
					if(myIaForm.Renaming()){
						myIaForm.populateFileView();
					}
					myMon.addLine(true, "Finished!");
					myMon.finish();
					// This runs after working is cleared, so populateFileView is not skipped.
					// Clearing the selection list stops a second START from renaming the old
					// paths.
					onWindow(delegate{
						pb1.Value = 0;
						lvwFiles.ResumeLayout(true);
						btnClear_Click(null, null);
						populateFileView();
					});
				}
			}catch(UnauthorizedAccessException f2){
				// An access error ends the run with a note about read-only media.
				myIaForm.repError("Cannot access file, if the files are on CD, please copy to a local drive and try again", f2.ToString());
			}catch(Exception f){
				myMon.addLine(true, "Error Renaming File" + f.ToString() + "\n\n");
				myMon.finish();
				myIaForm.repError("Error in Renaming", f.ToString());
			}
			// A failed file ends the loop early, so the flags and the list's layout are reset here
			// too.
			myIaForm.working = working = false;
			onWindow(delegate{ lvwFiles.ResumeLayout(true); this.Focus(); });
		}
		/// <summary>
		/// Advanced rename: each file's name comes from the pattern, with &lt;number&gt; and
		/// &lt;original&gt; replaced. Unlike fncRename, each file has its own try block, so a
		/// failed file is reported and the loop moves on. The counter is not advanced for a failed
		/// file.
		/// </summary>
		private void fncRenameAdv(){			
			try{
				if(lvwSelect.Items.Count > 0){
					onWindow(delegate{
						lvwFiles.SuspendLayout();
						pb1.Maximum = lvwSelect.Items.Count; //as many steps as items in listview
						pb1.Step = 1;
					});

					int startFrom = (int)numAdvStart.Value;

					myIaForm.working = working = true;
					foreach(ListViewItem myLVI in lvwSelect.Items){
						myMon.addLine(false, "Renaming: " + myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text + "\n");
						myMon.Refresh();
						onWindow(pb1.PerformStep);
						try{
							string ori = myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text;
							string renFile = txtAdvRename.Text;
							string newFile;

							// Example: the pattern "<original>-filenumber-<number>" with start 7,
							// digits 3 and the file "beach.png" gives "beach-filenumber-007".
							renFile = renFile.Replace("<number>", formatNumber(startFrom, (int)numAdvDigits.Value));							
							renFile = renFile.Replace("<original>", Path.GetFileNameWithoutExtension(myLVI.SubItems[1].Text));							
							// validate strips '<' and '>', so both placeholders must be replaced
							// before this call or they would be lost.
							renFile = validate(renFile);


							newFile = outputDir + "\\" + renFile + "." + CL.fncGetExtension(ori);
						
							if(ori == newFile){
								myMon.addLine(true, "Ouput file name is identical to input file name, appending '(2)' to file name\n");
								newFile = outputDir + "\\" + Path.GetFileNameWithoutExtension(ori) + "(2)" + "." + CL.fncGetExtension(ori);
							}
						
							if(!chkRename2Keep.Checked){
								File.SetAttributes(ori, FileAttributes.Normal);
								if((ori.ToLower().EndsWith("jpg")) & newFile.ToLower().EndsWith("jpg")){
									JpegEncoder myEncod = new JpegEncoder();
									myEncod.AppMarkers = new JpegMarkerCollection(ori);
									myEncod.CopyJpegWithNewMarkers(ori, newFile);
									File.Delete(ori);
								}else{
									File.Move(ori, newFile);
								}					
								// The counter rises only after a successful move or copy, so the
								// numbers stay consecutive across failures.
								startFrom++;
							}else{	
								if((ori.ToLower().EndsWith("jpg")) & newFile.ToLower().EndsWith("jpg")){
									JpegEncoder myEncod = new JpegEncoder();
									myEncod.AppMarkers = new JpegMarkerCollection(ori);
									myEncod.CopyJpegWithNewMarkers(ori, newFile);
								}else{
									File.Copy(ori, newFile);
								}							
								startFrom++;
							}
						}catch(Exception f){
							myMon.addLine(true, "Error Renaming File" + f.ToString() + "\n\n");
							myMon.finish();
							myIaForm.repError("Error in Renaming", f.ToString());
						}
						
					}
					myIaForm.working = working = false;
					if(myIaForm.Renaming()){
						myIaForm.populateFileView();
					}
					myMon.addLine(true, "Finished!");
					myMon.finish();
					onWindow(delegate{
						pb1.Value = 0;
						lvwFiles.ResumeLayout(true);
						btnClear_Click(null, null);
						populateFileView();
					});
				}
			}catch(UnauthorizedAccessException f2){
				myIaForm.repError("Cannot access file, if the files are on CD, please copy to a local drive and try again", f2.ToString());
			}catch(Exception ){
				onWindow(delegate{ MessageBox.Show("Error in Advanced Renaming"); });
			}finally{
				onWindow(delegate{ this.Focus(); });
			}

		}
		/// <summary>
		/// The padding width is the larger of the digit counts of the selection size and of the
		/// number. With 120 files and number 5 it returns 3, so the number shows as "005". With an
		/// empty list it returns the number's own length, which means no padding.
		/// </summary>
		private int calcDigits(decimal number){
			//returns the largest number of digits that should be present
			if(lvwSelect.Items.Count == 0){
				return number.ToString().Length;
			}
			int countDigits = lvwSelect.Items.Count.ToString().Length;
			int numberDigits = number.ToString().Length;

			if(countDigits >= numberDigits){
				return countDigits;
			}else{
				return numberDigits;
			}
		}
		/// <summary>
		/// Converts each chosen file to the selected format. When Combine is ticked, it hands the
		/// work to Combine on yet another thread and returns at once.
		/// </summary>
		private void fncConvert(){
			try{
				if(lvwSelect.Items.Count == 0){
					return;
				}
				// Pages left in the shared workspace from an earlier run are dropped first.
				convWork.Images.Clear();

				if(this.chkCombine.Checked){ //if we're combining range to a TIFF

					Thread myThread = new Thread(new ThreadStart(Combine));
					myThread.Name = "Combine Thread";
					myThread.Start();

				}else{

					// The monitor is shown here only for the per-file path; Combine shows it
					// itself once the save dialog has been answered.
					myMon.Show();
					onWindow(delegate{
						pb1.Maximum = lvwSelect.Items.Count; //as many steps as items in listview
						pb1.Step = 1;
					});
					myIaForm.working = working = true;
					foreach(ListViewItem myLVI in lvwSelect.Items){
						myMon.addLine(false, "Converting: " + myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text + "\n");
						myMon.Refresh();
						onWindow(pb1.PerformStep);

						string ori = myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text; //original file name
						// The new name keeps the base name and takes ext from the output selector.
						// Example: "scan.tif" with PDF chosen becomes "scan.pdf" in outputDir.
						string newFile = outputDir + "\\" + Path.GetFileNameWithoutExtension(ori) + ext; //new file name

						// The source is opened before the exists check, so the image is in memory
						// even when the same path is written over it.
						convWork.Open(ori);

						// When the output path equals the input or another file, and overwrite is
						// off, "(2)" is added to the name. With overwrite on, the file is saved over
						// it, even over its own source, which was opened just above.
						if(File.Exists(newFile)){
							if(!chkOverwrite.Checked){
								myMon.addLine(true, "Ouput file name is identical to input file name, appending '(2)' to file name\n");
								newFile = outputDir + "\\" + Path.GetFileNameWithoutExtension(ori) + "(2)" + ext;
							}
						}

						// Check change colour options -------------------------------------------------------------------------
						if(this.chkGray.Checked){
							if(!(convWork.Image.PixelFormat == PixelFormat.Pixel8bppGrayscale)){
								convWork.Image = convWork.Image.GetChangedPixelFormat(PixelFormat.Pixel8bppGrayscale);
							}
						}
						// A fax-type compression forces the black-and-white tick on. The tick
						// stays set on the form for later runs.
						if(BnW){
							onWindow(delegate{ this.chkBnW.Checked = true; });
						}
						if(chkBnW.Checked){
							if(!(convWork.Image.PixelFormat == PixelFormat.Pixel1bppIndexed)){
								convWork.Image = convWork.Image.GetChangedPixelFormat(PixelFormat.Pixel1bppIndexed);
							}
						}
						if(this.chkInvert.Checked){
							convWork.ApplyCommand(new InvertCommand());
						}

						// Check conversion options -------------------------------------------------------------------------
						switch(cmbOutput.SelectedIndex){
							case 0:
								convWork.Save(newFile, new BmpEncoder());
								break;
							case 1:
								convWork.Save(newFile, new GifEncoder(this.chkInterlaced.Checked));
								break;
							case 2:
								// Quality comes from tbQual, 1 to 100, which numTrack keeps in
								// step.
								convWork.Save(newFile, new JpegEncoder(this.tbQual.Value));
								break;
							case 3:
								convWork.Save(newFile, new PngEncoder());
								break;
							case 4:
								// tifOpt is called for each file and may set BnW and tick chkBnW
								// as a side effect.
								convWork.Save(newFile, new TiffEncoder(this.tifOpt()));
								break;
							case 5:
								convWork.Save(newFile, new WmfEncoder());
								break;
							case 6:
								PdfMetadata pdfMet = new PdfMetadata("","","","(www.vendor.example)","Image Anvil 1.0(www.vendor.example)","TELDANO Image Anvil 1.0", DateTime.Now, DateTime.Now);
								// The page is sized to the image, and the quality comes from
								// numPdf.
								convWork.Save(newFile, new PdfEncoder((int)numPdf.Value, PdfPageSizeMode.AutoSizePage, convWork.Image.Size, 0, pdfMet));
								break;
						}
		
						// Delete original file -------------------------------------------------------------------------
						if(!this.chkKeep.Checked){
							if(!(ori == newFile)){
								File.SetAttributes(ori, FileAttributes.Normal);
								File.Delete(ori);
							}
						}
					}
					// The flag is cleared before relisting, or populateFileView would return
					// without doing anything.
					myIaForm.working = working = false;
					onWindow(populateFileView);
					if(myIaForm.Renaming()){
						myIaForm.populateFileView();
					}
					myMon.addLine(true, "Finished!");
					myMon.finish();
					onWindow(delegate{
						pb1.Value = 0;
						btnClear_Click(null, null);
					});
				}
			
			}catch(UnauthorizedAccessException f2){
				// A failure stops the remaining files, and the flag is reset so the lists can
				// refresh again.
				myIaForm.working = working = false;
				myIaForm.repError("Cannot access file, if the files are on CD, please copy to a local drive and try again", f2.ToString());
			}catch(Exception f){
				myIaForm.working = working = false;
				myIaForm.repError("Error Converting", f.ToString());
				// The monitor is only written to when it is enabled.
				if(myMon.Enabled){
					myMon.addLine(true, "Error Converting File: " + f.ToString() + "\n\n");
					myMon.finish();
				}
			}finally{
				onWindow(delegate{ this.Focus(); });
			}
		}
		/// <summary>
		/// Merges every chosen image into one multi-page file. A save dialog picks the output
		/// first. Each image, after adjustImage, is written as a page of a temporary TIFF. The TIFF
		/// output is copied straight to the chosen name; the PDF output wraps that TIFF and encodes
		/// it to a second temporary file, which is then copied. Originals are deleted only after
		/// the output exists.
		/// </summary>
		private void Combine(){
			try{
				PdfMetadata myMet = new PdfMetadata("","","","(www.vendor.example)","Image Anvil 1.0(www.vendor.example)","TELDANO Image Anvil 1.0", DateTime.Now, DateTime.Now);

				DialogResult result = DialogResult.None;

				// Only TIFF and PDF appear here, because cmbOutput_SelectedIndexChanged enables
				// chkCombine for those two formats alone.
				switch(cmbOutput.SelectedIndex){
					case 4:
						SFD1.Filter = "Tagged Image File Format files(*.tif)|*.tif";
						SFD1.DefaultExt = "*.tif";
						break;
					case 6:
						SFD1.Filter = "Portable Document Format files(*.pdf)|*.pdf";
						SFD1.DefaultExt = "*.pdf";
						break;
				}
				string outName = "";
				// The dialog runs on the window thread. Invoke waits for it, so result and outName
				// are final when the next check runs.
				onWindow(delegate{
					result = SFD1.ShowDialog();
					if(result == System.Windows.Forms.DialogResult.OK){
						outName = SFD1.FileName;
					}
				
					// The dialog is asked again while the name exists and overwrite is off. Cancel
					// ends the loop; outName may then still hold the old name, but the check below
					// returns on Cancel.
					while(File.Exists(outName) & (!chkOverwrite.Checked) & result != System.Windows.Forms.DialogResult.Cancel){
						MessageBox.Show(this, outName + " already exists.", "Overwrite not checked", MessageBoxButtons.OK, MessageBoxIcon.Information);
						result = SFD1.ShowDialog();
						if(result == System.Windows.Forms.DialogResult.OK){
							outName = SFD1.FileName;
						}
					}
				});

				// Nothing is written on cancel. finally still clears the flag and relists the
				// folder.
				if((outName == "")|(result == System.Windows.Forms.DialogResult.Cancel)){
					return;
				}

				myMon.Show();
				onWindow(delegate{
					pb1.Maximum = lvwSelect.Items.Count; //as many steps as items in listview
					pb1.Step = 1;
				});

				// GetTempFileName creates an empty file, which the first page then opens with
				// FileMode.Create and fills.
				string savesTo = Path.GetTempFileName();

				// The size of the first page is kept as the PDF page size.
				System.Drawing.Size pdfDims = new System.Drawing.Size();
			
				myIaForm.working = working = true;
				foreach(ListViewItem myLVI in lvwSelect.Items){
					myMon.addLine(false, "Converting and Combining: " + myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text + "\n");
					myMon.Refresh();
					onWindow(pb1.PerformStep);

					string ori = myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text; //original file name

					AtalaImage newImage = new AtalaImage(ori);
					newImage = adjustImage(newImage);

					TiffEncoder myEnc;

					// 1-bit pages always use Group 4. Other pages use the selected TIFF
					// compression, and tifOpt may tick chkBnW on the way.
					if(newImage.PixelFormat == PixelFormat.Pixel1bppIndexed){
						myEnc = new TiffEncoder(TiffCompression.Group4FaxEncoding);
					}else{
						myEnc = new TiffEncoder(tifOpt());
					}

					// The item's position in the right list decides whether a page creates the
					// file or appends to it, so the list order is the page order.
					if(myLVI.Index == 0){
						myEnc.Append = false;
						using(FileStream fs = new FileStream(savesTo, FileMode.Create, FileAccess.ReadWrite)){
							myEnc.Save(fs, newImage, null);
							pdfDims = newImage.Size;
						}
					}else{
						myEnc.Append = true;
						using(FileStream fs = new FileStream(savesTo, FileMode.Open, FileAccess.ReadWrite)){
							myEnc.Save(fs, newImage, null);
						}
					}
					// Each page is disposed once written, so only one decoded image is held at a
					// time.
					newImage.Dispose();
				}



				// Saving the image correctly -----------------------------------------------------------------------------
				if(cmbOutput.SelectedIndex == 4){
					// Overwrite is allowed here because the dialog loop has already dealt with
					// existing files.
					File.Copy(savesTo, outName, true);
				}else if(cmbOutput.SelectedIndex == 6){

					myMon.addLine(false, "Converting to PDF, please wait");

					PdfImageCollection myPdfIC = new PdfImageCollection();
					myPdfIC.Add(new PdfImage(savesTo, -1, pdfOpt()));


					string tempName = Path.GetTempFileName();
					FileStream myNewFS = new FileStream(tempName, FileMode.Create, FileAccess.ReadWrite);
					// Quality comes from numPdf, and the page size from the first image.
					PdfEncoder myPdfE = new PdfEncoder((int)numPdf.Value, PdfPageSizeMode.AutoSizePage, pdfDims, 0, myMet);

					myPF.setText("Saving to PDF...");
					// The progress window is shown before saving; Saving hides it when the encoder
					// reports completion.
					myPF.Show();

					myPdfE.Save(myNewFS, myPdfIC, new Atalasoft.Imaging.ProgressEventHandler(Saving));

					myNewFS.Close();

					File.Copy(tempName, outName, true);
					File.Delete(tempName);
				}
				// The temporary TIFF is removed for both output types once the final file is
				// written.
				File.Delete(savesTo);

				// Delete original files, only now that the combined output exists ------------------
				if(!this.chkKeep.Checked){
					foreach(ListViewItem myLVI in lvwSelect.Items){
						string ori = myLVI.SubItems[0].Text + "\\" + myLVI.SubItems[1].Text;
						// An original that the output was written over is the output now.
						if(Path.GetFullPath(ori) != Path.GetFullPath(outName)){
							File.SetAttributes(ori, FileAttributes.Normal);
							File.Delete(ori);
						}
					}
				}

				// The "Open PDF after" box is only visible while Combine is ticked.
				if(chkOpenPDF.Checked){
					onWindow(delegate{ myIaForm.openPdf(outName); });
				}
			
				myMon.addLine(true, "Finished!");
				myMon.finish();
				onWindow(delegate{
					pb1.Value = 0;
					btnClear_Click(null, null);
				});
			
			}catch(UnauthorizedAccessException f2){
				myIaForm.repError("Cannot access file, if the files are on a CD, please copy to a local drive and try again", f2.ToString());
			}catch(OutOfMemoryException f2){
				myIaForm.repError("Not enough free memory, please close other programs or restart computer and try again.", f2.ToString());
				if(myMon.Enabled){
					myMon.addLine(true, "Not enough free memory" + f2.ToString() + "\n\n");
					myMon.finish();
				}
			}catch(Exception f){
				myIaForm.repError("Error Converting", f.ToString());
				if(myMon.Enabled){
					myMon.addLine(true, "Error Converting File" + f.ToString() + "\n\n");
					myMon.finish();
				}
			}finally{
				// finally runs on success, cancel and failure alike. It forces a collection after
				// the large images, clears the working flags and refreshes both views.
				GC.Collect();
				myIaForm.working = working = false;//end combine
				onWindow(populateFileView);
				if(myIaForm.Renaming()){
					myIaForm.populateFileView();
				}
			}
		}
		/// <summary>
		/// Progress callback for the PDF save. When Current reaches Total, for example 3 of 3, the
		/// window is hidden.
		/// </summary>
		private void Saving(object sender, Atalasoft.Imaging.ProgressEventArgs e){
			myPF.setPB(e.Current, e.Total);
			if(e.Current >= e.Total){
				myPF.Hide();
			}
		}
		/// <summary>
		/// Applies the same colour steps as fncConvert, in the same order, to a single image. It
		/// returns the new image when a format change or invert produced one.
		/// </summary>
		private AtalaImage adjustImage(AtalaImage inputImage){

			if(inputImage.Resolution.Units == ResolutionUnit.Undefined){
				//set res to 72dpi otherwise will come out odd size.
				inputImage.Resolution = new Dpi(72, 72, ResolutionUnit.DotsPerInch);
			}

			if(this.chkGray.Checked){
				if(!(inputImage.PixelFormat == PixelFormat.Pixel8bppGrayscale)){
					inputImage = inputImage.GetChangedPixelFormat(PixelFormat.Pixel8bppGrayscale);
				}
			}
			if(BnW){
				onWindow(delegate{ this.chkBnW.Checked = true; });
			}
			if(chkBnW.Checked){
				if(!(inputImage.PixelFormat == PixelFormat.Pixel1bppIndexed)){
					inputImage = inputImage.GetChangedPixelFormat(PixelFormat.Pixel1bppIndexed);
				}
			}
			if(this.chkInvert.Checked){
				// ApplyToImage returns a new image, which replaces the reference that is handed
				// back.
				inputImage = new InvertCommand().ApplyToImage(inputImage);
			}
			return inputImage;
		}
		/// <summary>
		/// Maps the TIFF list index to a compression. As a side effect it sets BnW; Group 3, Group
		/// 4 and Modified Huffman (indices 1, 2 and 6) also tick chkBnW through onWindow. With no
		/// selection it returns no compression and leaves BnW unchanged.
		/// </summary>
		private TiffCompression tifOpt(){
			switch(cmbTiff.SelectedIndex){
				case 0: //normal
					BnW = false; 
					return TiffCompression.NoCompression;
				case 1:
					BnW = true;
					onWindow(delegate{ this.chkBnW.Checked = true; });
					return TiffCompression.Group3FaxEncoding;
				case 2:
					BnW = true;
					onWindow(delegate{ this.chkBnW.Checked = true; });
					return TiffCompression.Group4FaxEncoding;
				case 3:
					BnW = false; 
					return TiffCompression.JpegCompression;
				case 4:
					BnW = false; 
					return TiffCompression.Lzw;
				case 5:
					BnW = false; 
					return TiffCompression.MacintoshPackBits;
				case 6:
					BnW = true;
					onWindow(delegate{ this.chkBnW.Checked = true; });
					return TiffCompression.ModifiedHuffman;
				case 7:
					BnW = false;
					return TiffCompression.Deflate;
				default:
					return TiffCompression.NoCompression;
			}
		}
		/// <summary>
		/// Maps the PDF compression list, in its order, to the encoder's types. With no selection
		/// it falls back to Auto. It is used only for the combined PDF.
		/// </summary>
		private PdfCompressionType pdfOpt(){
			switch(cmbPdfComp.SelectedIndex){
				case 0: //auto
					return PdfCompressionType.Auto; 
				case 1:
					return PdfCompressionType.None;
				case 2:
					return PdfCompressionType.CcittGroup4;
				case 3:
					return PdfCompressionType.Jpeg; 
				case 4:
					return PdfCompressionType.Deflate; 
				default:
					return PdfCompressionType.Auto;
			}
		}
		/// <summary>
		/// Returns the search pattern for Directory.GetFiles, matched to the order of cmbInput's
		/// entries. "*.*" relies on validFileType to drop non-image files.
		/// </summary>
		private string chooseFiles(){
			switch(cmbInput.SelectedIndex){
				case 0:
					return "*.bmp";
				case 1:
					return "*.gif";
				case 2:
					return "*.jpg";
				case 3:
					return "*.png";
				case 4:
					return "*.tif";
				case 5:
					return "*.wmf";
				case 6:
					return "*.*";
				default:
					return null;
			}
		}
		/// <summary>
		/// Refills the left list from sFolder. It does nothing while a job is running.
		/// </summary>
		private void populateFileView(){
			if(this.working){
				return;
			}
			try{
				//This sub-rou populates the first ListView with image files
				string[] subItems  = new string[3];
				stbPanel3.Text = "Searching directory for tiffs, please wait...";
				if(lvwFiles.Items != null){
					if(lvwFiles.Items.Count > 0){ 
						lvwFiles.Items.Clear();
					}
					// Files matching the pattern are filtered again by validFileType, so a "*.*"
					// search keeps only the six supported extensions.
					string[] myFiles = Directory.GetFiles(sFolder, chooseFiles());
					lvwFiles.BeginUpdate(); 
					pb1.Maximum = myFiles.Length; 
					pb1.Step = 1; 

					foreach(string element in myFiles){
						pb1.PerformStep();
						// Editions other than Pro stop adding once 500 files are listed. Each
						// further file clears msg50, which triggers the notice below.
						if(myIaForm.IAver == Licensing.version.Pro || lvwFiles.Items.Count < 500){
							if(validFileType(element)){
								FileInfo fil = new FileInfo(element);
								subItems[0] = fil.DirectoryName;
								// The status bar shows each name as it is added; the text is
								// blanked once the loop ends.
								stbPanel1.Text = subItems[1] = fil.Name; 
								ListViewItem item = new ListViewItem(subItems, 0);    
								lvwFiles.Items.Add(item);
							}
						}else{
							msg50 = false;
						}
					}
					// The list is released before the notice, since a modal box over a list still in
					// an update fails to show under Mono.
					lvwFiles.EndUpdate(); 
					if(!msg50){
						if(myIaForm.IAver == Licensing.version.Lite){
							MessageBox.Show("Image Anvil Lite Edition will only display 500 files per directory");
						}
						if(myIaForm.IAver == Licensing.version.Plus){
							MessageBox.Show("Image Anvil Standard Edition will only display 500 files per directory");
						}
					}
					pb1.Value = 0;
					stbPanel1.Text = "";
					stbPanel3.Text = "";
					if(lvwFiles.Columns.Count != 0){
						// When the client area is narrower than the outer width minus 4, a
						// scrollbar is taken to be showing and 20 is subtracted. A 192-wide list
						// with a 188 client gets a 188 column; otherwise the column is 172.
						if((lvwFiles.Width - 4) != lvwFiles.ClientRectangle.Width){
							lvwFiles.Columns[1].Width = lvwFiles.Width - 20;
						}else{
							lvwFiles.Columns[1].Width = lvwFiles.Width - 4;
						}
						if((lvwSelect.Width - 4) != lvwSelect.ClientRectangle.Width){
							lvwSelect.Columns[1].Width = lvwSelect.Width - 20;
						}else{
							lvwSelect.Columns[1].Width = lvwSelect.Width - 4;
						}
					}
				}
			}catch(Exception e){
				myIaForm.repError("Error populating file view", e.ToString());
			}
		}
		/// <summary>
		/// The watcher path and sFolder are set together. The handler then enables the input
		/// filter, lists the folder, and re-applies chkDir so outputDir follows the new folder when
		/// same-folder output is ticked.
		/// </summary>
		private void btnDirectory_Click(object sender, System.EventArgs e){
			DialogResult result = fbd1.ShowDialog();
			if(result == DialogResult.OK){
				this.fsw1.Path = sFolder = fbd1.SelectedPath;
				this.lblAddress.Text = CL.fncFitString(sFolder, 38);
				this.cmbInput.Enabled = true;
				this.populateFileView();
				this.chkDir_CheckedChanged(null, null);
			}
		}
		/// <summary>
		/// Copies every supported file from the left list that is not already chosen. A duplicate
		/// is an item with the same directory and the same name.
		/// </summary>
		private void btnAddAll_Click(object sender, System.EventArgs e){
			bool flag;
			foreach(ListViewItem fileItem in lvwFiles.Items){ //for each item in DIRECTORY box
				if(validFileType(fileItem.SubItems[1].Text)){
					flag = true;
					foreach(ListViewItem selItem in lvwSelect.Items){ //for each item in SELECTED box
						if(fileItem.SubItems[1].Text == selItem.SubItems[1].Text & fileItem.SubItems[0].Text == selItem.SubItems[0].Text){ //check for duplicate
							flag = false;
						}
					}
					if(flag){
						lvwSelect.Items.Add(copyItem(fileItem));//add if not existing
						// The rename preview is refreshed after each addition, because it shows
						// the first chosen file and depends on the list count.
						this.updatePreview();
					}
				}
			}
			lblCount.Text = lvwSelect.Items.Count.ToString();
			// Called with a null event, this redoes the column widths, since the added items may
			// have brought up a scrollbar.
			batchApp_Resize(this, null);
		}
		/// <summary>
		/// Like btnAdd_Click's neighbour, but only for the highlighted files. It also runs on a
		/// double click in the left list and on the Right arrow key.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e){
			bool flag;
			foreach(ListViewItem fileItem in lvwFiles.SelectedItems){ //for each selected item in FILE box
				if(validFileType(fileItem.SubItems[1].Text)){
					flag = true;
					foreach(ListViewItem selItem in lvwSelect.Items){ //for each item in SELECT box
						if(fileItem.SubItems[1].Text == selItem.SubItems[1].Text & fileItem.SubItems[0].Text == selItem.SubItems[0].Text){ //check for duplicate
							flag = false;
						}
					}
					if(flag){
						lvwSelect.Items.Add(copyItem(fileItem));//add if not existing
						this.updatePreview();
					}
				}
			}
			lblCount.Text = lvwSelect.Items.Count.ToString();
			batchApp_Resize(this, null);
		}
		/// <summary>
		/// The extension is compared in upper case, so "a.Tif" passes while ".jpeg" and ".tiff" are
		/// rejected.
		/// </summary>
		private bool validFileType(string toTest){
			switch(Path.GetExtension(toTest).ToUpper()){
				case ".JPG":
					return true;
				case ".BMP":
					return true;
				case ".WMF":
					return true;
				case ".GIF":
					return true;
				case ".TIF":
					return true;
				case ".PNG":
					return true;
			}
			return false;
		}
		/// <summary>
		/// Also triggered by activating an item in the right list and by the Left arrow key.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e){
			foreach(ListViewItem elem in lvwSelect.SelectedItems){
				elem.Remove();
			}
			lblCount.Text = lvwSelect.Items.Count.ToString();
			batchApp_Resize(this, null);
		}
		private void btnClear_Click(object sender, System.EventArgs e){
			lvwSelect.Items.Clear();
			lblCount.Text = lvwSelect.Items.Count.ToString();
			batchApp_Resize(this, null);
		}
		/// <summary>
		/// The selected tab and sub-tab pick the job, which runs on its own thread so the window
		/// keeps responding.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e){

			// A fresh monitor is made for each run, so one run's log does not carry into the next.
			myMon = new progressMonitor();

			if(tabControl1.SelectedTab == tabConvert){
				Thread myThread = new Thread(new ThreadStart(fncConvert));
				myThread.Name = "Conversion";
				myThread.Start();
			}else if(tabControl1.SelectedTab == tabRename){
				if(tabCtrlRename.SelectedTab == tabSimple){
					Thread myThread = new Thread(new ThreadStart(fncRename));
					myThread.Name = "Rename";
					myThread.Start();
				}else if(tabCtrlRename.SelectedTab == tabAdvanced){
					Thread myThread = new Thread(new ThreadStart(fncRenameAdv));
					myThread.Name = "Rename";
					myThread.Start();
				}
			}else{
				CL.msg("Error in Start button");
			}
		}
		private void btnOutput_Click(object sender, System.EventArgs e){
			DialogResult result = fbd1.ShowDialog();
			if(result == DialogResult.OK){
				// Unticking chkDir fires its handler, which does nothing when unticked. The picked
				// folder is then stored as outputDir.
				this.chkDir.Checked = false;
				outputDir = fbd1.SelectedPath;
				this.lblOutput.Text = CL.fncFitString(outputDir, 45);
				this.lblOutput.Enabled = true;
			}
		}
		private void chkDir_CheckedChanged(object sender, System.EventArgs e){
			try{
				// Only when the box is ticked and a folder has been chosen does outputDir follow
				// sFolder. Unticking leaves outputDir as it was until another folder is picked.
				if(chkDir.Checked == true & sFolder != null){
					this.lblOutput.Text = CL.fncFitString(sFolder, 40);
					outputDir = sFolder;
				}
			}catch(Exception ex){
				myIaForm.repError("Error in chkDir", ex.ToString());
			}
		}
		private void cmbInput_SelectedIndexChanged(object sender, System.EventArgs e){
			// This guard skips the selection made in the constructor, which runs before any folder
			// is chosen.
			if(this.cmbInput.Enabled){
				this.populateFileView();
			}
		}
		
		/// <summary>
		/// Hides every options group and disables Combine, so each case below shows only what its
		/// format needs.
		/// </summary>
		private void blankOpts(){
			grpGifOp.Visible = false;
			grpTiffOp.Visible = false;
			grpJpegOp.Visible = false;
			grpBmpOp.Visible = false;
			grpPdf.Visible = false;
			chkCombine.Enabled = false;
		}
		private void cmbOutput_SelectedIndexChanged(object sender, System.EventArgs e){

			switch(cmbOutput.SelectedIndex){
				case 0:
					this.BnW = false;
					ext = ".bmp";
					blankOpts();
					grpBmpOp.Visible = true;
					break;
				case 1:
					this.BnW = false;
					ext = ".gif";
					blankOpts();
					grpGifOp.Visible = true;
					break;
				case 2:
					this.BnW = false;
					ext = ".jpg";
					blankOpts();
					grpJpegOp.Visible = true;
					break;
				case 3:
					this.BnW = false;
					ext = ".png";
					blankOpts();
					break;
				// TIFF leaves BnW as cmbTiff set it, so a fax compression keeps forcing 1-bit
				// output.
				case 4:
					ext = ".tif";
					blankOpts();
					chkCombine.Enabled = true;
					grpTiffOp.Visible = true;
					break;
				case 5:
					this.BnW = false;
					ext = ".wmf";
					blankOpts();
					break;
				case 6:
					this.BnW = false;
					ext = ".pdf";
					blankOpts();
					chkCombine.Enabled = true;
					grpPdf.Visible = true;
					break;
			}
		}
		private void tbQual_ValueChanged(object sender, System.EventArgs e){
			// The slider and the number box update each other. The echo stops because ValueChanged
			// fires only when the value actually changes.
			this.numTrack.Value = tbQual.Value;
		}
		
		private void numTrack_ValueChanged(object sender, System.EventArgs e){
			this.tbQual.Value = (int)numTrack.Value;
		}
		
		/// <summary>
		/// Mirrors the BnW side of tifOpt: indices 1, 2 and 6 need 1-bit images.
		/// </summary>
		private void cmbTiff_SelectedIndexChanged(object sender, System.EventArgs e){
			switch(cmbTiff.SelectedIndex){
				case 0: //normal
					this.BnW = false;
					break;
				case 1:
					this.BnW = true;
					break;
				case 2:
					this.BnW = true;
					break;
				case 3:
					this.BnW = false;
					break;
				case 4:
					this.BnW = false;
					break;
				case 5:
					this.BnW = false;
					break;
				case 6:
					this.BnW = true;
					break;
				case 7:
					this.BnW = false;
					break;
			}
		}
		/// <summary>
		/// Fits the image's aspect ratio inside picPreview. In a 192×208 box, an 800×600 image
		/// gives 192×144 and a 600×800 image gives 156×208. A square image gets the whole box.
		/// </summary>
		private Size getThumbDim(Size imgSize){
			Size toRet = new Size(picPreview.Width, picPreview.Height);

			//i'm doing the dimensions as a raito, to enable thumbs for different
			// sized previewers
			double iWidth = imgSize.Width;
			double iHeight = imgSize.Height;

			if(imgSize.Width > imgSize.Height){
				//landscape
				double newR = iHeight/iWidth;
				toRet.Height = (int)(picPreview.Width * newR);
				return toRet;
			}else if(imgSize.Width < imgSize.Height){
				//portrait
				double newR = iWidth/iHeight;
				toRet.Width = (int)(picPreview.Height * newR);
				return toRet;
			}else{
				//square
				return toRet;
			}
		}
		/// <summary>
		/// Runs on its own thread. The file is opened with read-write sharing so a file in use can
		/// still be previewed. Only the thumbnail is kept, handed to the window through onWindow,
		/// and the full image and stream are closed straight after.
		/// </summary>
		private void previewPic(){
			try{
				using(FileStream myFs = new FileStream(lvwFiles.SelectedItems[0].SubItems[0].Text + "\\" + lvwFiles.SelectedItems[0].SubItems[1].Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using(System.Drawing.Image myImg = System.Drawing.Image.FromStream(myFs)){
					System.Drawing.Image thumb = myImg.GetThumbnailImage(getThumbDim(myImg.Size).Width, getThumbDim(myImg.Size).Height, null, IntPtr.Zero);
					onWindow(delegate{ this.picPreview.Image = thumb; });
				}
			}catch(Exception f){
				myIaForm.repError("Unable to preview Image", f.ToString());
			}
		}

		private void lvwFiles_SelectedIndexChanged(object sender, System.EventArgs e){
			try{
				// Previews only when something is selected and Preview is ticked.
				if((lvwFiles.SelectedItems.Count == 0) | !this.chkPreview.Checked){
					return;
				}
				if(validFileType(lvwFiles.SelectedItems[0].SubItems[1].Text)){
					Thread myThread = new Thread(new ThreadStart(previewPic));
					myThread.Name = "Preview Window";
					myThread.Start();
				}
			}catch(Exception f){
				myIaForm.repError("Unable to preview Image", f.ToString());
			}
		}

		// Under Mono a cloned item's sub-items keep the source item's place in its list, so items
		// are copied by their texts.
		private static ListViewItem copyItem(ListViewItem item){
			return new ListViewItem(new string[]{item.SubItems[0].Text, item.SubItems[1].Text}, 0);
		}

		/// <summary>
		/// The items are swapped as copies because a ListView item cannot sit in the list twice.
		/// The selection follows the moved item.
		/// </summary>
		private void switchListItemUp(){
			if(lvwSelect.SelectedItems.Count > 0){
				// The first item cannot move up.
				if(lvwSelect.SelectedItems[0].Index > 0){
					lvwSelect.BeginUpdate();
					int index = this.lvwSelect.SelectedItems[0].Index;
					ListViewItem swap = copyItem(this.lvwSelect.Items[index]);
					this.lvwSelect.Items[index] = copyItem(this.lvwSelect.Items[index - 1]);
					this.lvwSelect.Items[index - 1] = swap;
					this.lvwSelect.Items[index - 1].Selected = true;
					this.lvwSelect.Items[index].Selected = false;
					lvwSelect.EndUpdate();
					lvwSelect.Focus();
				}
			}
		}

		private void switchListItemDown(){
			if(lvwSelect.SelectedItems.Count > 0){
				// The last item cannot move down. With 3 items and index 1 selected, items 1 and 2
				// swap and index 2 becomes selected.
				if(lvwSelect.SelectedItems[0].Index < lvwSelect.Items.Count - 1){
					lvwSelect.BeginUpdate();
					int index = this.lvwSelect.SelectedItems[0].Index;
					ListViewItem swap = copyItem(this.lvwSelect.Items[index]);
					this.lvwSelect.Items[index] = copyItem(this.lvwSelect.Items[index + 1]);
					this.lvwSelect.Items[index + 1] = swap;
					this.lvwSelect.Items[index + 1].Selected = true;
					this.lvwSelect.Items[index].Selected = false;
					lvwSelect.EndUpdate();
					lvwSelect.Focus();
				}
			}
		}

		private void tbPdf_ValueChanged(object sender, System.EventArgs e){
			// PDF quality slider and number box kept in step, in the same way as the JPEG pair.
			this.numPdf.Value = tbPdf.Value;
		}

		private void numPdf_ValueChanged(object sender, System.EventArgs e){
			this.tbPdf.Value = (int)numPdf.Value;
		}

		private void fsw1_Changed(object sender, System.IO.FileSystemEventArgs e){
			// SynchronizingObject is this form, so watcher events arrive on the window thread. The
			// flag skips relisting while a job moves files.
			if(!this.working){
				populateFileView();
			}
		}

		private void fsw1_Renamed(object sender, System.IO.RenamedEventArgs e){
			if(!this.working){
				populateFileView();
			}
		}

		private void lvwSelect_SelectedIndexChanged(object sender, System.EventArgs e){
			try{
				// Unlike the left list, this preview is built synchronously on the window thread.
				if((lvwSelect.SelectedItems.Count > 0) & this.chkPreview.Checked){
					ListViewItem myItem = (ListViewItem)lvwSelect.SelectedItems[0].Clone();
					using(FileStream myFs = new FileStream(myItem.SubItems[0].Text + "\\" + myItem.SubItems[1].Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using(System.Drawing.Image myImg = System.Drawing.Image.FromStream(myFs)){
						this.picPreview.Image = myImg.GetThumbnailImage(getThumbDim(myImg.Size).Width, getThumbDim(myImg.Size).Height, null, IntPtr.Zero);
					}
				}
			}catch(Exception f){
				myIaForm.repError("Error in Selected Index Changed (lvwSelect)", f.ToString());
			}
		}

		private void btnUp_Click(object sender, System.EventArgs e){
			switchListItemUp();
		}

		private void btnDown_Click(object sender, System.EventArgs e){
			switchListItemDown();
		}

		private void cmbPdfComp_SelectedIndexChanged(object sender, System.EventArgs e){
			// Only CCITT Group 4 (index 2) needs 1-bit images.
			switch(cmbPdfComp.SelectedIndex){
				case 0: //auto
					this.BnW = false;
					break;
				case 1:
					this.BnW = false;
					break;
				case 2:
					this.BnW = true;
					break;
				case 3:
					this.BnW = false;
					break;
				case 4:
					this.BnW = false;
					break;
			}
		}

		/// <summary>
		/// Pads with leading zeros up to digits and never truncates: (7, 3) gives "007" and (1234,
		/// 2) gives "1234".
		/// </summary>
		private string formatNumber(int number, int digits){
			string toRet = number.ToString();
			while(toRet.Length < digits){
				toRet = "0"+toRet;
			}
			return toRet;
		}

		private void chkCombine_CheckedChanged(object sender, System.EventArgs e){
			// The box is shown only while Combine is ticked, because only Combine reads it.
			if(chkCombine.Checked){
				this.chkOpenPDF.Visible = true;
			}else{
				this.chkOpenPDF.Visible = false;
			}
		}

		/// <summary>
		/// Shows what the simple rename would make of the first chosen file, or of "filename" when
		/// none is chosen. It uses the same parts and calcDigits as fncRename.
		/// </summary>
		private void updatePreview(){
			if(this.tabControl1.SelectedTab != tabRename && this.tabCtrlRename.SelectedTab != tabSimple){
				return;
			}
			string toPreview = "";
			if(chkRenameStart.Checked){
				toPreview += formatNumber((int)numStart.Value, calcDigits(numStart.Value));
			}
			if(chkFilename.Checked){
				toPreview += validate(txtFilename.Text);
			}else{
				if(lvwSelect.Items.Count > 0){
					toPreview += Path.GetFileNameWithoutExtension(lvwSelect.Items[0].SubItems[1].Text);
				}else{
					toPreview += "filename";
				}
			}
			if(chkEndWith.Checked){
				toPreview += formatNumber((int)numEnds.Value, calcDigits(numEnds.Value));
			}
			txtPreview.Text = toPreview;
		}		

		/// <summary>
		/// Shared by both lists. Up and Down move a single selection one step. Right adds the left
		/// list's selection and Left removes the right list's selection, whichever list has focus.
		/// </summary>
		private void lvw_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e){
			if(((ListView)sender).Items.Count == 0){
				return;
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Up && ((ListView)sender).SelectedIndices.Count > 0){
				int myInd = ((ListView)sender).SelectedIndices[0];
				if(myInd >= 1){
					((ListView)sender).SelectedItems[0].Selected = false;					
					((ListView)sender).Items[myInd - 1].Selected = true;					
				}
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Down && ((ListView)sender).SelectedIndices.Count > 0){
				int myInd = ((ListView)sender).SelectedIndices[0];
				if(myInd < ((ListView)sender).Items.Count - 1){
					((ListView)sender).SelectedItems[0].Selected = false;					
					((ListView)sender).Items[myInd + 1].Selected = true;			
				}
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Right){
				this.btnAdd_Click(this, null);
			}
			if(e.KeyCode == System.Windows.Forms.Keys.Left){
				this.btnRemove_Click(this, null);
			}
		}
		
		private void chkPreview_CheckedChanged(object sender, System.EventArgs e){
			if(!chkPreview.Checked){
				this.picPreview.Image = null;
			}
		}

		private void numAdvStart_ValueChanged(object sender, System.EventArgs e){
			Advpreview();
		}

		private void numAdvDigits_ValueChanged(object sender, System.EventArgs e){
			Advpreview();
		}

		private void txtAdvRename_TextChanged(object sender, System.EventArgs e){
			Advpreview();
		}

		/// <summary>
		/// Does the replacements in the same order as fncRenameAdv and then strips invalid
		/// characters, showing the original name as "Sample" to match label3.
		/// </summary>
		private void Advpreview(){
			string toPreview = this.txtAdvRename.Text;
			toPreview = toPreview.Replace("<number>", formatNumber((int)numAdvStart.Value, (int)numAdvDigits.Value));
			toPreview = toPreview.Replace("<original>", "Sample");
			this.txtAdvPreview.Text = validate(toPreview);
		}

		/// <summary>
		/// Refreshes on each key so the preview follows typing in the numeric boxes before their
		/// values are committed.
		/// </summary>
		private void numAdv_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e){
			Advpreview();
		}

		/// <summary>
		/// Strips invalid characters as the user types while keeping the caret in place. For "ab?c"
		/// with the caret after '?', the cleaned prefix "ab" puts the caret at 2 in "abc". Setting
		/// Text fires this handler again, but the second pass finds nothing to strip.
		/// </summary>
		private void validateText(object sender, System.EventArgs e){
			TextBox box = (TextBox)sender;
			int caret = this.validate(box.Text.Substring(0, box.SelectionStart)).Length;
			box.Text = this.validate(box.Text);
			box.SelectionStart = caret;
		}

		/// <summary>
		/// Removes each of ? &lt; &gt; * " | : / \ by splitting on the character and joining the
		/// pieces. "a:b/c" becomes "abc", and an empty string stays empty.
		/// </summary>
		private string validate(string toVal){
			string invalidChar = "?<>*\"|:/\\";
			foreach(char elem in invalidChar.ToCharArray()){
				string[] parts = toVal.Split(elem);
				string toRet = "";
				foreach(string part in parts){
					toRet += part;
				}
				toVal = toRet;
			}
			return toVal;
		}




		private void chkRenameStart_CheckedChanged(object sender, System.EventArgs e){
			this.updatePreview();
		}

		private void numStart_ValueChanged(object sender, System.EventArgs e){
			this.updatePreview();
		}

		private void chkFilename_CheckedChanged(object sender, System.EventArgs e){
			this.updatePreview();
		}

		private void chkEndWith_CheckedChanged(object sender, System.EventArgs e){
			this.updatePreview();
		}

		private void numEnds_ValueChanged(object sender, System.EventArgs e){
			this.updatePreview();
		}

		/// <summary>
		/// Uses the same scrollbar width rule as populateFileView. Add, remove and clear call it
		/// too, because the item count decides whether a scrollbar shows.
		/// </summary>
		private void batchApp_Resize(object sender, System.EventArgs e){
			if((lvwFiles.Width - 4) != lvwFiles.ClientRectangle.Width){
				lvwFiles.Columns[1].Width = lvwFiles.Width - 20;
			}else{
				lvwFiles.Columns[1].Width = lvwFiles.Width - 4;
			}
			if((lvwSelect.Width - 4) != lvwSelect.ClientRectangle.Width){
				lvwSelect.Columns[1].Width = lvwSelect.Width - 20;
			}else{
				lvwSelect.Columns[1].Width = lvwSelect.Width - 4;
			}
			this.Invalidate();
		}

		private void button1_Click(object sender, System.EventArgs e){
			// The hidden debug button reports the two widths that the column rule compares.
			this.myIaForm.Ping((lvwSelect.Width - 4) + " x " + (lvwSelect.ClientRectangle.Width));
		}

		private void batchApp_Activated(object sender, System.EventArgs e){
			// Repaints the whole window each time it is activated.
			this.Invalidate();
		}
	}
}
