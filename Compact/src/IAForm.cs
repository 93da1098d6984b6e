/*
 * Builds and configures the main image-viewing window, a BaseForm that holds every menu, toolbar,
 * viewer and state field the rest of the class works with. The constructor runs a fixed order of
 * startup steps and reports each one on the splash screen. It loads settings before any getSetting
 * call, resolves the licensed edition into IAver, then lets InitialiseVariables and later edition
 * checks show, hide or disable features from that value. It then loads three embedded bitmaps,
 * reads the configured values, and opens a file passed on the command line if it exists.
 */
namespace Compact
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Reflection;
    using System.Net.Sockets;

	using Atalasoft.Imaging;
    using Atalasoft.Imaging.ImageProcessing;
    using Atalasoft.Imaging.ImageProcessing.Color;
    using Atalasoft.Imaging.ImageProcessing.Channels;
    using Atalasoft.Imaging.ImageProcessing.Transforms;
    using Atalasoft.Imaging.ImageProcessing.Document;
    using Atalasoft.Imaging.ImageProcessing.Effects;
	using Atalasoft.Imaging.WinControls;

    using Atalasoft.Imaging.Drawing;
    using Atalasoft.Imaging.Annotate;
    using Atalasoft.Imaging.Annotate.Interactive;
	using Atalasoft.Imaging.Annotate.Designer;

    using Atalasoft.Imaging.Codec;
    using Atalasoft.Imaging.Codec.Pdf;

    using Atalasoft.Twain;

	using Licensing;


    
    
    public partial class IAForm : Compact.BaseForm
	{
        /// <summary>
        /// Sizes readBuffer, which InitialiseVariables allocates only when IAver is Pro; in every
        /// other edition the buffer stays null.
        /// </summary>
        private const int READ_BUFFER_SIZE = 255;

        #region Controls
        /// <summary>
        /// The constructor touches these controls only after InitializeComponent has run; they have
        /// no field initialisers, so any use before that call finds null.
        /// </summary>
        private Atalasoft.Imaging.WinControls.ThumbnailView thumbnailView;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.StatusBar stbBtm;
        private System.Windows.Forms.StatusBarPanel stbPanel1;
        private System.Windows.Forms.StatusBarPanel stbPanel2;
        private System.Windows.Forms.StatusBarPanel stbPanel3;
        private System.Windows.Forms.ToolBarButton tbSep5;
        private System.Windows.Forms.Button btnDir;
        private System.Windows.Forms.FolderBrowserDialog fbd1;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.ListView lvwFiles;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.IO.FileSystemWatcher fsw1;
        private System.Windows.Forms.ToolBarButton magnifierButton;
        private System.Windows.Forms.ToolBarButton tbZoomArea;
        private System.Windows.Forms.ToolBarButton panButton;
        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.Button btnMulti;
        private System.Windows.Forms.TextBox txtRename;
        private System.Windows.Forms.ToolBarButton tbZoom;
        private System.Windows.Forms.Panel pnlRename;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuItem mnFile;
        private System.Windows.Forms.MenuItem mnEdit;
        private System.Windows.Forms.MenuItem mnHelp;
        private System.Windows.Forms.MenuItem mnAA;
        private System.Windows.Forms.MenuItem mnAANone;
        private System.Windows.Forms.MenuItem mnAAGrey;
        private System.Windows.Forms.MenuItem mnAAFull;
        private System.Windows.Forms.MenuItem mnFitNone;
        private System.Windows.Forms.MenuItem mnFitBest;
        private System.Windows.Forms.MenuItem mnFitWidth;
        private System.Windows.Forms.MenuItem mnFitHeight;
        private System.Windows.Forms.MenuItem mnMouseTools;
        private System.Windows.Forms.MenuItem mnFit;
        private System.Windows.Forms.MenuItem mnMouseNone;
        private System.Windows.Forms.MenuItem mnMouseMagnifier;
        private System.Windows.Forms.MenuItem mnTools;
        private System.Windows.Forms.MenuItem mnMouseZoom;
        private System.Windows.Forms.MenuItem mnMouseArea;
        private System.Windows.Forms.MenuItem mnMousePan;
        private System.Windows.Forms.MenuItem mnImageDeskew;
        private System.Windows.Forms.MenuItem mnExit;
        private System.Windows.Forms.MenuItem mnDelete;
        private System.Windows.Forms.MenuItem mnImageDespeck;
        private System.Windows.Forms.MenuItem mnFitImage;
        private System.Windows.Forms.MenuItem mnOpen;
        private System.Windows.Forms.MenuItem mnClose;
        private System.Windows.Forms.MenuItem mnNew;
        private System.Windows.Forms.MenuItem mnCut;
        private System.Windows.Forms.MenuItem mnCopy;
        private System.Windows.Forms.MenuItem mnPaste;
        private System.Windows.Forms.MenuItem mnUndo;
        private System.Windows.Forms.MenuItem mnError;
        private System.Windows.Forms.MenuItem mnRotateC;
        private System.Windows.Forms.MenuItem mnRotateCC;
        private System.Windows.Forms.MenuItem mnRotate;
        private System.Windows.Forms.MenuItem mnRotate180;
        private System.Windows.Forms.MenuItem mnFlip;
        private System.Windows.Forms.MenuItem mnFlipH;
        private System.Windows.Forms.MenuItem mnFlipV;
        private System.Windows.Forms.MenuItem mnSaveAs;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.MenuItem mnImage;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem mnPixel;
        private System.Windows.Forms.MenuItem mnInfo;
        private System.Windows.Forms.MenuItem mnInvert;
        private System.Windows.Forms.MenuItem menuBit1;
        private System.Windows.Forms.MenuItem menuBit4;
        private System.Windows.Forms.MenuItem menuBit8;
        private System.Windows.Forms.MenuItem menuBit8Gray;
        private System.Windows.Forms.MenuItem menuBit16Gray;
        private System.Windows.Forms.MenuItem menuBit24;
        private System.Windows.Forms.MenuItem menuBit32;
        private System.Windows.Forms.MenuItem menuBit32Alpha;
        private System.Windows.Forms.MenuItem menuBit32Cmyk;
        private System.Windows.Forms.MenuItem mnGoto;
        private System.Windows.Forms.MenuItem mnPrint;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.MenuItem mnEmail;
        private System.Windows.Forms.MenuItem mnPage;
        private System.Windows.Forms.MenuItem mnInsert;
        private System.Windows.Forms.MenuItem mnRemove;
        private System.Windows.Forms.MenuItem mnReplace;
        private System.Windows.Forms.MenuItem mnMove;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem mnNext;
        private System.Windows.Forms.MenuItem mnPrev;
        private System.Windows.Forms.MenuItem mnFirst;
        private System.Windows.Forms.MenuItem mnLast;
        private System.Windows.Forms.MenuItem mnExtract;
        private System.Windows.Forms.MenuItem mnEvaluation;
        private System.Windows.Forms.MenuItem mnBuy;
        private System.Windows.Forms.MenuItem mnIAWeb;
        private System.Windows.Forms.MenuItem mnTELDANO;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.MenuItem mnLog;
        private System.Windows.Forms.ToolBarButton tbSelect;
        private System.Windows.Forms.ToolBarButton tbCrop;
        private Atalasoft.Imaging.WinControls.RectangleSelection recSelect1;
        private System.Windows.Forms.ToolBarButton tbPoint;
        private System.Windows.Forms.MenuItem mnRedo;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MenuItem mnResize;
        private System.Windows.Forms.MenuItem mnThumb;
        private System.Windows.Forms.MenuItem mnOptions;
        private System.Windows.Forms.MenuItem mnServer;
        private System.Windows.Forms.MenuItem mnBuffering;
        private System.Windows.Forms.MenuItem mnAbout;
        private System.Windows.Forms.MenuItem mnDebug;
        private System.Windows.Forms.ContextMenu ZoomMenu;
        private System.Windows.Forms.MenuItem mn20;
        private System.Windows.Forms.MenuItem mn50;
        private System.Windows.Forms.MenuItem mn100;
        private System.Windows.Forms.MenuItem mn200;
        private System.Windows.Forms.MenuItem mn500;
        private System.Windows.Forms.MenuItem mnZFit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolBar toolBar2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolBarButton tbNew;
        private System.Windows.Forms.ToolBarButton tbOpen;
        private System.Windows.Forms.ToolBarButton tbSave;
        private System.Windows.Forms.ToolBarButton tbDelete;
        private System.Windows.Forms.ToolBarButton Sep1;
        private System.Windows.Forms.ToolBarButton tbCut;
        private System.Windows.Forms.ToolBarButton tbCopy;
        private System.Windows.Forms.ToolBarButton tbPaste;
        private System.Windows.Forms.ToolBarButton Sep2;
        private System.Windows.Forms.ToolBarButton tbPrevDoc;
        private System.Windows.Forms.ToolBarButton tbPrevPage;
        private System.Windows.Forms.ToolBarButton tbNextPage;
        private System.Windows.Forms.ToolBarButton tbNextDoc;
        private System.Windows.Forms.ToolBarButton Sep3;
        private System.Windows.Forms.ToolBarButton tbRotateCCW;
        private System.Windows.Forms.ToolBarButton tbRotateCW;
        private System.Windows.Forms.ToolBarButton Sep4;
        private System.Windows.Forms.ToolBarButton tbSameDir;
        private System.Windows.Forms.ToolBarButton tbTargetDir;
        private System.Windows.Forms.ToolBarButton tbKeep;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton tbReview;
        private System.Windows.Forms.MenuItem mnMouseReview;
        private Atalasoft.Imaging.Annotate.AnnotationController annotationController1;
        private System.Windows.Forms.ContextMenu View1Menu;
        private System.Windows.Forms.MenuItem mnBurn;
        private System.Windows.Forms.MenuItem mnBatchRename;
        private System.Windows.Forms.MenuItem mnConvert;
        private System.Windows.Forms.Button btnRenameClose;
        private System.Windows.Forms.MenuItem mnRenamer;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.MenuItem mnScan;
        private System.Windows.Forms.ToolBarButton tbScan;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem mnRenameMenu;
        private System.Windows.Forms.MenuItem mnBR;
        private System.Windows.Forms.MenuItem mnBlur;
        private System.Windows.Forms.MenuItem mnAddNoise;
        private System.Windows.Forms.MenuItem mnDust;
        private System.Windows.Forms.MenuItem mnEmbos;
        private System.Windows.Forms.MenuItem mnSharpen;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem mnRedeye;
        private System.Windows.Forms.ContextMenu ImageView;
        private System.Windows.Forms.MenuItem mnNextDoc;
        private System.Windows.Forms.MenuItem mnPrevDoc;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.MenuItem mnPdf;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnShrink;
        private System.Windows.Forms.Label lblDir;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.MenuItem mnAuto;
        private System.Windows.Forms.MenuItem mnText;
        private System.Windows.Forms.MenuItem mnClearBurn;
        private System.Windows.Forms.MenuItem mnTextSmall;
        private System.Windows.Forms.MenuItem mnTextMedium;
        private System.Windows.Forms.MenuItem mnTextLarge;
        private System.Windows.Forms.MenuItem mnBestShrink;
        private System.Windows.Forms.MenuItem mnTextColor;
        private System.Windows.Forms.MenuItem mnRed;
        private System.Windows.Forms.MenuItem mnBlue;
        private System.Windows.Forms.MenuItem mnGreen;
        private System.Windows.Forms.MenuItem mnBlack;
        private System.Windows.Forms.MenuItem mnYellow;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.ToolBarButton tbHighlight;
        private System.Windows.Forms.ToolBarButton tbAddText;
        private System.Windows.Forms.ToolBarButton Sep6;
        private System.Windows.Forms.MenuItem mnBurnAll;
        private System.Windows.Forms.MenuItem mnEmbedImage;
        private System.Windows.Forms.ContextMenu PastedImageMenu;
        private System.Windows.Forms.ContextMenu TextMenu;
        private System.Windows.Forms.MenuItem mnEmbedText;
        private System.Windows.Forms.ContextMenu HighlightMenu;
        private System.Windows.Forms.MenuItem mnEmbedHighlight;
        private System.Windows.Forms.MenuItem mnRemoveText;
        private System.Windows.Forms.MenuItem mnRemoveHighlight;
        private System.Windows.Forms.MenuItem mnRemoveImage;
        private System.Windows.Forms.ContextMenu cmColor;
        private System.Windows.Forms.ContextMenu cmText;
        private System.Windows.Forms.MenuItem cmLarge;
        private System.Windows.Forms.MenuItem cmMed;
        private System.Windows.Forms.MenuItem cmSmall;
        private System.Windows.Forms.MenuItem cmRed;
        private System.Windows.Forms.MenuItem cmGreen;
        private System.Windows.Forms.MenuItem cmBlue;
        private System.Windows.Forms.MenuItem cmYellow;
        private System.Windows.Forms.MenuItem cmBlack;
        private System.Windows.Forms.MenuItem mnExtractJpg;
        private System.Windows.Forms.MenuItem mnHighlight;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem mnSepia;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.ContextMenu cmThumb;
        private System.Windows.Forms.MenuItem mnRefreshThumbs;
        private System.Windows.Forms.MenuItem mnRefreshAllThumbs;
        private System.Windows.Forms.MenuItem mnBrightContr;
        private System.Windows.Forms.MenuItem mnSaturation;
        private System.Windows.Forms.MenuItem mnBug;
        private System.Windows.Forms.MenuItem mnFeedback;
        private System.Windows.Forms.MenuItem mnFeature;
        private System.Windows.Forms.MenuItem mnCountLayers;
        private System.Windows.Forms.Button btnRefreshThumbs;
        private Atalasoft.Imaging.WinControls.OpenImageFileDialog OIFD;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.MenuItem mnPrefix;
        /// <summary>
        /// View1 is the main viewer: InitialiseVariables attaches five of its events to this form's
        /// handlers and caps its undo depth at five.
        /// </summary>
        private Atalasoft.Imaging.Annotate.AnnotateViewer View1;
        private System.Windows.Forms.MenuItem mnSave;
        private System.Windows.Forms.MenuItem mnSaveOption;
        private Atalasoft.Twain.Acquisition acquisition2;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem mnSuffix;
        private System.Windows.Forms.MenuItem mnResetPrefix;
        private System.Windows.Forms.ToolBarButton tbCount;
        private System.Windows.Forms.MenuItem mnUseOrig;
        private System.Windows.Forms.MenuItem mnUpperCase;
        private System.Windows.Forms.MenuItem menuItem2;
        #endregion

        /// <summary>
        /// Set once in the constructor from enableVersion and read afterwards to decide which menus
        /// and settings apply; the code compares it both with named members and with integers cast
        /// to version.
        /// </summary>
        public Licensing.version IAver;

        /// <summary>
        /// Created first in the constructor because enableVersion calls CompareVersion on it.
        /// </summary>
        private Licensing.LicenseHandler myLic;

        #region Variables

        private string sFolder;
        private string currFile;
        private string pdfFile;

        private string tFolder;
        /// <summary>
        /// Holds this form itself once InitialiseVariables has run; it stays null until then.
        /// </summary>
        private IAForm myIaForm;
        private CompactLibrary library;
        private int oldIndex;
        /// <summary>
        /// pageNum and Pages both start at zero, set together in InitialiseVariables.
        /// </summary>
        private int pageNum;
        private int Pages;
        private int fileCount;
        /// <summary>
        /// Comes from the jpegQual setting through int.Parse, so it is only valid if startup got
        /// past that line.
        /// </summary>
        private int jpegQuality;
        /// <summary>
        /// invalid, DirectoryImage and DirectoryUp are loaded from embedded resources in the
        /// constructor; if startup fails before those lines they stay null.
        /// </summary>
        private AtalaImage invalid;
        private AtalaImage DirectoryImage, DirectoryUp;
        private string toRename;
        /// <summary>
        /// Both hold the raw strings of the AA and Fit settings as read; nothing here parses them
        /// before useSettings runs.
        /// </summary>
        private string antialiasSetting, fitMode;
        /// <summary>
        /// Starts true in the constructor, before any image is opened.
        /// </summary>
        private bool Saved;
        private ListViewItem Current;
        private string CurrentDir;
        private string acrobat;
        /// <summary>
        /// Holds the constructor's fileName argument, which is an empty string when the
        /// parameterless constructor is used.
        /// </summary>
        private string openFileString;
        private int CurrentFile;
        private bool Thumbs;
        private ProgressForm progressForm;
        /// <summary>
        /// myCol and myBrush both start as black and are set side by side, so a change to one
        /// should keep the other matching.
        /// </summary>
        private Color myCol;
        private Brush myBrush;

        /// <summary>
        /// Both public flags start false in the constructor.
        /// </summary>
        public bool FileTypeHovered, working;
        private int bufferIndex;
        private int charCount;
        private int loopCount;
        private prefixForm myPref;
        private XmlDocument mySettings;
        private bool next;
        /// <summary>
        /// Starts false; the edition 3 branch of the constructor calls ErrorConnect after this has
        /// been set.
        /// </summary>
        private bool connected;
        private string startDir;
        private bool counter;
        private int counterInt;
        #endregion

        #region Pro Variables
        private bool buffer;
        private AtalaImage imageBuffer;
        private string bufferFile;
        #endregion


        #region Licence Variables
        private string report;
        private DateTime startTime;
        /// <summary>
        /// Allocated with four slots only for the Pro edition, together with readBuffer; otherwise
        /// it stays null.
        /// </summary>
        private string[] reportStr;        
        /// <summary>
        /// PORT_NUM and SERVER_NAME are read only in the edition 3 branch of the constructor; in
        /// other editions they keep their defaults of 0 and null.
        /// </summary>
        private int PORT_NUM;
        private string SERVER_NAME;
        private TcpClient client;
        #endregion

        private MenuItem menuItem19;
        private MenuItem mnPro;
        private byte[] readBuffer;

        #region CONSTRUCTOR---
        /// <summary>
        /// Passes an empty string, so the file-opening step at the end of startup is skipped.
        /// </summary>
        public IAForm() : this("")
		{
		}//CONSTRUCTOR

		/// <summary>
		/// The plain field assignments come first, outside the try blocks; every step from
		/// InitializeComponent onward runs inside them, so any failure there is reported and the
		/// remaining steps are skipped.
		/// </summary>
		public IAForm(string fileName)
		{
			myLic = new Licensing.LicenseHandler();

			library = new CompactLibrary();
			oldIndex = 0;
			Saved = true;
			Current = null;
			CurrentDir = "";
			Thumbs = true;
			progressForm = new ProgressForm();
			myCol = Color.Black;
			myBrush = Brushes.Black;
			FileTypeHovered = false;
			working = false;

			loopCount = 0;
			myPref = new prefixForm();


			connected = false;
            counter = false;
			counterInt = 0;
            // The inner catch reports any startup exception, such as a missing resource or a bad
            // setting value, which leaves the form half initialised. The outer finally
            // guarantees the splash screen closes whether or not startup succeeded.
            try
            {
                try
                {
                    // Each Status assignment names the step that is about to run, so the last
                    // status shown is the step in progress when startup stopped.
                    Splasher.Status = "Initialise Components";
                    InitializeComponent();

                    Splasher.Status = "Load settings";
                    // Runs before every getSetting call below, including the key, user and email
                    // reads inside enableVersion.
                    loadSettings();
                    Splasher.Status = "Reading License Key";
                    // IAver must be assigned before InitialiseVariables, which branches on it. The
                    // splash screen shows the enum's string form.
                    IAver = enableVersion();
                    Splasher.Version = IAver.ToString();

                    Splasher.Status = "Initialise Variables";
                    AtalaImage dummy = new AtalaImage();
                    dummy.Dispose();
                    InitialiseVariables();

                    // GetManifestResourceStream returns null when no resource matches the
                    // namespace-qualified name, so a renamed bitmap fails here, at the latest on
                    // the Close call, and ends in the catch below.
                    Assembly myAssembly = GetType().Assembly;
                    Stream myStream = myAssembly.GetManifestResourceStream("Compact.invalid.bmp");
                    // One stream variable is reused for all three bitmaps, and each stream is
                    // closed before the next one is opened.
                    invalid = new AtalaImage(myStream);
                    
                    myStream.Close();
                    myStream = myAssembly.GetManifestResourceStream("Compact.directory.bmp");
                    DirectoryImage = new AtalaImage(myStream);
                    myStream.Close();
                    myStream = myAssembly.GetManifestResourceStream("Compact.directoryup.bmp");
                    DirectoryUp = new AtalaImage(myStream);
                    myStream.Close();

                    Splasher.Status = "Get Configuration Information";

                    // Records the folder that holds the running executable.
                    startDir = Application.StartupPath;
                    // Every edition reads the JPEG quality; edition 3 alone reads the server, port
                    // and buffering settings. int.Parse and bool.Parse throw on a missing or
                    // malformed value, which aborts the rest of startup through the catch below.
                    jpegQuality = int.Parse(getSetting("jpegQual"));
                    // Only edition 3 reads ServerName, PortNum and Buffer, so those settings may
                    // be absent for other editions without breaking startup.
                    if (IAver == (Licensing.version)3)
                    {
                        SERVER_NAME = getSetting("ServerName");
                        PORT_NUM = int.Parse(getSetting("PortNum"));
						mnBuffering.Checked = bool.Parse(getSetting("Buffer"));

                        charCount = 0;
                        startTime = System.DateTime.Now;

						// mnPro is shown and enabled only here; other editions keep whatever state
						// InitializeComponent gave it.
						mnPro.Visible = true;
						mnPro.Enabled = true;
                        
					    // Runs only after SERVER_NAME and PORT_NUM have been assigned just above.
					    ErrorConnect();
                    }

					// Shown for every edition here, then hidden again below for edition 3. The net
					// effect is that every edition except 3 sees it.
					mnEvaluation.Visible = true;
					mnEvaluation.Enabled = true;
                    // Both values must be read before useSettings on the next lines consumes them.
                    antialiasSetting = getSetting("AA");
                    fitMode = getSetting("Fit");

                    useSettings();
                    Splasher.Status = "Finding PDF path";
                    // Runs after useSettings, near the end of configuration.
                    setPDFPath();

					if (IAver == (Licensing.version)3)
					{
						mnEvaluation.Visible = false;
					}

					// Editions 0 and 1 lose the splitter entirely. The LiteDialog setting goes
					// through bool.Parse, so a missing or non-boolean value throws into the catch
					// below.
					if (IAver == (Licensing.version)1 || IAver == (Licensing.version)0)
                    {
                        splitter1.Enabled = false;
                        splitter1.Visible = false;
						if (!bool.Parse(getSetting("LiteDialog")))
						{
							IALite frmIALite = new IALite("");
							frmIALite.ShowDialog(this);
							// bool.ToString writes "True" or "False", which bool.Parse reads back
							// on the next start. saveSettings stores the choice at once, so the
							// dialog stays suppressed even if startup later fails.
							setSetting("LiteDialog", frmIALite.chkDoNotShow.Checked.ToString());
							saveSettings();
						}
                    }

                    // Enum ToString gives the member name, or the bare number when IAver holds a
                    // value with no named member.
                    Text = "Image Anvil " + IAver.ToString();

                    openFileString = fileName;

                    // A file is opened only when a non-empty name was passed and that file exists;
                    // a name that does not exist is dropped without a message.
                    if (openFileString != "")
                    {
                        if (File.Exists(openFileString))
                        {
                            openImage(openFileString);
                        }
                    }
                }//try
                catch (Exception ex)
                {
                    // The message includes the settings file path from settingsFile(), because
                    // most startup failures come from parsing its values.
                    repError("Error starting up, please check the settings in " + settingsFile(), ex.ToString());
                }//catch
            }//try
            finally
            {
                // Runs even when the catch itself throws, so the splash screen never outlives the
                // constructor.
                Splasher.Close();
            }//finally
		}//CONSTRUCTOR

		/// <summary>
		/// Returns the edition allowed by the stored licence key. A missing or empty key, user or
		/// email falls back to Unlicensed, and so does any exception while reading or checking. Only
		/// CompareVersion can return a higher edition.
		/// </summary>
		private version enableVersion()
		{
			try
			{
				string keyString = getSetting("Key");
				string userString = getSetting("User");
				string emailString = getSetting("Email");

				// Null and empty strings are treated alike, so a key present with no user or email
				// still gives Unlicensed without calling CompareVersion.
				if (keyString == null || userString == null || emailString == null || keyString == "" || userString == "" || emailString == "")
				{
					return version.Unlicensed;
				}
				else
				{
				return myLic.CompareVersion(userString, emailString, keyString);
				}
			}
			catch (Exception ex)
			{
				repError("Error reading license, please contact support@vendor.example", ex.ToString());
			}
			return version.Unlicensed;
		}

		/// <summary>
		/// Adjusts menus for the edition in IAver, wires View1's events and sets viewer and memory
		/// defaults. It must run after IAver is assigned and only once, since each call adds
		/// another set of event handlers. An exception skips the remaining steps; for example, a
		/// failure while changing menus leaves the viewer events unwired.
		/// </summary>
		private void InitialiseVariables()
		{
			try
			{
				// For edition 2 these four items are disabled here; the block below also hides
				// them whenever IAver is not Pro.
				if (IAver == (Licensing.version)2)
				{
					mnPrefix.Enabled = false;
					mnSuffix.Enabled = false;
					mnResetPrefix.Enabled = false;
					mnUseOrig.Enabled = false;
				}
				if (IAver == version.Pro)
				{
					// Only the Pro edition gets these arrays, so code that reads reportStr or
					// readBuffer has to run under Pro.
					reportStr = new string[4];
					readBuffer = new byte[READ_BUFFER_SIZE];
				}
				else
				{
					// Every edition other than Pro starts with the upper-case option cleared.
					mnUpperCase.Checked = false;
				}
				if (IAver != version.Pro && IAver != version.Pro)
				{
					// Each chained assignment sets Enabled to false and then Visible to the same
					// false, so each item ends up both hidden and disabled.
					mnPrefix.Visible = mnPrefix.Enabled = false;
					mnSuffix.Visible = mnSuffix.Enabled = false;
					mnResetPrefix.Visible = mnResetPrefix.Enabled = false;
					mnUseOrig.Visible = mnUseOrig.Enabled = false;
				}

				// View1 exists only after InitializeComponent, which is why these handlers are
				// attached here rather than in the field declarations.
				View1.MouseWheel += new MouseEventHandler(View1_MouseWheel);
				View1.ImageChanged += new System.EventHandler(this.View1_ImageChanged);
				View1.NewImage += new ImageEventHandler(View1_NewImage);
				View1.ImageStreamCompleted += new ImageFileIOEventHandler(View1_ImageStreamCompleted);
				View1.ZoomChanged += new EventHandler(View1_ZoomChanged);
				// EnableNotifyMessage makes Windows Forms call OnNotifyMessage for each message
				// the form receives.
				SetStyle(ControlStyles.EnableNotifyMessage, true);
				pageNum = Pages = 0;
				myIaForm = this;
				// Limits View1 to five undo levels.
				View1.Undos.Levels = 5;

				// These navigation and file toolbar buttons start disabled when the form is built.
				tbDelete.Enabled = false;
				tbTargetDir.Enabled = false;
				tbKeep.Enabled = false;
				tbSameDir.Enabled = false;
				tbNextPage.Enabled = false;
				tbPrevPage.Enabled = false;

				// ImageMemory settings are static, so they apply to every image the process
				// creates, not only to View1.
				ImageMemory.EnableMemoryFileMapping = true;
				ImageMemory.MemoryMapThreshold = 30000;
			}
			catch (Exception ex)
			{
				repError("Error initialising variables", ex.ToString());
			}
		}

        #endregion

    }//CLASS
}//NAMESPACE
