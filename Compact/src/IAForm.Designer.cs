using System.IO;
using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Twain;
using Atalasoft.Utils;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Atalasoft.Imaging.Codec.Pdf;
using System.Diagnostics;

namespace Compact
{
    public partial class IAForm : BaseForm
    {        
        
        


		#region Windows Form Designer generated code
		
	
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IAForm));
            this.thumbnailView = new Atalasoft.Imaging.WinControls.ThumbnailView();
            this.cmThumb = new System.Windows.Forms.ContextMenu();
            this.mnRefreshThumbs = new System.Windows.Forms.MenuItem();
            this.mnRefreshAllThumbs = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnFile = new System.Windows.Forms.MenuItem();
            this.mnNew = new System.Windows.Forms.MenuItem();
            this.mnScan = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnOpen = new System.Windows.Forms.MenuItem();
            this.mnPdf = new System.Windows.Forms.MenuItem();
            this.mnSaveAs = new System.Windows.Forms.MenuItem();
            this.mnPrint = new System.Windows.Forms.MenuItem();
            this.mnEmail = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnClose = new System.Windows.Forms.MenuItem();
            this.mnExit = new System.Windows.Forms.MenuItem();
            this.mnEdit = new System.Windows.Forms.MenuItem();
            this.mnUndo = new System.Windows.Forms.MenuItem();
            this.mnRedo = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnCut = new System.Windows.Forms.MenuItem();
            this.mnCopy = new System.Windows.Forms.MenuItem();
            this.mnPaste = new System.Windows.Forms.MenuItem();
            this.mnDelete = new System.Windows.Forms.MenuItem();
            this.mnFit = new System.Windows.Forms.MenuItem();
            this.mnAA = new System.Windows.Forms.MenuItem();
            this.mnAANone = new System.Windows.Forms.MenuItem();
            this.mnAAGrey = new System.Windows.Forms.MenuItem();
            this.mnAAFull = new System.Windows.Forms.MenuItem();
            this.mnFitImage = new System.Windows.Forms.MenuItem();
            this.mnFitNone = new System.Windows.Forms.MenuItem();
            this.mnFitBest = new System.Windows.Forms.MenuItem();
            this.mnBestShrink = new System.Windows.Forms.MenuItem();
            this.mnFitWidth = new System.Windows.Forms.MenuItem();
            this.mnFitHeight = new System.Windows.Forms.MenuItem();
            this.mnMouseTools = new System.Windows.Forms.MenuItem();
            this.mnMouseNone = new System.Windows.Forms.MenuItem();
            this.mnMouseMagnifier = new System.Windows.Forms.MenuItem();
            this.mnMouseZoom = new System.Windows.Forms.MenuItem();
            this.mnMouseArea = new System.Windows.Forms.MenuItem();
            this.mnMousePan = new System.Windows.Forms.MenuItem();
            this.mnMouseReview = new System.Windows.Forms.MenuItem();
            this.mnOptions = new System.Windows.Forms.MenuItem();
            this.mnServer = new System.Windows.Forms.MenuItem();
            this.mnBuffering = new System.Windows.Forms.MenuItem();
            this.mnSaveOption = new System.Windows.Forms.MenuItem();
            this.mnUpperCase = new System.Windows.Forms.MenuItem();
            this.mnImage = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnThumb = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.mnSharpen = new System.Windows.Forms.MenuItem();
            this.mnBlur = new System.Windows.Forms.MenuItem();
            this.mnDust = new System.Windows.Forms.MenuItem();
            this.mnEmbos = new System.Windows.Forms.MenuItem();
            this.mnAddNoise = new System.Windows.Forms.MenuItem();
            this.mnRedeye = new System.Windows.Forms.MenuItem();
            this.mnBrightContr = new System.Windows.Forms.MenuItem();
            this.mnSaturation = new System.Windows.Forms.MenuItem();
            this.mnAuto = new System.Windows.Forms.MenuItem();
            this.mnSepia = new System.Windows.Forms.MenuItem();
            this.mnInvert = new System.Windows.Forms.MenuItem();
            this.mnImageDespeck = new System.Windows.Forms.MenuItem();
            this.mnImageDeskew = new System.Windows.Forms.MenuItem();
            this.mnResize = new System.Windows.Forms.MenuItem();
            this.mnInfo = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.mnTextColor = new System.Windows.Forms.MenuItem();
            this.mnRed = new System.Windows.Forms.MenuItem();
            this.mnBlue = new System.Windows.Forms.MenuItem();
            this.mnGreen = new System.Windows.Forms.MenuItem();
            this.mnBlack = new System.Windows.Forms.MenuItem();
            this.mnYellow = new System.Windows.Forms.MenuItem();
            this.mnText = new System.Windows.Forms.MenuItem();
            this.mnTextSmall = new System.Windows.Forms.MenuItem();
            this.mnTextMedium = new System.Windows.Forms.MenuItem();
            this.mnTextLarge = new System.Windows.Forms.MenuItem();
            this.mnHighlight = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnRotate = new System.Windows.Forms.MenuItem();
            this.mnRotateC = new System.Windows.Forms.MenuItem();
            this.mnRotateCC = new System.Windows.Forms.MenuItem();
            this.mnRotate180 = new System.Windows.Forms.MenuItem();
            this.mnFlip = new System.Windows.Forms.MenuItem();
            this.mnFlipH = new System.Windows.Forms.MenuItem();
            this.mnFlipV = new System.Windows.Forms.MenuItem();
            this.mnPixel = new System.Windows.Forms.MenuItem();
            this.menuBit1 = new System.Windows.Forms.MenuItem();
            this.menuBit4 = new System.Windows.Forms.MenuItem();
            this.menuBit8 = new System.Windows.Forms.MenuItem();
            this.menuBit8Gray = new System.Windows.Forms.MenuItem();
            this.menuBit16Gray = new System.Windows.Forms.MenuItem();
            this.menuBit24 = new System.Windows.Forms.MenuItem();
            this.menuBit32 = new System.Windows.Forms.MenuItem();
            this.menuBit32Alpha = new System.Windows.Forms.MenuItem();
            this.menuBit32Cmyk = new System.Windows.Forms.MenuItem();
            this.mnPage = new System.Windows.Forms.MenuItem();
            this.mnFirst = new System.Windows.Forms.MenuItem();
            this.mnPrev = new System.Windows.Forms.MenuItem();
            this.mnNext = new System.Windows.Forms.MenuItem();
            this.mnLast = new System.Windows.Forms.MenuItem();
            this.mnGoto = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnInsert = new System.Windows.Forms.MenuItem();
            this.mnReplace = new System.Windows.Forms.MenuItem();
            this.mnRemove = new System.Windows.Forms.MenuItem();
            this.mnMove = new System.Windows.Forms.MenuItem();
            this.mnExtract = new System.Windows.Forms.MenuItem();
            this.mnExtractJpg = new System.Windows.Forms.MenuItem();
            this.mnRenameMenu = new System.Windows.Forms.MenuItem();
            this.mnBR = new System.Windows.Forms.MenuItem();
            this.mnRenamer = new System.Windows.Forms.MenuItem();
            this.mnPrefix = new System.Windows.Forms.MenuItem();
            this.mnSuffix = new System.Windows.Forms.MenuItem();
            this.mnResetPrefix = new System.Windows.Forms.MenuItem();
            this.mnUseOrig = new System.Windows.Forms.MenuItem();
            this.mnTools = new System.Windows.Forms.MenuItem();
            this.mnBatchRename = new System.Windows.Forms.MenuItem();
            this.mnConvert = new System.Windows.Forms.MenuItem();
            this.mnEvaluation = new System.Windows.Forms.MenuItem();
            this.mnBuy = new System.Windows.Forms.MenuItem();
            this.mnIAWeb = new System.Windows.Forms.MenuItem();
            this.mnTELDANO = new System.Windows.Forms.MenuItem();
            this.mnHelp = new System.Windows.Forms.MenuItem();
            this.mnAbout = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnBug = new System.Windows.Forms.MenuItem();
            this.mnFeedback = new System.Windows.Forms.MenuItem();
            this.mnFeature = new System.Windows.Forms.MenuItem();
            this.mnDebug = new System.Windows.Forms.MenuItem();
            this.mnError = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnLog = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mnCountLayers = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mnSave = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.stbBtm = new System.Windows.Forms.StatusBar();
            this.stbPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.stbPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.stbPanel3 = new System.Windows.Forms.StatusBarPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tbPoint = new System.Windows.Forms.ToolBarButton();
            this.tbZoom = new System.Windows.Forms.ToolBarButton();
            this.ZoomMenu = new System.Windows.Forms.ContextMenu();
            this.mn20 = new System.Windows.Forms.MenuItem();
            this.mn50 = new System.Windows.Forms.MenuItem();
            this.mn100 = new System.Windows.Forms.MenuItem();
            this.mn200 = new System.Windows.Forms.MenuItem();
            this.mn500 = new System.Windows.Forms.MenuItem();
            this.mnZFit = new System.Windows.Forms.MenuItem();
            this.magnifierButton = new System.Windows.Forms.ToolBarButton();
            this.tbZoomArea = new System.Windows.Forms.ToolBarButton();
            this.panButton = new System.Windows.Forms.ToolBarButton();
            this.tbSep5 = new System.Windows.Forms.ToolBarButton();
            this.tbSelect = new System.Windows.Forms.ToolBarButton();
            this.tbCrop = new System.Windows.Forms.ToolBarButton();
            this.btnDir = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.txtRename = new System.Windows.Forms.TextBox();
            this.fbd1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lvwFiles = new System.Windows.Forms.ListView();
            this.fsw1 = new System.IO.FileSystemWatcher();
            this.lblFiles = new System.Windows.Forms.Label();
            this.btnMulti = new System.Windows.Forms.Button();
            this.pnlRename = new System.Windows.Forms.Panel();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.btnRenameClose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.View1Menu = new System.Windows.Forms.ContextMenu();
            this.mnBurnAll = new System.Windows.Forms.MenuItem();
            this.mnBurn = new System.Windows.Forms.MenuItem();
            this.mnClearBurn = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.View1 = new Atalasoft.Imaging.Annotate.AnnotateViewer();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnRefreshThumbs = new System.Windows.Forms.Button();
            this.lblDir = new System.Windows.Forms.Label();
            this.btnShrink = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.recSelect1 = new Atalasoft.Imaging.WinControls.RectangleSelection();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbNew = new System.Windows.Forms.ToolBarButton();
            this.tbScan = new System.Windows.Forms.ToolBarButton();
            this.tbOpen = new System.Windows.Forms.ToolBarButton();
            this.tbSave = new System.Windows.Forms.ToolBarButton();
            this.tbDelete = new System.Windows.Forms.ToolBarButton();
            this.Sep1 = new System.Windows.Forms.ToolBarButton();
            this.tbCut = new System.Windows.Forms.ToolBarButton();
            this.tbCopy = new System.Windows.Forms.ToolBarButton();
            this.tbPaste = new System.Windows.Forms.ToolBarButton();
            this.Sep2 = new System.Windows.Forms.ToolBarButton();
            this.tbPrevDoc = new System.Windows.Forms.ToolBarButton();
            this.tbPrevPage = new System.Windows.Forms.ToolBarButton();
            this.tbNextPage = new System.Windows.Forms.ToolBarButton();
            this.tbNextDoc = new System.Windows.Forms.ToolBarButton();
            this.Sep4 = new System.Windows.Forms.ToolBarButton();
            this.tbSameDir = new System.Windows.Forms.ToolBarButton();
            this.tbTargetDir = new System.Windows.Forms.ToolBarButton();
            this.tbKeep = new System.Windows.Forms.ToolBarButton();
            this.toolBar2 = new System.Windows.Forms.ToolBar();
            this.tbReview = new System.Windows.Forms.ToolBarButton();
            this.tbHighlight = new System.Windows.Forms.ToolBarButton();
            this.cmColor = new System.Windows.Forms.ContextMenu();
            this.cmRed = new System.Windows.Forms.MenuItem();
            this.cmGreen = new System.Windows.Forms.MenuItem();
            this.cmBlue = new System.Windows.Forms.MenuItem();
            this.cmYellow = new System.Windows.Forms.MenuItem();
            this.cmBlack = new System.Windows.Forms.MenuItem();
            this.tbAddText = new System.Windows.Forms.ToolBarButton();
            this.cmText = new System.Windows.Forms.ContextMenu();
            this.cmSmall = new System.Windows.Forms.MenuItem();
            this.cmMed = new System.Windows.Forms.MenuItem();
            this.cmLarge = new System.Windows.Forms.MenuItem();
            this.Sep6 = new System.Windows.Forms.ToolBarButton();
            this.Sep3 = new System.Windows.Forms.ToolBarButton();
            this.tbRotateCCW = new System.Windows.Forms.ToolBarButton();
            this.tbRotateCW = new System.Windows.Forms.ToolBarButton();
            this.tbCount = new System.Windows.Forms.ToolBarButton();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.annotationController1 = new Atalasoft.Imaging.Annotate.AnnotationController();
            this.ImageView = new System.Windows.Forms.ContextMenu();
            this.mnNextDoc = new System.Windows.Forms.MenuItem();
            this.mnPrevDoc = new System.Windows.Forms.MenuItem();
            this.PastedImageMenu = new System.Windows.Forms.ContextMenu();
            this.mnEmbedImage = new System.Windows.Forms.MenuItem();
            this.mnRemoveImage = new System.Windows.Forms.MenuItem();
            this.TextMenu = new System.Windows.Forms.ContextMenu();
            this.mnEmbedText = new System.Windows.Forms.MenuItem();
            this.mnRemoveText = new System.Windows.Forms.MenuItem();
            this.HighlightMenu = new System.Windows.Forms.ContextMenu();
            this.mnEmbedHighlight = new System.Windows.Forms.MenuItem();
            this.mnRemoveHighlight = new System.Windows.Forms.MenuItem();
            this.OIFD = new Atalasoft.Imaging.WinControls.OpenImageFileDialog();
            this.acquisition2 = new Atalasoft.Twain.Acquisition();
            this.mnPro = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fsw1)).BeginInit();
            this.pnlRename.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // thumbnailView
            // 
            this.thumbnailView.BackColor = System.Drawing.SystemColors.Window;
            this.thumbnailView.ContextMenu = this.cmThumb;
            this.thumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbnailView.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            this.thumbnailView.LabelWrap = true;
            this.thumbnailView.LoadErrorMessage = "";
            this.thumbnailView.LoadMethod = Atalasoft.Imaging.WinControls.ThumbLoadMethod.Custom;
            this.thumbnailView.Location = new System.Drawing.Point(0, 24);
            this.thumbnailView.MultiSelect = false;
            this.thumbnailView.Name = "TV1";
            this.thumbnailView.Size = new System.Drawing.Size(149, 421);
            this.thumbnailView.TabIndex = 0;
            this.thumbnailView.ThumbnailSize = new System.Drawing.Size(100, 100);
            this.thumbnailView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TV1_KeyDown);
            this.thumbnailView.SelectedIndexChanged += new System.EventHandler(this.TV1_SelectedIndexChanged);
            // 
            // cmThumb
            // 
            this.cmThumb.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnRefreshThumbs,
						this.mnRefreshAllThumbs});
            // 
            // mnRefreshThumbs
            // 
            this.mnRefreshThumbs.Index = 0;
            this.mnRefreshThumbs.Text = "&Refresh";
            this.mnRefreshThumbs.Click += new System.EventHandler(this.mnRefreshThumbs_Click);
            // 
            // mnRefreshAllThumbs
            // 
            this.mnRefreshAllThumbs.Index = 1;
            this.mnRefreshAllThumbs.Text = "Refresh &All";
            this.mnRefreshAllThumbs.Click += new System.EventHandler(this.mnRefreshAllThumbs_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFile,
						this.mnEdit,
						this.mnFit,
						this.mnOptions,
						this.mnImage,
						this.mnPage,
						this.mnRenameMenu,
						this.mnTools,
						this.mnEvaluation,
						this.mnHelp,
						this.mnDebug,
						this.mnPro});
            // 
            // mnFile
            // 
            this.mnFile.Index = 0;
            this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnNew,
						this.mnScan,
						this.menuItem3,
						this.mnOpen,
						this.mnPdf,
						this.mnSaveAs,
						this.mnPrint,
						this.mnEmail,
						this.menuItem4,
						this.mnClose,
						this.mnExit});
            this.mnFile.Text = "&File";
            // 
            // mnNew
            // 
            this.mnNew.Index = 0;
            this.mnNew.Text = "&New";
            this.mnNew.Click += new System.EventHandler(this.mnNew_Click);
            // 
            // mnScan
            // 
            this.mnScan.Index = 1;
            this.mnScan.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.mnScan.Text = "Sc&an";
            this.mnScan.Click += new System.EventHandler(this.mnScan_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // mnOpen
            // 
            this.mnOpen.Index = 3;
            this.mnOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnOpen.Text = "&Open";
            this.mnOpen.Click += new System.EventHandler(this.mnOpen_Click);
            // 
            // mnPdf
            // 
            this.mnPdf.Index = 4;
            this.mnPdf.Text = "Open P&df";
            this.mnPdf.Click += new System.EventHandler(this.mnPdf_Click);
            // 
            // mnSaveAs
            // 
            this.mnSaveAs.Index = 5;
            this.mnSaveAs.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnSaveAs.Text = "&Save";
            this.mnSaveAs.Click += new System.EventHandler(this.mnSaveAs_Click);
            // 
            // mnPrint
            // 
            this.mnPrint.Index = 6;
            this.mnPrint.Text = "&Print...";
            this.mnPrint.Click += new System.EventHandler(this.mnPrint_Click);
            // 
            // mnEmail
            // 
            this.mnEmail.Enabled = false;
            this.mnEmail.Index = 7;
            this.mnEmail.Text = "&Email...";
            this.mnEmail.Visible = false;
            this.mnEmail.Click += new System.EventHandler(this.mnEmail_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 8;
            this.menuItem4.Text = "-";
            // 
            // mnClose
            // 
            this.mnClose.Index = 9;
            this.mnClose.Text = "&Close Image";
            this.mnClose.Click += new System.EventHandler(this.mnClose_Click);
            // 
            // mnExit
            // 
            this.mnExit.Index = 10;
            this.mnExit.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftX;
            this.mnExit.Text = "E&xit";
            this.mnExit.Click += new System.EventHandler(this.mnExit_Click);
            // 
            // mnEdit
            // 
            this.mnEdit.Index = 1;
            this.mnEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnUndo,
						this.mnRedo,
						this.menuItem2,
						this.mnCut,
						this.mnCopy,
						this.mnPaste,
						this.mnDelete});
            this.mnEdit.Text = "&Edit";
            // 
            // mnUndo
            // 
            this.mnUndo.Index = 0;
            this.mnUndo.Text = "&Undo";
            this.mnUndo.Click += new System.EventHandler(this.mnUndo_Click);
            // 
            // mnRedo
            // 
            this.mnRedo.Index = 1;
            this.mnRedo.Text = "&Redo";
            this.mnRedo.Click += new System.EventHandler(this.mnRedo_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnCut
            // 
            this.mnCut.Index = 3;
            this.mnCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.mnCut.Text = "&Cut";
            this.mnCut.Click += new System.EventHandler(this.mnCut_Click);
            // 
            // mnCopy
            // 
            this.mnCopy.Index = 4;
            this.mnCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.mnCopy.Text = "C&opy";
            this.mnCopy.Click += new System.EventHandler(this.mnCopy_Click);
            // 
            // mnPaste
            // 
            this.mnPaste.Index = 5;
            this.mnPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.mnPaste.Text = "&Paste";
            this.mnPaste.Click += new System.EventHandler(this.mnPaste_Click);
            // 
            // mnDelete
            // 
            this.mnDelete.Enabled = false;
            this.mnDelete.Index = 6;
            this.mnDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.mnDelete.Text = "&Delete";
            this.mnDelete.Click += new System.EventHandler(this.mnDelete_Click);
            // 
            // mnFit
            // 
            this.mnFit.Index = 2;
            this.mnFit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnAA,
						this.mnFitImage,
						this.mnMouseTools});
            this.mnFit.Text = "&View";
            // 
            // mnAA
            // 
            this.mnAA.Index = 0;
            this.mnAA.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnAANone,
						this.mnAAGrey,
						this.mnAAFull});
            this.mnAA.Text = "&Smoothing";
            // 
            // mnAANone
            // 
            this.mnAANone.Checked = true;
            this.mnAANone.Index = 0;
            this.mnAANone.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.mnAANone.Text = "None";
            this.mnAANone.Click += new System.EventHandler(this.mnAANone_Click);
            // 
            // mnAAGrey
            // 
            this.mnAAGrey.Index = 1;
            this.mnAAGrey.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.mnAAGrey.Text = "Grey";
            this.mnAAGrey.Click += new System.EventHandler(this.mnAAGrey_Click);
            // 
            // mnAAFull
            // 
            this.mnAAFull.Index = 2;
            this.mnAAFull.Shortcut = System.Windows.Forms.Shortcut.F4;
            this.mnAAFull.Text = "Full";
            this.mnAAFull.Click += new System.EventHandler(this.mnAAFull_Click);
            // 
            // mnFitImage
            // 
            this.mnFitImage.Index = 1;
            this.mnFitImage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFitNone,
						this.mnFitBest,
						this.mnBestShrink,
						this.mnFitWidth,
						this.mnFitHeight});
            this.mnFitImage.Text = "&Fit Image";
            // 
            // mnFitNone
            // 
            this.mnFitNone.Checked = true;
            this.mnFitNone.Index = 0;
            this.mnFitNone.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.mnFitNone.Text = "&None";
            this.mnFitNone.Click += new System.EventHandler(this.mnFitNone_Click);
            // 
            // mnFitBest
            // 
            this.mnFitBest.Index = 1;
            this.mnFitBest.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.mnFitBest.Text = "&Best Fit";
            this.mnFitBest.Click += new System.EventHandler(this.mnFitBest_Click);
            // 
            // mnBestShrink
            // 
            this.mnBestShrink.Index = 2;
            this.mnBestShrink.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.mnBestShrink.Text = "Best Fit Shrink Only";
            this.mnBestShrink.Click += new System.EventHandler(this.mnBestShrink_Click);
            // 
            // mnFitWidth
            // 
            this.mnFitWidth.Index = 3;
            this.mnFitWidth.Shortcut = System.Windows.Forms.Shortcut.F8;
            this.mnFitWidth.Text = "Fit &Width";
            this.mnFitWidth.Click += new System.EventHandler(this.mnFitWidth_Click);
            // 
            // mnFitHeight
            // 
            this.mnFitHeight.Index = 4;
            this.mnFitHeight.Shortcut = System.Windows.Forms.Shortcut.F9;
            this.mnFitHeight.Text = "Fit &Height";
            this.mnFitHeight.Click += new System.EventHandler(this.mnFitHeight_Click);
            // 
            // mnMouseTools
            // 
            this.mnMouseTools.Index = 2;
            this.mnMouseTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnMouseNone,
						this.mnMouseMagnifier,
						this.mnMouseZoom,
						this.mnMouseArea,
						this.mnMousePan,
						this.mnMouseReview});
            this.mnMouseTools.Text = "&Tools";
            // 
            // mnMouseNone
            // 
            this.mnMouseNone.Checked = true;
            this.mnMouseNone.Index = 0;
            this.mnMouseNone.Text = "&None";
            this.mnMouseNone.Click += new System.EventHandler(this.mnMouseNone_Click);
            // 
            // mnMouseMagnifier
            // 
            this.mnMouseMagnifier.Index = 1;
            this.mnMouseMagnifier.Text = "&Magnifier";
            this.mnMouseMagnifier.Click += new System.EventHandler(this.mnMouseMagnifier_Click);
            // 
            // mnMouseZoom
            // 
            this.mnMouseZoom.Index = 2;
            this.mnMouseZoom.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.mnMouseZoom.Text = "&Zoom";
            this.mnMouseZoom.Click += new System.EventHandler(this.mnMouseZoom_Click);
            // 
            // mnMouseArea
            // 
            this.mnMouseArea.Index = 3;
            this.mnMouseArea.Text = "Zoom &Area";
            this.mnMouseArea.Click += new System.EventHandler(this.mnMouseArea_Click);
            // 
            // mnMousePan
            // 
            this.mnMousePan.Index = 4;
            this.mnMousePan.Text = "&Pan";
            this.mnMousePan.Click += new System.EventHandler(this.mnMousePan_Click);
            // 
            // mnMouseReview
            // 
            this.mnMouseReview.Index = 5;
            this.mnMouseReview.Text = "&Review";
            this.mnMouseReview.Click += new System.EventHandler(this.mnMouseReview_Click);
            // 
            // mnOptions
            // 
            this.mnOptions.Index = 3;
            this.mnOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnSaveOption});
            this.mnOptions.Text = "&Options";
            // 
            // mnServer
            // 
            this.mnServer.Index = 1;
            this.mnServer.Text = "&Server";
            this.mnServer.Click += new System.EventHandler(this.mnServer_Click);
            // 
            // mnBuffering
            // 
            this.mnBuffering.Index = 2;
            this.mnBuffering.Text = "&Buffering";
            this.mnBuffering.Click += new System.EventHandler(this.mnBuffering_Click);
            // 
            // mnSaveOption
            // 
            this.mnSaveOption.Index = 0;
            this.mnSaveOption.Text = "Set Sa&ve Defaults";
            this.mnSaveOption.Click += new System.EventHandler(this.mnSaveOption_Click);
            // 
            // mnUpperCase
            // 
            this.mnUpperCase.Checked = true;
            this.mnUpperCase.Index = 0;
            this.mnUpperCase.Text = "Always Upper Case";
            this.mnUpperCase.Click += new System.EventHandler(this.mnUpperCase_Click);
            // 
            // mnImage
            // 
            this.mnImage.Index = 4;
            this.mnImage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.menuItem7,
						this.mnThumb,
						this.menuItem1,
						this.menuItem9,
						this.mnInvert,
						this.mnImageDespeck,
						this.mnImageDeskew,
						this.mnResize,
						this.mnInfo,
						this.menuItem12,
						this.mnTextColor,
						this.mnText,
						this.mnHighlight,
						this.menuItem6,
						this.mnRotate,
						this.mnFlip,
						this.mnPixel});
            this.mnImage.Text = "&Image";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 0;
            this.menuItem7.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.menuItem7.Text = "&Scan";
            this.menuItem7.Click += new System.EventHandler(this.mnScan_Click);
            // 
            // mnThumb
            // 
            this.mnThumb.Index = 1;
            this.mnThumb.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            this.mnThumb.Text = "&Make Thumbnail";
            this.mnThumb.Click += new System.EventHandler(this.mnThumb_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 3;
            this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnSharpen,
						this.mnBlur,
						this.mnDust,
						this.mnEmbos,
						this.mnAddNoise,
						this.mnRedeye,
						this.mnBrightContr,
						this.mnSaturation,
						this.mnAuto,
						this.mnSepia});
            this.menuItem9.Text = "&Adjust";
            // 
            // mnSharpen
            // 
            this.mnSharpen.Index = 0;
            this.mnSharpen.Text = "&Sharpen";
            this.mnSharpen.Click += new System.EventHandler(this.mnSharpen_Click);
            // 
            // mnBlur
            // 
            this.mnBlur.Index = 1;
            this.mnBlur.Text = "&Blur";
            this.mnBlur.Click += new System.EventHandler(this.mnBlur_Click);
            // 
            // mnDust
            // 
            this.mnDust.Index = 2;
            this.mnDust.Text = "&Remove Dust/Scratch";
            this.mnDust.Click += new System.EventHandler(this.mnDust_Click);
            // 
            // mnEmbos
            // 
            this.mnEmbos.Index = 3;
            this.mnEmbos.Text = "&Emboss";
            this.mnEmbos.Click += new System.EventHandler(this.mnEmbos_Click);
            // 
            // mnAddNoise
            // 
            this.mnAddNoise.Index = 4;
            this.mnAddNoise.Text = "&Add Noise";
            this.mnAddNoise.Click += new System.EventHandler(this.mnAddNoise_Click);
            // 
            // mnRedeye
            // 
            this.mnRedeye.Index = 5;
            this.mnRedeye.Text = "Red E&ye Remove";
            this.mnRedeye.Click += new System.EventHandler(this.mnRedeye_Click);
            // 
            // mnBrightContr
            // 
            this.mnBrightContr.Index = 6;
            this.mnBrightContr.Text = "Br&ightness/Contrast";
            this.mnBrightContr.Click += new System.EventHandler(this.mnBrightContr_Click);
            // 
            // mnSaturation
            // 
            this.mnSaturation.Index = 7;
            this.mnSaturation.Text = "Sa&turation";
            this.mnSaturation.Click += new System.EventHandler(this.mnSaturation_Click);
            // 
            // mnAuto
            // 
            this.mnAuto.Index = 8;
            this.mnAuto.Text = "A&utomatic Adjustments";
            this.mnAuto.Click += new System.EventHandler(this.mnAuto_Click);
            // 
            // mnSepia
            // 
            this.mnSepia.Index = 9;
            this.mnSepia.Text = "Se&pia";
            this.mnSepia.Click += new System.EventHandler(this.mnSepia_Click);
            // 
            // mnInvert
            // 
            this.mnInvert.Index = 4;
            this.mnInvert.Text = "In&vert";
            this.mnInvert.Click += new System.EventHandler(this.mnInvert_Click);
            // 
            // mnImageDespeck
            // 
            this.mnImageDespeck.Index = 5;
            this.mnImageDespeck.Text = "&Remove noise";
            this.mnImageDespeck.Click += new System.EventHandler(this.mnImageDespeck_Click);
            // 
            // mnImageDeskew
            // 
            this.mnImageDeskew.Index = 6;
            this.mnImageDeskew.Text = "&Deskew";
            this.mnImageDeskew.Click += new System.EventHandler(this.mnImageDeskew_Click);
            // 
            // mnResize
            // 
            this.mnResize.Index = 7;
            this.mnResize.Text = "Resi&ze";
            this.mnResize.Click += new System.EventHandler(this.mnResize_Click);
            // 
            // mnInfo
            // 
            this.mnInfo.Index = 8;
            this.mnInfo.Text = "&Information";
            this.mnInfo.Click += new System.EventHandler(this.mnInfo_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 9;
            this.menuItem12.Text = "-";
            // 
            // mnTextColor
            // 
            this.mnTextColor.Index = 10;
            this.mnTextColor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnRed,
						this.mnBlue,
						this.mnGreen,
						this.mnBlack,
						this.mnYellow});
            this.mnTextColor.Text = "Select Color";
            // 
            // mnRed
            // 
            this.mnRed.Index = 0;
            this.mnRed.Text = "Red";
            this.mnRed.Click += new System.EventHandler(this.mnRed_Click);
            // 
            // mnBlue
            // 
            this.mnBlue.Index = 1;
            this.mnBlue.Text = "Blue";
            this.mnBlue.Click += new System.EventHandler(this.mnBlue_Click);
            // 
            // mnGreen
            // 
            this.mnGreen.Index = 2;
            this.mnGreen.Text = "Green";
            this.mnGreen.Click += new System.EventHandler(this.mnGreen_Click);
            // 
            // mnBlack
            // 
            this.mnBlack.Index = 3;
            this.mnBlack.Text = "Black";
            this.mnBlack.Click += new System.EventHandler(this.mnBlack_Click);
            // 
            // mnYellow
            // 
            this.mnYellow.Index = 4;
            this.mnYellow.Text = "Yellow";
            this.mnYellow.Click += new System.EventHandler(this.mnYellow_Click);
            // 
            // mnText
            // 
            this.mnText.Index = 11;
            this.mnText.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnTextSmall,
						this.mnTextMedium,
						this.mnTextLarge});
            this.mnText.Text = "Add &Text";
            // 
            // mnTextSmall
            // 
            this.mnTextSmall.Index = 0;
            this.mnTextSmall.Text = "Small";
            this.mnTextSmall.Click += new System.EventHandler(this.mnTextSmall_Click);
            // 
            // mnTextMedium
            // 
            this.mnTextMedium.Index = 1;
            this.mnTextMedium.Text = "Medium";
            this.mnTextMedium.Click += new System.EventHandler(this.mnTextMedium_Click);
            // 
            // mnTextLarge
            // 
            this.mnTextLarge.Index = 2;
            this.mnTextLarge.Text = "Large";
            this.mnTextLarge.Click += new System.EventHandler(this.mnTextLarge_Click);
            // 
            // mnHighlight
            // 
            this.mnHighlight.Index = 12;
            this.mnHighlight.Text = "Highlighter";
            this.mnHighlight.Click += new System.EventHandler(this.mnHighlight_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 13;
            this.menuItem6.Text = "-";
            // 
            // mnRotate
            // 
            this.mnRotate.Index = 14;
            this.mnRotate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnRotateC,
						this.mnRotateCC,
						this.mnRotate180});
            this.mnRotate.Text = "R&otate";
            // 
            // mnRotateC
            // 
            this.mnRotateC.Index = 0;
            this.mnRotateC.Text = "&Clockwise 90";
            this.mnRotateC.Click += new System.EventHandler(this.mnRotateC_Click);
            // 
            // mnRotateCC
            // 
            this.mnRotateCC.Index = 1;
            this.mnRotateCC.Text = "C&ounter-Clockwise 90";
            this.mnRotateCC.Click += new System.EventHandler(this.mnRotateCC_Click);
            // 
            // mnRotate180
            // 
            this.mnRotate180.Index = 2;
            this.mnRotate180.Text = "&180";
            this.mnRotate180.Click += new System.EventHandler(this.mnRotate180_Click);
            // 
            // mnFlip
            // 
            this.mnFlip.Index = 15;
            this.mnFlip.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFlipH,
						this.mnFlipV});
            this.mnFlip.Text = "&Flip";
            // 
            // mnFlipH
            // 
            this.mnFlipH.Index = 0;
            this.mnFlipH.Text = "&Horizontally";
            this.mnFlipH.Click += new System.EventHandler(this.mnFlipH_Click);
            // 
            // mnFlipV
            // 
            this.mnFlipV.Index = 1;
            this.mnFlipV.Text = "&Vertically";
            this.mnFlipV.Click += new System.EventHandler(this.mnFlipV_Click);
            // 
            // mnPixel
            // 
            this.mnPixel.Index = 16;
            this.mnPixel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.menuBit1,
						this.menuBit4,
						this.menuBit8,
						this.menuBit8Gray,
						this.menuBit16Gray,
						this.menuBit24,
						this.menuBit32,
						this.menuBit32Alpha,
						this.menuBit32Cmyk});
            this.mnPixel.Text = "&Colour Depth";
            // 
            // menuBit1
            // 
            this.menuBit1.Index = 0;
            this.menuBit1.Text = "1 bit Black and White";
            this.menuBit1.Click += new System.EventHandler(this.mn1_Click);
            // 
            // menuBit4
            // 
            this.menuBit4.Index = 1;
            this.menuBit4.Text = "4 bit Indexed";
            this.menuBit4.Click += new System.EventHandler(this.mn4_Click);
            // 
            // menuBit8
            // 
            this.menuBit8.Index = 2;
            this.menuBit8.Text = "8 bit Indexed";
            this.menuBit8.Click += new System.EventHandler(this.mn8_Click);
            // 
            // menuBit8Gray
            // 
            this.menuBit8Gray.Index = 3;
            this.menuBit8Gray.Text = "8 bit Grayscale";
            this.menuBit8Gray.Click += new System.EventHandler(this.mn8g_Click);
            // 
            // menuBit16Gray
            // 
            this.menuBit16Gray.Index = 4;
            this.menuBit16Gray.Text = "16 bit Grayscale";
            this.menuBit16Gray.Click += new System.EventHandler(this.mn16g_Click);
            // 
            // menuBit24
            // 
            this.menuBit24.Index = 5;
            this.menuBit24.Text = "24 bit RGB";
            this.menuBit24.Click += new System.EventHandler(this.mn24_Click);
            // 
            // menuBit32
            // 
            this.menuBit32.Index = 6;
            this.menuBit32.Text = "32 bit RGB";
            this.menuBit32.Click += new System.EventHandler(this.mn32_Click);
            // 
            // menuBit32Alpha
            // 
            this.menuBit32Alpha.Index = 7;
            this.menuBit32Alpha.Text = "32 bit RGB + Alpha";
            this.menuBit32Alpha.Click += new System.EventHandler(this.mn32a_Click);
            // 
            // menuBit32Cmyk
            // 
            this.menuBit32Cmyk.Index = 8;
            this.menuBit32Cmyk.Text = "32 bit CYMK";
            this.menuBit32Cmyk.Click += new System.EventHandler(this.mn32c_Click);
            // 
            // mnPage
            // 
            this.mnPage.Index = 5;
            this.mnPage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnFirst,
						this.mnPrev,
						this.mnNext,
						this.mnLast,
						this.mnGoto,
						this.menuItem8,
						this.mnInsert,
						this.mnReplace,
						this.mnRemove,
						this.mnMove,
						this.mnExtract,
						this.mnExtractJpg});
            this.mnPage.Text = "&Page";
            // 
            // mnFirst
            // 
            this.mnFirst.Index = 0;
            this.mnFirst.Text = "&First";
            this.mnFirst.Click += new System.EventHandler(this.mnFirst_Click);
            // 
            // mnPrev
            // 
            this.mnPrev.Index = 1;
            this.mnPrev.Text = "&Previous";
            this.mnPrev.Click += new System.EventHandler(this.mnPrev_Click);
            // 
            // mnNext
            // 
            this.mnNext.Index = 2;
            this.mnNext.Text = "&Next";
            this.mnNext.Click += new System.EventHandler(this.mnNext_Click);
            // 
            // mnLast
            // 
            this.mnLast.Index = 3;
            this.mnLast.Text = "&Last";
            this.mnLast.Click += new System.EventHandler(this.mnLast_Click);
            // 
            // mnGoto
            // 
            this.mnGoto.Index = 4;
            this.mnGoto.Text = "&Go to Page";
            this.mnGoto.Click += new System.EventHandler(this.mnGoto_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 5;
            this.menuItem8.Text = "-";
            // 
            // mnInsert
            // 
            this.mnInsert.Index = 6;
            this.mnInsert.Text = "&Insert";
            this.mnInsert.Click += new System.EventHandler(this.mnInsert_Click);
            // 
            // mnReplace
            // 
            this.mnReplace.Index = 7;
            this.mnReplace.Text = "&Replace";
            this.mnReplace.Click += new System.EventHandler(this.mnReplace_Click);
            // 
            // mnRemove
            // 
            this.mnRemove.Index = 8;
            this.mnRemove.Text = "Re&move";
            this.mnRemove.Click += new System.EventHandler(this.mnRemove_Click);
            // 
            // mnMove
            // 
            this.mnMove.Index = 9;
            this.mnMove.Text = "Mo&ve";
            this.mnMove.Click += new System.EventHandler(this.mnMove_Click);
            // 
            // mnExtract
            // 
            this.mnExtract.Index = 10;
            this.mnExtract.Text = "Extract to &Tif";
            this.mnExtract.Click += new System.EventHandler(this.mnExtract_Click);
            // 
            // mnExtractJpg
            // 
            this.mnExtractJpg.Index = 11;
            this.mnExtractJpg.Text = "Extract to &Jpeg";
            this.mnExtractJpg.Click += new System.EventHandler(this.mnExtractJpg_Click);
            // 
            // mnRenameMenu
            // 
            this.mnRenameMenu.Index = 6;
            this.mnRenameMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnBR,
						this.mnRenamer,
						this.mnPrefix,
						this.mnSuffix,
						this.mnResetPrefix,
						this.mnUseOrig});
            this.mnRenameMenu.Text = "&Rename";
            // 
            // mnBR
            // 
            this.mnBR.Index = 0;
            this.mnBR.Shortcut = System.Windows.Forms.Shortcut.F11;
            this.mnBR.Text = "&Batch Renamer";
            this.mnBR.Click += new System.EventHandler(this.mnBatchRename_Click);
            // 
            // mnRenamer
            // 
            this.mnRenamer.Index = 1;
            this.mnRenamer.Shortcut = System.Windows.Forms.Shortcut.F12;
            this.mnRenamer.Text = "Viewer &Renamer";
            this.mnRenamer.Click += new System.EventHandler(this.mnRenamer_Click);
            // 
            // mnPrefix
            // 
            this.mnPrefix.Index = 2;
            this.mnPrefix.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
            this.mnPrefix.Text = "Add &Prefix";
            this.mnPrefix.Click += new System.EventHandler(this.mnPrefix_Click);
            // 
            // mnSuffix
            // 
            this.mnSuffix.Index = 3;
            this.mnSuffix.Text = "Add &Suffix";
            this.mnSuffix.Click += new System.EventHandler(this.mnSuffix_Click);
            // 
            // mnResetPrefix
            // 
            this.mnResetPrefix.Index = 4;
            this.mnResetPrefix.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnResetPrefix.Text = "R&eset Prefix";
            this.mnResetPrefix.Click += new System.EventHandler(this.mnResetPrefix_Click);
            // 
            // mnUseOrig
            // 
            this.mnUseOrig.Index = 5;
            this.mnUseOrig.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftO;
            this.mnUseOrig.Text = "Use &Original";
            this.mnUseOrig.Click += new System.EventHandler(this.mnUseOrig_Click);
            // 
            // mnTools
            // 
            this.mnTools.Index = 7;
            this.mnTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnBatchRename,
						this.mnConvert});
            this.mnTools.Text = "&Batch";
            // 
            // mnBatchRename
            // 
            this.mnBatchRename.Index = 0;
            this.mnBatchRename.Text = "&Rename";
            this.mnBatchRename.Click += new System.EventHandler(this.mnBatchRename_Click);
            // 
            // mnConvert
            // 
            this.mnConvert.Index = 1;
            this.mnConvert.Shortcut = System.Windows.Forms.Shortcut.F10;
            this.mnConvert.Text = "&Convert";
            this.mnConvert.Click += new System.EventHandler(this.mnBatchConvert_Click);
            // 
            // mnEvaluation
            // 
            this.mnEvaluation.Enabled = false;
            this.mnEvaluation.Index = 8;
            this.mnEvaluation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnBuy,
						this.mnIAWeb,
						this.mnTELDANO});
            this.mnEvaluation.Text = "&Upgrade";
            this.mnEvaluation.Visible = false;
            // 
            // mnBuy
            // 
            this.mnBuy.Index = 0;
            this.mnBuy.Text = "&Upgrade Image Anvil";
            this.mnBuy.Click += new System.EventHandler(this.mnBuy_Click);
            // 
            // mnIAWeb
            // 
            this.mnIAWeb.Index = 1;
            this.mnIAWeb.Text = "Visit &Image Anvil";
            this.mnIAWeb.Click += new System.EventHandler(this.mnIAWeb_Click);
            // 
            // mnTELDANO
            // 
            this.mnTELDANO.Index = 2;
            this.mnTELDANO.Text = "Visit &TELDANO";
            this.mnTELDANO.Click += new System.EventHandler(this.mnTELDANO_Click);
            // 
            // mnHelp
            // 
            this.mnHelp.Index = 9;
            this.mnHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnAbout,
						this.menuItem13,
						this.mnBug,
						this.mnFeedback,
						this.mnFeature});
            this.mnHelp.Text = "&Help";
            // 
            // mnAbout
            // 
            this.mnAbout.Index = 0;
            this.mnAbout.Text = "&About";
            this.mnAbout.Click += new System.EventHandler(this.mnAbout_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 1;
            this.menuItem13.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.menuItem13.Text = "Quick Guide";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            // 
            // mnBug
            // 
            this.mnBug.Index = 2;
            this.mnBug.Text = "Report Bug";
            this.mnBug.Click += new System.EventHandler(this.mnBug_Click);
            // 
            // mnFeedback
            // 
            this.mnFeedback.Index = 3;
            this.mnFeedback.Text = "Give Feedback";
            this.mnFeedback.Click += new System.EventHandler(this.mnFeedback_Click);
            // 
            // mnFeature
            // 
            this.mnFeature.Index = 4;
            this.mnFeature.Text = "Request Feature";
            this.mnFeature.Click += new System.EventHandler(this.mnFeature_Click);
            // 
            // mnDebug
            // 
            this.mnDebug.Enabled = false;
            this.mnDebug.Index = 10;
            this.mnDebug.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnError,
						this.menuItem5,
						this.mnLog,
						this.menuItem10,
						this.menuItem11,
						this.mnCountLayers,
						this.menuItem14,
						this.menuItem15,
						this.mnSave,
						this.menuItem16,
						this.menuItem17,
						this.menuItem18,
						this.menuItem19});
            this.mnDebug.Text = "&Debug";
            this.mnDebug.Visible = false;
            // 
            // mnError
            // 
            this.mnError.Index = 0;
            this.mnError.Text = "&Generate Error";
            this.mnError.Click += new System.EventHandler(this.mnError_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "&Expired Notice";
            // 
            // mnLog
            // 
            this.mnLog.Index = 2;
            this.mnLog.Text = "&View Log";
            this.mnLog.Click += new System.EventHandler(this.mnLog_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 3;
            this.menuItem10.Text = "Find Corner";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 4;
            this.menuItem11.Text = "Get Size";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // mnCountLayers
            // 
            this.mnCountLayers.Index = 5;
            this.mnCountLayers.Text = "count layers";
            this.mnCountLayers.Click += new System.EventHandler(this.mnCountLayers_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 6;
            this.menuItem14.Text = "Get CurrentDir";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 7;
            this.menuItem15.Text = "Make Background Transparent";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // mnSave
            // 
            this.mnSave.Index = 8;
            this.mnSave.Text = "Save";
            this.mnSave.Click += new System.EventHandler(this.mnSave_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 9;
            this.menuItem16.Text = "Version";
            this.menuItem16.Click += new System.EventHandler(this.mnBuy_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 10;
            this.menuItem17.Text = "Check text selection";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 11;
            this.menuItem18.Text = "affix";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 12;
            this.menuItem19.Text = "Test Trial Key Form";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // stbBtm
            // 
            this.stbBtm.Location = new System.Drawing.Point(0, 537);
            this.stbBtm.Name = "stbBtm";
            this.stbBtm.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
						this.stbPanel1,
						this.stbPanel2,
						this.stbPanel3});
            this.stbBtm.ShowPanels = true;
            this.stbBtm.Size = new System.Drawing.Size(792, 16);
            this.stbBtm.SizingGrip = false;
            this.stbBtm.TabIndex = 1;
            this.stbBtm.Text = "statusBar1";
            this.toolTip1.SetToolTip(this.stbBtm, "Status Bar");
            // 
            // stbPanel1
            // 
            this.stbPanel1.Text = "-";
            this.stbPanel1.Width = 200;
            // 
            // stbPanel2
            // 
            this.stbPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.stbPanel2.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.stbPanel2.Width = 400;
            // 
            // stbPanel3
            // 
            this.stbPanel3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.stbPanel3.Text = "-";
            this.stbPanel3.Width = 192;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(200, 540);
            this.progressBar.Name = "pb1";
            this.progressBar.Size = new System.Drawing.Size(400, 12);
            this.progressBar.TabIndex = 2;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(64)));
            // 
            // tbPoint
            // 
            this.tbPoint.ImageIndex = 22;
            this.tbPoint.Pushed = true;
            this.tbPoint.Text = "Pointer";
            this.tbPoint.ToolTipText = "Pointer Tool";
            // 
            // tbZoom
            // 
            this.tbZoom.DropDownMenu = this.ZoomMenu;
            this.tbZoom.ImageIndex = 13;
            this.tbZoom.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tbZoom.Text = "Zoom";
            this.tbZoom.ToolTipText = "Zoom Tool";
            // 
            // ZoomMenu
            // 
            this.ZoomMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mn20,
						this.mn50,
						this.mn100,
						this.mn200,
						this.mn500,
						this.mnZFit});
            // 
            // mn20
            // 
            this.mn20.Index = 0;
            this.mn20.Text = "20%";
            this.mn20.Click += new System.EventHandler(this.mn20_Click);
            // 
            // mn50
            // 
            this.mn50.Index = 1;
            this.mn50.Text = "50%";
            this.mn50.Click += new System.EventHandler(this.mn50_Click);
            // 
            // mn100
            // 
            this.mn100.Index = 2;
            this.mn100.Text = "100%";
            this.mn100.Click += new System.EventHandler(this.mn100_Click);
            // 
            // mn200
            // 
            this.mn200.Index = 3;
            this.mn200.Text = "200%";
            this.mn200.Click += new System.EventHandler(this.mn200_Click);
            // 
            // mn500
            // 
            this.mn500.Index = 4;
            this.mn500.Text = "500%";
            this.mn500.Click += new System.EventHandler(this.mn500_Click);
            // 
            // mnZFit
            // 
            this.mnZFit.Index = 5;
            this.mnZFit.Text = "Fit &Image";
            this.mnZFit.Click += new System.EventHandler(this.mnZFit_Click);
            // 
            // magnifierButton
            // 
            this.magnifierButton.ImageIndex = 17;
            this.magnifierButton.Text = "Magnify";
            this.magnifierButton.ToolTipText = "Magnifier";
            // 
            // tbZoomArea
            // 
            this.tbZoomArea.ImageIndex = 18;
            this.tbZoomArea.Text = "Area";
            this.tbZoomArea.ToolTipText = "Zoom Area Tool";
            // 
            // panButton
            // 
            this.panButton.ImageIndex = 19;
            this.panButton.Text = "Pan";
            this.panButton.ToolTipText = "Pan Tool";
            // 
            // tbSep5
            // 
            this.tbSep5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbSelect
            // 
            this.tbSelect.ImageIndex = 20;
            this.tbSelect.Text = "Select";
            this.tbSelect.ToolTipText = "Selection Tool";
            // 
            // tbCrop
            // 
            this.tbCrop.ImageIndex = 21;
            this.tbCrop.Text = "Crop";
            this.tbCrop.ToolTipText = "Crop Selection";
            // 
            // btnDir
            // 
            this.btnDir.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDir.BackgroundImage")));
            this.btnDir.Location = new System.Drawing.Point(0, 0);
            this.btnDir.Name = "btnDir";
            this.btnDir.Size = new System.Drawing.Size(200, 24);
            this.btnDir.TabIndex = 8;
            this.btnDir.Text = "Select Directory";
            this.toolTip1.SetToolTip(this.btnDir, "Select directory containing files to Rename");
            this.btnDir.Click += new System.EventHandler(this.btnDir_Click);
            // 
            // btnRename
            // 
            this.btnRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.btnRename.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRename.BackgroundImage")));
            this.btnRename.Location = new System.Drawing.Point(0, 400);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(224, 24);
            this.btnRename.TabIndex = 9;
            this.btnRename.Text = "Rename";
            this.toolTip1.SetToolTip(this.btnRename, "Rename Image");
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // txtRename
            // 
            this.txtRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.txtRename.Location = new System.Drawing.Point(0, 376);
            this.txtRename.Name = "txtRename";
            this.txtRename.Size = new System.Drawing.Size(224, 20);
            this.txtRename.TabIndex = 10;
            this.txtRename.Text = "";
            this.toolTip1.SetToolTip(this.txtRename, "Type new name here");
            this.txtRename.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRename_KeyDown);
            this.txtRename.TextChanged += new System.EventHandler(this.validateText);
            this.txtRename.Leave += new System.EventHandler(this.txtRename_Leave);
            // 
            // fbd1
            // 
            this.fbd1.Description = "Select folder of files to rename";
            // 
            // lvwFiles
            // 
            this.lvwFiles.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvwFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.lvwFiles.AutoArrange = false;
            this.lvwFiles.Location = new System.Drawing.Point(0, 48);
            this.lvwFiles.MultiSelect = false;
            this.lvwFiles.Name = "lvwFiles";
            this.lvwFiles.Size = new System.Drawing.Size(224, 304);
            this.lvwFiles.TabIndex = 11;
            this.toolTip1.SetToolTip(this.lvwFiles, "Files in selected directory");
            this.lvwFiles.View = System.Windows.Forms.View.Details;
            this.lvwFiles.SelectedIndexChanged += new System.EventHandler(this.lvwFiles_SelectedIndexChanged);
            // 
            // fsw1
            // 
            this.fsw1.EnableRaisingEvents = true;
            this.fsw1.NotifyFilter = System.IO.NotifyFilters.FileName;
            this.fsw1.SynchronizingObject = this;
            this.fsw1.Deleted += new System.IO.FileSystemEventHandler(this.fsw1_Deleted);
            this.fsw1.Renamed += new System.IO.RenamedEventHandler(this.fsw1_Renamed);
            this.fsw1.Created += new System.IO.FileSystemEventHandler(this.fsw1_Created);
            // 
            // lblFiles
            // 
            this.lblFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFiles.BackColor = System.Drawing.Color.Transparent;
            this.lblFiles.Location = new System.Drawing.Point(0, 356);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(96, 16);
            this.lblFiles.TabIndex = 14;
            this.lblFiles.Text = "0 Files";
            this.lblFiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.lblFiles, "Number of files in selected directory");
            // 
            // btnMulti
            // 
            this.btnMulti.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMulti.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMulti.BackgroundImage")));
            this.btnMulti.Location = new System.Drawing.Point(96, 352);
            this.btnMulti.Name = "btnMulti";
            this.btnMulti.Size = new System.Drawing.Size(128, 24);
            this.btnMulti.TabIndex = 15;
            this.btnMulti.Text = "Multi-Rename";
            this.toolTip1.SetToolTip(this.btnMulti, "Rename one file to multiple differently named files");
            this.btnMulti.Click += new System.EventHandler(this.btnMulti_Click);
            // 
            // pnlRename
            // 
            this.pnlRename.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRename.Controls.Add(this.cmbFileType);
            this.pnlRename.Controls.Add(this.btnRenameClose);
            this.pnlRename.Controls.Add(this.btnDir);
            this.pnlRename.Controls.Add(this.lvwFiles);
            this.pnlRename.Controls.Add(this.btnMulti);
            this.pnlRename.Controls.Add(this.lblFiles);
            this.pnlRename.Controls.Add(this.txtRename);
            this.pnlRename.Controls.Add(this.btnRename);
            this.pnlRename.Controls.Add(this.button1);
            this.pnlRename.Controls.Add(this.button2);
            this.pnlRename.Controls.Add(this.button3);
            this.pnlRename.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRename.Location = new System.Drawing.Point(0, 0);
            this.pnlRename.Name = "pnlRename";
            this.pnlRename.Size = new System.Drawing.Size(224, 445);
            this.pnlRename.TabIndex = 17;
            this.pnlRename.Visible = false;
            // 
            // cmbFileType
            // 
            this.cmbFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileType.Items.AddRange(new object[] {
						"*.* - All Image Files",
						"*.bmp - Bitmap",
						"*.emf",
						"*.gif - Compuserve Gif",
						"*.jpg - JPEG Format",
						"*.pcx",
						"*.png - Portable Network Graphics",
						"*.tga - Targa File Format",
						"*.tif - Tagged Image File Format",
						"*.wbmp - Wireless Bitmap",
						"*.wmf - Windows Metafile"});
            this.cmbFileType.Location = new System.Drawing.Point(0, 24);
            this.cmbFileType.Name = "cmbFileType";
            this.cmbFileType.Size = new System.Drawing.Size(224, 20);
            this.cmbFileType.TabIndex = 17;
            this.cmbFileType.SelectedIndexChanged += new System.EventHandler(this.cmbFileType_SelectedIndexChanged);
            this.cmbFileType.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cmbFileType_MouseMove);
            this.cmbFileType.MouseEnter += new System.EventHandler(this.cmbFileType_MouseEnter);
            this.cmbFileType.MouseLeave += new System.EventHandler(this.cmbFileType_MouseLeave);
            // 
            // btnRenameClose
            // 
            this.btnRenameClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRenameClose.BackgroundImage")));
            this.btnRenameClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnRenameClose.Location = new System.Drawing.Point(200, 0);
            this.btnRenameClose.Name = "btnRenameClose";
            this.btnRenameClose.Size = new System.Drawing.Size(24, 24);
            this.btnRenameClose.TabIndex = 16;
            this.btnRenameClose.Text = "X";
            this.btnRenameClose.Click += new System.EventHandler(this.mnRenamer_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.Location = new System.Drawing.Point(0, 424);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(224, 24);
            this.button1.TabIndex = 9;
            this.button1.Text = "Close Renamer";
            this.toolTip1.SetToolTip(this.button1, "Rename Image");
            this.button1.Click += new System.EventHandler(this.mnRenamer_Click);
            // 
            // button2
            // 
            this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.Location = new System.Drawing.Point(0, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(200, 24);
            this.button2.TabIndex = 8;
            this.button2.Text = "Select Directory";
            this.toolTip1.SetToolTip(this.button2, "Select directory containing files to Rename");
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button3.BackgroundImage")));
            this.button3.Location = new System.Drawing.Point(0, 400);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(224, 24);
            this.button3.TabIndex = 9;
            this.button3.Text = "Rename";
            this.toolTip1.SetToolTip(this.button3, "Rename Image");
            // 
            // View1Menu
            // 
            this.View1Menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnBurnAll,
						this.mnBurn,
						this.mnClearBurn});
            // 
            // mnBurnAll
            // 
            this.mnBurnAll.Index = 0;
            this.mnBurnAll.Text = "&Embed all Text/Highlights/Pasted Images on all pages";
            this.mnBurnAll.Click += new System.EventHandler(this.mnBurnAll_Click);
            // 
            // mnBurn
            // 
            this.mnBurn.Index = 1;
            this.mnBurn.Text = "Embed &Text/Highlights/Pasted images on this page";
            this.mnBurn.Click += new System.EventHandler(this.mnBurn_Click);
            // 
            // mnClearBurn
            // 
            this.mnClearBurn.Index = 2;
            this.mnClearBurn.Text = "&Clear Text/Highlights/Pasted images on this page";
            this.mnClearBurn.Click += new System.EventHandler(this.mnClearBurn_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.pnlRename);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 92);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 445);
            this.panel1.TabIndex = 19;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.View1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(227, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(397, 445);
            this.panel6.TabIndex = 22;
            // 
            // View1
            // 
            this.View1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.View1.Centered = true;
            this.View1.ContextMenu = this.View1Menu;
            this.View1.DisplayProfile = null;
            this.View1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.View1.Location = new System.Drawing.Point(0, 0);
            this.View1.Magnifier.BackColor = System.Drawing.Color.White;
            this.View1.Magnifier.BorderColor = System.Drawing.Color.Black;
            this.View1.Magnifier.Size = new System.Drawing.Size(100, 100);
            this.View1.Name = "View1";
            this.View1.OutputProfile = null;
            this.View1.ScrollPosition = new System.Drawing.Point(198, 222);
            this.View1.ScrollSize = new System.Drawing.Size(0, 0);
            this.View1.Selection = null;
            this.View1.Size = new System.Drawing.Size(397, 445);
            this.View1.TabIndex = 0;
            this.View1.UndoLevels = 5;
            this.View1.DragEnter += new System.Windows.Forms.DragEventHandler(this.View1_DragEnter);
            this.View1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.View1_MouseWheel);
            this.View1.DragDrop += new System.Windows.Forms.DragEventHandler(this.View1_DragDrop);
            this.View1.ImageStreamCompleted += new Atalasoft.Imaging.ImageFileIOEventHandler(this.View1_ImageStreamCompleted);
            this.View1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.View1_KeyDown);
            this.View1.Progress += new Atalasoft.Imaging.ProgressEventHandler(this.statusBarProgress);
            this.View1.NewImage += new Atalasoft.Imaging.ImageEventHandler(this.View1_NewImage);
            this.View1.ImageChanged += new System.EventHandler(this.View1_ImageChanged);
            this.View1.ZoomChanged += new System.EventHandler(this.View1_ZoomChanged);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(624, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 445);
            this.splitter2.TabIndex = 21;
            this.splitter2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.btnShrink);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(627, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(165, 445);
            this.panel3.TabIndex = 20;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnRefreshThumbs);
            this.panel5.Controls.Add(this.thumbnailView);
            this.panel5.Controls.Add(this.lblDir);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(16, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(149, 445);
            this.panel5.TabIndex = 2;
            // 
            // btnRefreshThumbs
            // 
            this.btnRefreshThumbs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshThumbs.BackgroundImage")));
            this.btnRefreshThumbs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRefreshThumbs.Location = new System.Drawing.Point(0, 421);
            this.btnRefreshThumbs.Name = "btnRefreshThumbs";
            this.btnRefreshThumbs.Size = new System.Drawing.Size(149, 24);
            this.btnRefreshThumbs.TabIndex = 1;
            this.btnRefreshThumbs.Text = "Refresh";
            this.btnRefreshThumbs.Click += new System.EventHandler(this.btnRefreshThumbs_Click);
            // 
            // lblDir
            // 
            this.lblDir.BackColor = System.Drawing.Color.Gainsboro;
            this.lblDir.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDir.Location = new System.Drawing.Point(0, 0);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new System.Drawing.Size(149, 24);
            this.lblDir.TabIndex = 0;
            this.lblDir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnShrink
            // 
            this.btnShrink.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnShrink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnShrink.Location = new System.Drawing.Point(0, 0);
            this.btnShrink.Name = "btnShrink";
            this.btnShrink.Size = new System.Drawing.Size(16, 445);
            this.btnShrink.TabIndex = 1;
            this.btnShrink.Text = ">>";
            this.btnShrink.Click += new System.EventHandler(this.btnShrink_Click);
            // 
            // splitter1
            // 
            this.splitter1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitter1.Location = new System.Drawing.Point(224, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 445);
            this.splitter1.TabIndex = 19;
            this.splitter1.TabStop = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "All Image Files|*.bmp;*.emf;*.gif;*.jpg;*.jpeg;*.pcx;*.png;*.tga;*tif;*.tiff;*.wbm" +
				"p;*.wmf|Windows Bitmap (*.bmp)|*.bmp|Enhanced Metafile (*.emf)|*.emf|Graphics Int" +
				"erchange Format (*.gif)|*.gif|Joint Photographic Experts Group (*.jpg, *.jpeg)|*" +
				".jpg;*.jpeg|Zsoft Paintbrush (*.pcx)|*.pcx|Portable Network Format (*.png)|*.png" +
				"|Truevision Targa (*.tga)|*.tga|Tagged Image File Format (*.tif, *.tiff)|*.tif;*" +
				".tiff|Wireless Bitmap (*.wbmp)|*.wbmp|Windows Metafile (*.wmf)|*.wmf";
            // 
            // recSelect1
            // 
            this.recSelect1.ActiveButtons = System.Windows.Forms.MouseButtons.Left;
            this.recSelect1.Animated = true;
            this.recSelect1.AspectRatio = 0F;
            this.recSelect1.BackgroundColor = System.Drawing.Color.Transparent;
            this.recSelect1.Inverted = false;
            this.recSelect1.MoveCursor = System.Windows.Forms.Cursors.SizeAll;
            this.recSelect1.Parent = this.View1;
            this.recSelect1.Pen.Color = System.Drawing.Color.Black;
            this.recSelect1.Pen.CustomDashPattern = new int[] {
						8,
						8};
            this.recSelect1.Pen.LineStyle = Atalasoft.Imaging.Drawing.LineStyle.CustomDash;
            this.recSelect1.Persist = true;
            this.recSelect1.SelectionNESWCursor = System.Windows.Forms.Cursors.SizeNESW;
            this.recSelect1.SelectionNSCursor = System.Windows.Forms.Cursors.SizeNS;
            this.recSelect1.SelectionNWSECursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.recSelect1.SelectionWECursor = System.Windows.Forms.Cursors.SizeWE;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.AddExtension = false;
            this.saveFileDialog.Filter = "Windows Bitmap (*.bmp)|*.bmp|Enhanced Metafile (*.emf)|*.emf|Graphics Interchange " +
				"Format (*.gif)|*.gif|Joint Photographic Experts Group (*.jpg)|*.jpg|Zsoft Paintb" +
				"rush (*.pcx)|*.pcx|Portable Document Format (*.pdf)|*.pdf|Portable Network Forma" +
				"t (*.png)|*.png|Truevision Targa (*.tga)|*.tga|Tagged Image File Format (*.tif)|" +
				"*.tif|Wireless Bitmap (*.wbmp)|*.wbmp|Windows Metafile (*.wmf)|*.wmf";
            this.saveFileDialog.Title = "Save File";
            this.saveFileDialog.FilterIndex = 4;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Location = new System.Drawing.Point(127, 17);
            this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
            this.printPreviewDialog1.UseAntiAlias = true;
            this.printPreviewDialog1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.toolBar1);
            this.panel2.Controls.Add(this.toolBar2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 92);
            this.panel2.TabIndex = 19;
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
						this.tbNew,
						this.tbScan,
						this.tbOpen,
						this.tbSave,
						this.tbDelete,
						this.Sep1,
						this.tbCut,
						this.tbCopy,
						this.tbPaste,
						this.Sep2,
						this.tbPrevDoc,
						this.tbPrevPage,
						this.tbNextPage,
						this.tbNextDoc,
						this.Sep4,
						this.tbSameDir,
						this.tbTargetDir,
						this.tbKeep});
            this.toolBar1.ButtonSize = new System.Drawing.Size(45, 40);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Font = new System.Drawing.Font("Verdana", 6.5F);
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(792, 46);
            this.toolBar1.TabIndex = 20;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbNew
            // 
            this.tbNew.ImageIndex = 0;
            this.tbNew.Text = "New";
            // 
            // tbScan
            // 
            this.tbScan.ImageIndex = 25;
            this.tbScan.Text = "Scan";
            // 
            // tbOpen
            // 
            this.tbOpen.ImageIndex = 1;
            this.tbOpen.Text = "Open";
            this.tbOpen.ToolTipText = "Open an existing image";
            // 
            // tbSave
            // 
            this.tbSave.ImageIndex = 2;
            this.tbSave.Text = "Save";
            // 
            // tbDelete
            // 
            this.tbDelete.ImageIndex = 3;
            this.tbDelete.Text = "Delete";
            this.tbDelete.ToolTipText = "Delete current image";
            // 
            // Sep1
            // 
            this.Sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbCut
            // 
            this.tbCut.ImageIndex = 4;
            this.tbCut.Text = "Cut";
            this.tbCut.ToolTipText = "Cut selection onto clipboard";
            this.tbCut.Visible = false;
            // 
            // tbCopy
            // 
            this.tbCopy.ImageIndex = 5;
            this.tbCopy.Text = "Copy";
            this.tbCopy.ToolTipText = "Copy selection onto clipboard";
            // 
            // tbPaste
            // 
            this.tbPaste.ImageIndex = 6;
            this.tbPaste.Text = "Paste";
            // 
            // Sep2
            // 
            this.Sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbPrevDoc
            // 
            this.tbPrevDoc.ImageIndex = 9;
            this.tbPrevDoc.Text = "< Doc";
            // 
            // tbPrevPage
            // 
            this.tbPrevPage.ImageIndex = 7;
            this.tbPrevPage.Text = "< Page";
            // 
            // tbNextPage
            // 
            this.tbNextPage.ImageIndex = 8;
            this.tbNextPage.Text = "Page >";
            // 
            // tbNextDoc
            // 
            this.tbNextDoc.ImageIndex = 10;
            this.tbNextDoc.Text = "Doc >";
            // 
            // Sep4
            // 
            this.Sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbSameDir
            // 
            this.tbSameDir.ImageIndex = 15;
            this.tbSameDir.Pushed = true;
            this.tbSameDir.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.tbSameDir.Text = "Same";
            // 
            // tbTargetDir
            // 
            this.tbTargetDir.ImageIndex = 16;
            this.tbTargetDir.Text = "Select";
            // 
            // tbKeep
            // 
            this.tbKeep.ImageIndex = 14;
            this.tbKeep.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.tbKeep.Text = "Keep";
            this.tbKeep.ToolTipText = "Keep Original Files";
            // 
            // toolBar2
            // 
            this.toolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
						this.tbPoint,
						this.tbZoom,
						this.magnifierButton,
						this.tbReview,
						this.tbZoomArea,
						this.panButton,
						this.tbSep5,
						this.tbHighlight,
						this.tbAddText,
						this.Sep6,
						this.tbSelect,
						this.tbCrop,
						this.Sep3,
						this.tbRotateCCW,
						this.tbRotateCW,
						this.tbCount});
            this.toolBar2.ButtonSize = new System.Drawing.Size(45, 40);
            this.toolBar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolBar2.DropDownArrows = true;
            this.toolBar2.ImageList = this.imageList2;
            this.toolBar2.Location = new System.Drawing.Point(0, 46);
            this.toolBar2.Name = "toolBar2";
            this.toolBar2.ShowToolTips = true;
            this.toolBar2.Size = new System.Drawing.Size(792, 46);
            this.toolBar2.TabIndex = 21;
            this.toolBar2.Wrappable = false;
            this.toolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
            // 
            // tbReview
            // 
            this.tbReview.ImageIndex = 25;
            this.tbReview.Text = "Review";
            // 
            // tbHighlight
            // 
            this.tbHighlight.DropDownMenu = this.cmColor;
            this.tbHighlight.ImageIndex = 27;
            this.tbHighlight.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tbHighlight.Text = "Draw";
            this.tbHighlight.ToolTipText = "Use Highlighter on current image";
            // 
            // cmColor
            // 
            this.cmColor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.cmRed,
						this.cmGreen,
						this.cmBlue,
						this.cmYellow,
						this.cmBlack});
            // 
            // cmRed
            // 
            this.cmRed.Index = 0;
            this.cmRed.Text = "&Red";
            this.cmRed.Click += new System.EventHandler(this.cmRed_Click);
            // 
            // cmGreen
            // 
            this.cmGreen.Index = 1;
            this.cmGreen.Text = "&Green";
            this.cmGreen.Click += new System.EventHandler(this.cmGreen_Click);
            // 
            // cmBlue
            // 
            this.cmBlue.Index = 2;
            this.cmBlue.Text = "&Blue";
            this.cmBlue.Click += new System.EventHandler(this.cmBlue_Click);
            // 
            // cmYellow
            // 
            this.cmYellow.Index = 3;
            this.cmYellow.Text = "&Yellow";
            this.cmYellow.Click += new System.EventHandler(this.cmYellow_Click);
            // 
            // cmBlack
            // 
            this.cmBlack.Index = 4;
            this.cmBlack.Text = "B&lack";
            this.cmBlack.Click += new System.EventHandler(this.cmBlack_Click);
            // 
            // tbAddText
            // 
            this.tbAddText.DropDownMenu = this.cmText;
            this.tbAddText.ImageIndex = 26;
            this.tbAddText.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tbAddText.Text = "Text";
            this.tbAddText.ToolTipText = "Add Text to Image";
            // 
            // cmText
            // 
            this.cmText.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.cmSmall,
						this.cmMed,
						this.cmLarge});
            // 
            // cmSmall
            // 
            this.cmSmall.Index = 0;
            this.cmSmall.Text = "&Small";
            this.cmSmall.Click += new System.EventHandler(this.mnTextSmall_Click);
            // 
            // cmMed
            // 
            this.cmMed.Index = 1;
            this.cmMed.Text = "&Medium";
            this.cmMed.Click += new System.EventHandler(this.mnTextMedium_Click);
            // 
            // cmLarge
            // 
            this.cmLarge.Index = 2;
            this.cmLarge.Text = "&Large";
            this.cmLarge.Click += new System.EventHandler(this.mnTextLarge_Click);
            // 
            // Sep6
            // 
            this.Sep6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Sep3
            // 
            this.Sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbRotateCCW
            // 
            this.tbRotateCCW.ImageIndex = 11;
            this.tbRotateCCW.Text = "Rotate";
            // 
            // tbRotateCW
            // 
            this.tbRotateCW.ImageIndex = 12;
            this.tbRotateCW.Text = "Rotate";
            // 
            // tbCount
            // 
            this.tbCount.ImageIndex = 28;
            this.tbCount.Text = "#";
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(64)));
            // 
            // annotationController1
            // 
            this.annotationController1.Parent = null;
            // 
            // ImageView
            // 
            this.ImageView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnNextDoc,
						this.mnPrevDoc});
            // 
            // mnNextDoc
            // 
            this.mnNextDoc.Index = 0;
            this.mnNextDoc.Text = "Next";
            this.mnNextDoc.Click += new System.EventHandler(this.mnNextDoc_Click);
            // 
            // mnPrevDoc
            // 
            this.mnPrevDoc.Index = 1;
            this.mnPrevDoc.Text = "Previous";
            this.mnPrevDoc.Click += new System.EventHandler(this.mnPreviousDoc_Click);
            // 
            // PastedImageMenu
            // 
            this.PastedImageMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnEmbedImage,
						this.mnRemoveImage});
            // 
            // mnEmbedImage
            // 
            this.mnEmbedImage.Index = 0;
            this.mnEmbedImage.Text = "Embed Pasted Image";
            this.mnEmbedImage.Click += new System.EventHandler(this.mnEmbedImage_Click);
            // 
            // mnRemoveImage
            // 
            this.mnRemoveImage.Index = 1;
            this.mnRemoveImage.Text = "Remove Pasted Image";
            this.mnRemoveImage.Click += new System.EventHandler(this.mnRemoveAnnotation_Click);
            // 
            // TextMenu
            // 
            this.TextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnEmbedText,
						this.mnRemoveText});
            // 
            // mnEmbedText
            // 
            this.mnEmbedText.Index = 0;
            this.mnEmbedText.Text = "Embed Text";
            this.mnEmbedText.Click += new System.EventHandler(this.mnEmbedText_Click);
            // 
            // mnRemoveText
            // 
            this.mnRemoveText.Index = 1;
            this.mnRemoveText.Text = "Remove Text";
            this.mnRemoveText.Click += new System.EventHandler(this.mnRemoveAnnotation_Click);
            // 
            // HighlightMenu
            // 
            this.HighlightMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnEmbedHighlight,
						this.mnRemoveHighlight});
            // 
            // mnEmbedHighlight
            // 
            this.mnEmbedHighlight.Index = 0;
            this.mnEmbedHighlight.Text = "Embed Highlight";
            this.mnEmbedHighlight.Click += new System.EventHandler(this.mnEmbedHighlight_Click);
            // 
            // mnRemoveHighlight
            // 
            this.mnRemoveHighlight.Index = 1;
            this.mnRemoveHighlight.Text = "Remove Highlight";
            this.mnRemoveHighlight.Click += new System.EventHandler(this.mnRemoveAnnotation_Click);
            // 
            // OIFD
            // 
            this.OIFD.Filter = "All Image Files|*.bmp;*.emf;*.gif;*.jpg;*.jpeg;*.pcx;*.png;*.tga;*tif;*.tiff;*.wbm" +
				"p;*.wmf|Windows Bitmap (*.bmp)|*.bmp|Enhanced Metafile (*.emf)|*.emf|Graphics Int" +
				"erchange Format (*.gif)|*.gif|Joint Photographic Experts Group (*.jpg, *.jpeg)|*" +
				".jpg;*.jpeg|Zsoft Paintbrush (*.pcx)|*.pcx|Portable Network Format (*.png)|*.png" +
				"|Truevision Targa (*.tga)|*.tga|Tagged Image File Format (*.tif, *.tiff)|*.tif;*" +
				".tiff|Wireless Bitmap (*.wbmp)|*.wbmp|Windows Metafile (*.wmf)|*.wmf";
            this.OIFD.Title = "Open Image";
            // 
            // acquisition2
            // 
            this.acquisition2.ApplicationIdentity.Country = Atalasoft.Twain.CountryCode.Usa;
            this.acquisition2.ApplicationIdentity.Info = "";
            this.acquisition2.ApplicationIdentity.Language = Atalasoft.Twain.LanguageType.Usa;
            this.acquisition2.ApplicationIdentity.Manufacturer = "Atalasoft";
            this.acquisition2.ApplicationIdentity.ProductFamily = "Imaging";
            this.acquisition2.ApplicationIdentity.ProductName = "DotTwain";
            this.acquisition2.ApplicationIdentity.ProtocolMajor = ((System.UInt16)(1));
            this.acquisition2.ApplicationIdentity.ProtocolMinor = ((System.UInt16)(9));
            this.acquisition2.ApplicationIdentity.SupportedGroups = ((Atalasoft.Twain.TwainDataGroupFlags)(((Atalasoft.Twain.TwainDataGroupFlags.Control | Atalasoft.Twain.TwainDataGroupFlags.Image) 
						| Atalasoft.Twain.TwainDataGroupFlags.Audio)));
            this.acquisition2.ApplicationIdentity.VersionMajor = ((System.UInt16)(2));
            this.acquisition2.ApplicationIdentity.VersionMinor = ((System.UInt16)(0));
            this.acquisition2.Parent = this;
            // 
            // mnPro
            // 
            this.mnPro.Enabled = false;
            this.mnPro.Index = 11;
            this.mnPro.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnUpperCase,
						this.mnServer,
						this.mnBuffering});
            this.mnPro.Text = "Pro";
            this.mnPro.Visible = false;
            // 
            // IAForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 553);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.stbBtm);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Verdana", 7.5F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(662, 317);
            this.Name = "IAForm";
            this.toolTip1.SetToolTip(this, "Image Anvil");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.View1_KeyDown);
            this.Resize += new System.EventHandler(this.Renamer_Move);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.View1_MouseWheel);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Renamer_Closing);
            this.Move += new System.EventHandler(this.Renamer_Move);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.View1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.View1_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stbPanel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fsw1)).EndInit();
            this.pnlRename.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
