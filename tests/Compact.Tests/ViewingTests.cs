/*
 * Drives the main window's viewing features by clicking its menu items and toolbar buttons and by
 * calling its event handlers directly. It then checks the viewer image, the window title, the
 * status panels and the settings file. SetUp makes a fresh image folder, snapshots the settings
 * and installs Answer to reply to the dialogs. TearDown closes the form without the save question
 * and puts the settings back. A test sets boxAnswer, fileAnswer or pageAnswer before the action
 * that shows the dialog, then reads what message boxes said from boxes. Write and WriteTiff make
 * images whose colours are known, so AssertShows can check which file is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;
using NUnit.Framework;

namespace Compact.Tests
{
    // The viewing jobs of the main window: opening, browsing the folder, files, pages, zoom, fit,
    // smoothing, mouse tools, information, closing; each started from its menu item, button or key.
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ViewingTests
    {
        /// <summary>
        /// dir is a new folder for each test; savedSettings is the settings text as it was before
        /// the test, written back in TearDown only if it changed.
        /// </summary>
        private string dir, savedSettings;
        /// <summary>
        /// Both are set by Start and used by all helpers, so Start must run before any of them.
        /// </summary>
        private IAForm form;
        private AnnotateViewer view;
        private Dialogs dialogs;
        /// <summary>
        /// One entry per message box, as "caption: text", for example "Error: Cannot read file:
        /// ...".
        /// </summary>
        private readonly List<string> boxes = new List<string>();
        /// <summary>
        /// The result each message box gets; SetUp resets it to OK, and the exit test switches it
        /// to Cancel and then No.
        /// </summary>
        private DialogResult boxAnswer;
        private string fileAnswer;
        /// <summary>
        /// Copied into the page number dialog's numPage before OK is returned, so set it before
        /// clicking mnGoto.
        /// </summary>
        private int pageAnswer;
        /// <summary>
        /// Static, so it is made once for the fixture and shared by all tests; it stays empty.
        /// </summary>
        private static readonly string blank = App.NewFolder();

        [SetUp]
        public void SetUp()
        {
            dir = App.NewFolder();
            savedSettings = File.ReadAllText(App.Settings);
            boxes.Clear();
            boxAnswer = DialogResult.OK;
            // A new Dialogs per test with Answer as its handler; it is disposed in TearDown after
            // the form is closed.
            dialogs = new Dialogs(Answer);
        }

        [TearDown]
        public void TearDown()
        {
            if (form != null && !form.IsDisposed)
            {
                // Marking the form saved keeps Close from stopping on the "Save changes?" question
                // that an unsaved form raises on exit.
                App.Set(form, "Saved", true);
                form.Close();
                form.Dispose();
            }
            dialogs.Dispose();
            // The file is rewritten only when a test changed it, for example through the fit and
            // smoothing menus.
            if (File.ReadAllText(App.Settings) != savedSettings)
                File.WriteAllText(App.Settings, savedSettings);
        }

        // Answers the start-up notice, message boxes (their text is kept), the file dialog (the
        // path typed in and Open pressed) and the page number dialog.
        private DialogResult? Answer(Form f)
        {
            if (f is IALite) return DialogResult.OK;
            if (f.GetType().Name == "MessageBoxForm")
            {
                boxes.Add(f.Text + ": " + App.Get<string>(f, "msgbox_text"));
                return boxAnswer;
            }
            if (f is PageNum)
            {
                ((PageNum)f).numPage.Value = pageAnswer;
                return DialogResult.OK;
            }
            // Any other form gets null; for the file dialog too, null is returned after Open is
            // pressed.
            if (f.GetType().Name != "DialogForm") return null;
            // The dialog's own form holds the FileDialog in its owner field; the path goes into
            // the file name box as if typed.
            FileDialog d = App.Get<FileDialog>(f, "owner");
            App.Get<ComboBox>(d, "fileNameComboBox").Text = fileAnswer;
            App.Get<Button>(d, "openSaveButton").PerformClick();
            return null;
        }

        // Mono's file dialog lists the folder it was last in and makes thumbnails of its images on
        // a thread that deadlocks if the dialog closes first: it is sent to an empty folder.
        private void FileDialogAnswers(string path)
        {
            fileAnswer = path;
            // MWFConfig is an internal type, so it is reached by reflection and its static
            // SetValue is invoked. Call this before the click that opens the dialog.
            Type config = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            config.GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", blank });
        }

        private void Start(string file)
        {
            form = App.Start(file);
            view = App.Get<AnnotateViewer>(form, "View1");
        }

        private void Drop(string file)
        {
            // A FileDrop data object carrying one path is handed straight to the form's drop
            // handler, just as a dragged file from the shell would be.
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            App.Call(form, "View1_DragDrop", view, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
            App.Pump();
        }

        private void Mouse(string what, MouseButtons button, int x, int y)
        {
            // The protected mouse method of the viewer is called with the coordinates in view
            // pixels; it is pumped afterwards like the other helpers.
            App.Call(view, what, new MouseEventArgs(button, 1, x, y, 0));
            App.Pump();
        }

        // A key pressed in the control, as the message loop hands it on: first the key handling
        // before dispatch, then the control itself unless that used the key.
        private static void Key(Control c, Keys key)
        {
            // The key code travels in wParam with lParam zero; the message is addressed to the
            // control's own handle.
            Message m = Message.Create(c.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            // If pre-processing reports MessageProcessed, WndProc is skipped, as the message loop
            // would do.
            if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                App.Call(c, "WndProc", m);
            App.Pump();
        }

        private string Status(string panel)
        {
            return App.Get<StatusBarPanel>(form, panel).Text;
        }

        private ListViewItem Thumb(string text)
        {
            // The thumbnail is found by its caption; an unknown caption throws ArgumentException
            // carrying the text.
            foreach (ListViewItem item in App.Get<ThumbnailView>(form, "thumbnailView").Items)
                if (item.Text == text) return item;
            throw new ArgumentException(text);
        }

        /// <summary>
        /// Captions are joined with commas, for example "..,sub\\,a.png", so a whole listing can be
        /// compared in one assert.
        /// </summary>
        private static string Texts(ListView list)
        {
            List<string> texts = new List<string>();
            foreach (ListViewItem item in list.Items) texts.Add(item.Text);
            return string.Join(",", texts);
        }

        // A w x h image, left half left and right half right, through the SDK replacement's encoder.
        private string Write(string name, ImageEncoder encoder, Color left, Color right, int w = 40, int h = 30)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                using (SolidBrush r = new SolidBrush(right))
                {
                    g.Clear(left);
                    // The right half starts at w / 2 and takes the rest: w = 40 fills x 20 to 39;
                    // w = 41 fills x 20 to 40, giving the odd column to the right.
                    g.FillRectangle(r, w / 2, 0, w - w / 2, h);
                }
                // The drawn bitmap becomes an AtalaImage that is saved with the given encoder, so
                // each format's own encoder writes the file.
                AtalaImage.FromBitmap(b).Save(path, encoder, null);
            }
            return path;
        }

        private string WriteTiff(string name, params Color[] pages)
        {
            string path = Path.Combine(dir, name);
            using (WorkspaceViewer v = new WorkspaceViewer())
            {
                // Each colour is one 40 x 30 page of 24 bits per pixel, in the order given, so
                // page n shows the n-th colour.
                foreach (Color c in pages)
                    v.Images.Add(new AtalaImage(40, 30, Atalasoft.Imaging.PixelFormat.Pixel24bppBgr, c));
                v.Save(path, new TiffEncoder(TiffCompression.Auto));
            }
            return path;
        }

        // Where the image point is shown in the view.
        private Point At(float x, float y)
        {
            // A zero-size rectangle at the image point is mapped by the viewer's ToScreen; its
            // location, rounded, is that point in view coordinates.
            return Point.Round(((RectangleF)App.Call(view, "ToScreen", new RectangleF(x, y, 0, 0))).Location);
        }

        private Color Shown(int x, int y)
        {
            using (Bitmap shown = new Bitmap(view.Width, view.Height))
            {
                // The whole viewer is rendered into a bitmap of its size, so x and y are view
                // coordinates, not image coordinates.
                view.DrawToBitmap(shown, new Rectangle(Point.Empty, view.Size));
                return shown.GetPixel(x, y);
            }
        }

        private static void AssertColour(Color expected, Color actual)
        {
            // Each channel may differ by less than 40, which allows for lossy encoders. For
            // example, red (255,0,0) passes against (220,30,30) but fails against (210,0,0), since
            // 45 is not under 40.
            Assert.IsTrue(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
                "expected " + expected + ", got " + actual);
        }

        private void AssertShows(Color left, Color right)
        {
            // On a 40 x 30 image, x 5 lies in the left half and x 35 in the right half, both on
            // the middle row.
            AssertColour(left, view.Image.GetPixelColor(5, 15));
            AssertColour(right, view.Image.GetPixelColor(35, 15));
        }

        [Test]
        public void OpensFromTheCommandLineFileMenuToolbarAndDrop()
        {
            // The file dialog shows the folder of its last file again: it holds no image Mono
            // makes thumbnails of (see FileDialogAnswers) until the last dialog is closed.
            string pcx = Write("a.pcx", new PcxEncoder(), Color.Red, Color.Blue);
            string tga = Write("c.tga", new TgaEncoder(), Color.Lime, Color.Yellow);
            string emf = Write("d.emf", new EmfEncoder(), Color.Yellow, Color.Red);
            // The image named at start must be shown, and its name must end the window title.
            Start(pcx);
            AssertShows(Color.Red, Color.Blue);
            StringAssert.EndsWith(" - a.pcx", form.Text);
            Assert.AreEqual("Page 1 of 1", Status("stbPanel3"));

            FileDialogAnswers(tga);
            App.Click(form, "mnOpen");
            AssertShows(Color.Lime, Color.Yellow);
            // Opening through the dialog makes the image's folder the current folder.
            Assert.AreEqual(dir, App.Get<string>(form, "CurrentDir"));

            FileDialogAnswers(emf);
            App.ClickButton(form, "toolBar1", "tbOpen", "toolBar1_ButtonClick");
            AssertShows(Color.Yellow, Color.Red);

            // App.WriteImage images are expected to show red on the left and blue on the right, as
            // this assert and others check.
            string png = App.WriteImage(dir, "b.png", 40, 30);
            Drop(png);
            AssertShows(Color.Red, Color.Blue);
            StringAssert.EndsWith(" - b.png", form.Text);
            CollectionAssert.IsEmpty(boxes);
        }

        [Test]
        public void OpensEveryExtensionTheOpenCodeAccepts()
        {
            foreach (string ext in new[] { "jpg", "bmp", "gif", "tif", "png" })
                App.WriteImage(dir, "x." + ext, 40, 30);
            Write("x.pcx", new PcxEncoder(), Color.Red, Color.Blue);
            Write("x.tga", new TgaEncoder(), Color.Red, Color.Blue);
            Write("x.emf", new EmfEncoder(), Color.Red, Color.Blue);
            Write("x.wmf", new WmfEncoder(), Color.Red, Color.Blue);
            // WBMP holds only one bit per pixel, so white and black are used instead of red and
            // blue.
            Write("x.wbmp", new WbmpEncoder(), Color.White, Color.Black);
            Start("");
            foreach (string ext in new[] { "jpg", "bmp", "gif", "tif", "png", "pcx", "tga", "emf", "wmf", "wbmp" })
            {
                Drop(Path.Combine(dir, "x." + ext));
                Assert.AreEqual(new Size(40, 30), view.Image.Size, ext);
                if (ext == "wbmp") AssertShows(Color.White, Color.Black);
                else AssertShows(Color.Red, Color.Blue);
            }
            // Ten images were dropped; one more thumbnail item is counted besides them, which the
            // browsing test shows as "..".
            Assert.AreEqual(10, App.Get<ThumbnailView>(form, "thumbnailView").Items.Count - 1);
            CollectionAssert.IsEmpty(boxes);
        }

        [Test]
        public void AMultiPageTiffOpensWithAllItsPages()
        {
            Start(WriteTiff("pages.tif", Color.Red, Color.Lime, Color.Blue));
            Assert.AreEqual(3, view.Images.Count);
            // The form's own Pages count must agree with the viewer's image list.
            Assert.AreEqual(3, App.Get<int>(form, "Pages"));
            Assert.AreEqual("Page 1 of 3", Status("stbPanel3"));
            AssertColour(Color.Red, view.Image.GetPixelColor(0, 0));
        }

        [Test]
        public void ADamagedFileShowsTheInvalidImageAndIsLogged()
        {
            string bad = Path.Combine(dir, "bad.png");
            // A text file with an image extension is used, so it is listed and opened as an image
            // but cannot be read.
            File.WriteAllText(bad, "this is no image at all, only some text in a file named png");
            Start(App.WriteImage(dir, "good.png"));
            Drop(bad);
            // The form keeps an invalid image; the viewer must show a copy of it, checked by its
            // size and its centre pixel.
            AtalaImage invalid = App.Get<AtalaImage>(form, "invalid");
            Assert.AreEqual(invalid.Size, view.Image.Size);
            Assert.AreEqual(invalid.GetPixelColor(invalid.Width / 2, invalid.Height / 2), view.Image.GetPixelColor(invalid.Width / 2, invalid.Height / 2));
            Assert.AreEqual(1, boxes.Count);
            // One error box names the file, and the same text must also appear in the log file.
            StringAssert.StartsWith("Error: Cannot read file: " + bad, boxes[0]);
            StringAssert.Contains("Cannot read file: " + bad, File.ReadAllText(App.Log));
        }

        [Test]
        public void BrowsesTheFolderInTheThumbnailPanel()
        {
            string sub = Path.Combine(dir, "sub");
            Directory.CreateDirectory(sub);
            App.WriteImage(sub, "inner.png");
            App.WriteImage(dir, "a.png");
            string b = Write("b.pcx", new PcxEncoder(), Color.Lime, Color.Lime);
            App.WriteImage(dir, "c.gif");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not an image");
            Start("");
            Drop(b);
            ThumbnailView thumbs = App.Get<ThumbnailView>(form, "thumbnailView");
            // The listing is "..", then folders with a trailing backslash, then the image files;
            // notes.txt is left out. CurrentFile 3 is b.pcx's index in that list: .. 0, sub\\ 1,
            // a.png 2, b.pcx 3.
            Assert.AreEqual("..,sub\\,a.png,b.pcx,c.gif", Texts(thumbs));
            Assert.AreEqual(dir, App.Get<string>(form, "CurrentDir"));
            Assert.AreEqual(3, App.Get<int>(form, "CurrentFile"));

            // Selecting a thumbnail opens that file and moves CurrentFile to its index.
            Thumb("c.gif").Selected = true;
            App.Pump();
            StringAssert.EndsWith(" - c.gif", form.Text);
            Assert.AreEqual(4, App.Get<int>(form, "CurrentFile"));

            Thumb("sub\\").Selected = true;
            App.Pump();
            Assert.AreEqual("..,inner.png", Texts(thumbs));
            // Backslashes are turned into slashes before comparing with sub, built by
            // Path.Combine.
            Assert.AreEqual(sub, App.Get<string>(form, "CurrentDir").Replace('\\', '/'));
            Thumb("..").Selected = true;
            App.Pump();
            Assert.AreEqual("..,sub\\,a.png,b.pcx,c.gif", Texts(thumbs));
            Assert.AreEqual(dir, App.Get<string>(form, "CurrentDir"));

            // Refresh redraws the selected thumbnail, Refresh All and the button the whole folder.
            Thumb("b.pcx").Selected = true;
            App.Pump();
            // The file is changed on disk after it was shown, so only a refresh can make its
            // thumbnail blue; pixel (50, 50) is read from the thumbnail's entry in the large image
            // list.
            Write("b.pcx", new PcxEncoder(), Color.Blue, Color.Blue);
            App.Click(form, "mnRefreshThumbs");
            using (Bitmap shown = new Bitmap(thumbs.LargeImageList.Images[Thumb("b.pcx").ImageIndex]))
                AssertColour(Color.Blue, shown.GetPixel(50, 50));
            App.WriteImage(dir, "d.png");
            App.Click(form, "mnRefreshAllThumbs");
            Assert.AreEqual("..,sub\\,a.png,b.pcx,c.gif,d.png", Texts(thumbs));
            // The deleted file must vanish from the listing after the button's refresh.
            File.Delete(Path.Combine(dir, "d.png"));
            App.Get<Button>(form, "btnRefreshThumbs").PerformClick();
            Assert.AreEqual("..,sub\\,a.png,b.pcx,c.gif", Texts(thumbs));

            // >> hides the panel, << shows it again with the folder.
            Panel panel = App.Get<Panel>(form, "panel3");
            Button shrink = App.Get<Button>(form, "btnShrink");
            shrink.PerformClick();
            // Collapsed, the panel is 16 wide; expanded, it is 165 wide and lists the folder's
            // five items again.
            Assert.AreEqual(16, panel.Width);
            Assert.AreEqual("<<", shrink.Text);
            shrink.PerformClick();
            Assert.AreEqual(165, panel.Width);
            Assert.AreEqual(5, thumbs.Items.Count);
            CollectionAssert.IsEmpty(boxes);
        }

        [Test]
        public void UpAndDownInTheThumbnailsOrTheViewerStepOneFile()
        {
            App.WriteImage(dir, "a.png");
            App.WriteImage(dir, "b.png");
            App.WriteImage(dir, "c.png");
            Start("");
            Drop(Path.Combine(dir, "a.png"));
            ThumbnailView thumbs = App.Get<ThumbnailView>(form, "thumbnailView");
            // The same arrow keys are sent to the thumbnails and to the viewer, and each press
            // must move exactly one file.
            Key(thumbs, Keys.Down);
            StringAssert.EndsWith(" - b.png", form.Text);
            Key(view, Keys.Down);
            StringAssert.EndsWith(" - c.png", form.Text);
            Key(thumbs, Keys.Up);
            StringAssert.EndsWith(" - b.png", form.Text);
            Key(view, Keys.Up);
            StringAssert.EndsWith(" - a.png", form.Text);
        }

        [Test]
        public void NextAndPreviousFileSkipFoldersAndWrapRound()
        {
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            App.WriteImage(dir, "a.png");
            App.WriteImage(dir, "b.png");
            Start("");
            Drop(Path.Combine(dir, "a.png"));
            // With a.png and b.png only, next from b and previous from a wrap round, and the sub
            // folder is never opened.
            App.ClickButton(form, "toolBar1", "tbNextDoc", "toolBar1_ButtonClick");
            StringAssert.EndsWith(" - b.png", form.Text);
            App.Click(form, "mnNextDoc");
            StringAssert.EndsWith(" - a.png", form.Text);
            App.ClickButton(form, "toolBar1", "tbPrevDoc", "toolBar1_ButtonClick");
            StringAssert.EndsWith(" - b.png", form.Text);
            App.Click(form, "mnPrevDoc");
            StringAssert.EndsWith(" - a.png", form.Text);
            // Up in the viewer steps to the previous file and Down to the next, both wrapping
            // round here.
            App.Call(form, "View1_KeyDown", view, new KeyEventArgs(Keys.Up));
            StringAssert.EndsWith(" - b.png", form.Text);
            App.Call(form, "View1_KeyDown", view, new KeyEventArgs(Keys.Down));
            StringAssert.EndsWith(" - a.png", form.Text);
            CollectionAssert.IsEmpty(boxes);
        }

        [Test]
        public void TheLastFileWrapsToTheFirstAlsoAfterEnteringAFolder()
        {
            string sub = Path.Combine(dir, "sub");
            Directory.CreateDirectory(sub);
            App.WriteImage(sub, "x.png");
            App.WriteImage(sub, "y.png");
            Start("");
            Drop(Path.Combine(sub, "y.png"));
            // Leaving the folder and entering it again rebuilds the listing; next then starts from
            // x.png, and two more steps (x to y, y to x) must wrap to x.png again.
            Thumb("..").Selected = true;
            App.Pump();
            Thumb("sub\\").Selected = true;
            App.Pump();
            App.ClickButton(form, "toolBar1", "tbNextDoc", "toolBar1_ButtonClick");
            StringAssert.EndsWith(" - x.png", form.Text);
            App.ClickButton(form, "toolBar1", "tbNextDoc", "toolBar1_ButtonClick");
            App.ClickButton(form, "toolBar1", "tbNextDoc", "toolBar1_ButtonClick");
            StringAssert.EndsWith(" - x.png", form.Text);
            CollectionAssert.IsEmpty(boxes);
        }

        [Test]
        public void PagesFollowThePageMenuToolbarAndKeys()
        {
            Start(WriteTiff("pages.tif", Color.Red, Color.Lime, Color.Blue, Color.Yellow));
            App.Click(form, "mnNext");
            AssertColour(Color.Lime, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual("Page 2 of 4", Status("stbPanel3"));
            App.Click(form, "mnLast");
            AssertColour(Color.Yellow, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual("Page 4 of 4", Status("stbPanel3"));
            App.Click(form, "mnPrev");
            Assert.AreEqual("Page 3 of 4", Status("stbPanel3"));
            App.Click(form, "mnFirst");
            AssertColour(Color.Red, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual("Page 1 of 4", Status("stbPanel3"));
            // Set before the click, because Answer copies it into the page dialog as it opens.
            pageAnswer = 3;
            App.Click(form, "mnGoto");
            AssertColour(Color.Blue, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual("Page 3 of 4", Status("stbPanel3"));
            App.ClickButton(form, "toolBar1", "tbNextPage", "toolBar1_ButtonClick");
            Assert.AreEqual("Page 4 of 4", Status("stbPanel3"));
            // Page 4 is left by the toolbar's previous-page button, and PageUp then moves from 3
            // to 2.
            App.ClickButton(form, "toolBar1", "tbPrevPage", "toolBar1_ButtonClick");
            App.Call(form, "View1_KeyDown", view, new KeyEventArgs(Keys.PageUp));
            AssertColour(Color.Lime, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual("Page 2 of 4", Status("stbPanel3"));
            App.Call(form, "View1_KeyDown", view, new KeyEventArgs(Keys.PageDown));
            Assert.AreEqual("Page 3 of 4", Status("stbPanel3"));
            // Opening a one-page image resets the page status that the four-page file had set.
            Drop(App.WriteImage(dir, "one.png"));
            Assert.AreEqual("Page 1 of 1", Status("stbPanel3"));
        }

        [Test]
        public void ZoomMenuAndWheelZoomAndShowTheZoom()
        {
            Start(App.WriteImage(dir, "a.png", 40, 30));
            ContextMenu zoom = App.Get<ToolBarButton>(form, "tbZoom").DropDownMenu as ContextMenu;
            // The first five zoom items give these levels. The status is the percentage rounded to
            // two places, for example 0.5 gives "50.0%" and 2 gives "200%".
            double[] levels = { 0.2, 0.5, 1, 2, 5 };
            for (int i = 0; i < levels.Length; i++)
            {
                zoom.MenuItems[i].PerformClick();
                Assert.AreEqual(levels[i], view.Zoom);
                Assert.AreEqual(string.Format("{0}%", decimal.Round((decimal)levels[i] * 100, 2)), Status("stbPanel1"));
            }
            // The sixth item fits the whole 40 x 30 image, so the zoom is the smaller of the width
            // and height ratios.
            zoom.MenuItems[5].PerformClick();
            Assert.AreEqual(Math.Min(view.ClientSize.Width / 40.0, view.ClientSize.Height / 30.0), view.Zoom, 0.001);
            zoom.MenuItems[2].PerformClick();
            // At zoom 1, a wheel step of +120 gives 1.1, and a step of -120 then gives 0.99, 1.1
            // times 0.9; the status starts with "99".
            App.Call(form, "View1_MouseWheel", view, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
            Assert.AreEqual(1.1, view.Zoom, 1e-9);
            App.Call(form, "View1_MouseWheel", view, new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            Assert.AreEqual(0.99, view.Zoom, 1e-9);
            StringAssert.StartsWith("99", Status("stbPanel1"));
        }

        [Test]
        public void FitAndSmoothingAreKeptForTheNextStart()
        {
            // A 40 x 10 image is used, wide enough that fitting its height makes it wider than the
            // view.
            Start(App.WriteImage(dir, "a.png", 40, 10));
            App.Click(form, "mnFitWidth");
            Assert.AreEqual(view.ClientSize.Width, view.ScrollSize.Width);
            App.Click(form, "mnFitHeight");
            // Fitted to height, the image is wider than the view, so a horizontal scroll bar takes
            // its height off the client area.
            Assert.AreEqual(view.ClientSize.Height - SystemInformation.HorizontalScrollBarHeight, view.ScrollSize.Height);
            App.Click(form, "mnBestShrink");
            // The image is smaller than the view, so best shrink leaves it at zoom 1 and does not
            // enlarge it.
            Assert.AreEqual(1, view.Zoom);
            App.Click(form, "mnAAGrey");
            App.Click(form, "mnAAFull");
            App.Click(form, "mnFitBest");
            double best = view.Zoom;
            // Each fit and smoothing choice is written to the settings file as soon as it is made;
            // the restart below must read them back into the checked menu items and the zoom.
            StringAssert.Contains("<Fit>Best</Fit>", File.ReadAllText(App.Settings));
            StringAssert.Contains("<AA>Full</AA>", File.ReadAllText(App.Settings));
            form.Close();
            form.Dispose();

            Start(Path.Combine(dir, "a.png"));
            Assert.IsTrue(App.Get<MenuItem>(form, "mnFitBest").Checked);
            Assert.IsTrue(App.Get<MenuItem>(form, "mnAAFull").Checked);
            Assert.IsFalse(App.Get<MenuItem>(form, "mnAANone").Checked);
            Assert.AreEqual(best, view.Zoom, 0.001);
            App.Click(form, "mnFitNone");
            App.Click(form, "mnAANone");
            StringAssert.Contains("<Fit>None</Fit>", File.ReadAllText(App.Settings));
            StringAssert.Contains("<AA>None</AA>", File.ReadAllText(App.Settings));
        }

        [Test]
        public void MouseToolsActOnTheShownImage()
        {
            Start(App.WriteImage(dir, "a.png", 200, 150));
            // Zoom is set to 100% before each tool, so the expected result does not depend on the
            // previous tool.
            App.Click(form, "mn100");
            App.Click(form, "mnMouseZoom");
            Point p = At(50, 50);
            Mouse("OnMouseDown", MouseButtons.Left, p.X, p.Y);
            Mouse("OnMouseUp", MouseButtons.Left, p.X, p.Y);
            // A click with the zoom tool at zoom 1 doubles the zoom.
            Assert.AreEqual(2, view.Zoom);

            App.Click(form, "mn500");
            App.Click(form, "mnMousePan");
            Point before = view.ScrollPosition;
            Mouse("OnMouseDown", MouseButtons.Left, 100, 100);
            Mouse("OnMouseMove", MouseButtons.Left, 60, 70);
            Mouse("OnMouseUp", MouseButtons.Left, 60, 70);
            // Dragging by (-40, -30) must move the scroll position by the same amount.
            Assert.AreEqual(new Point(before.X - 40, before.Y - 30), view.ScrollPosition);

            App.Click(form, "mn100");
            App.ClickButton(form, "toolBar2", "tbZoomArea", "toolBar2_ButtonClick");
            Point a = At(10, 10), b = At(50, 40);
            Mouse("OnMouseDown", MouseButtons.Left, a.X, a.Y);
            Mouse("OnMouseMove", MouseButtons.Left, b.X, b.Y);
            Mouse("OnMouseUp", MouseButtons.Left, b.X, b.Y);
            // The dragged area runs from image point (10, 10) to (50, 40), which is 40 x 30, so
            // the view must zoom to fit that area.
            Assert.AreEqual(Math.Min(view.ClientSize.Width / 40.0, view.ClientSize.Height / 30.0), view.Zoom, 0.01);

            // Left of the red / blue edge the magnifier (11 times) shows red where the view shows
            // blue; the review lens (half size) shows blue where the view shows red.
            App.Click(form, "mn100");
            // Image x 95 lies just left of the red / blue edge at x 100 of this 200-wide image, so
            // 30 view pixels to its right is blue at 100%.
            Point edge = At(95, 50);
            AssertColour(Color.Blue, Shown(edge.X + 30, edge.Y));
            App.ClickButton(form, "toolBar2", "magnifierButton", "toolBar2_ButtonClick");
            Mouse("OnMouseMove", MouseButtons.None, edge.X, edge.Y);
            AssertColour(Color.Red, Shown(edge.X + 30, edge.Y));
            App.ClickButton(form, "toolBar2", "tbReview", "toolBar2_ButtonClick");
            Mouse("OnMouseMove", MouseButtons.None, edge.X - 55, edge.Y);
            AssertColour(Color.Blue, Shown(edge.X - 15, edge.Y));

            App.ClickButton(form, "toolBar2", "tbSelect", "toolBar2_ButtonClick");
            RectangleSelection selection = App.Get<RectangleSelection>(form, "recSelect1");
            a = At(20, 10);
            b = At(80, 50);
            Mouse("OnMouseDown", MouseButtons.Left, a.X, a.Y);
            Mouse("OnMouseMove", MouseButtons.Left, b.X, b.Y);
            Mouse("OnMouseUp", MouseButtons.Left, b.X, b.Y);
            Assert.IsTrue(selection.Active);
            // The selection is kept in image coordinates: (20, 10) to (80, 50) gives 60 x 40.
            Assert.AreEqual(new Rectangle(20, 10, 60, 40), selection.Bounds);

            App.ClickButton(form, "toolBar2", "tbPoint", "toolBar2_ButtonClick");
            // Switching to the pointer drops the selection, and a click no longer changes the
            // zoom.
            Assert.IsFalse(selection.Active);
            Mouse("OnMouseDown", MouseButtons.Left, a.X, a.Y);
            Assert.AreEqual(1, view.Zoom);
        }

        [Test]
        public void InformationShowsSizeDepthAndResolution()
        {
            Start(WriteTiff("pages.tif", Color.Red, Color.Blue));
            App.Click(form, "mnInfo");
            // The information box is one message box; its 24 bit depth comes from the 24-bit pages
            // WriteTiff makes.
            Assert.AreEqual(1, boxes.Count);
            StringAssert.Contains("File Name: pages.tif", boxes[0]);
            StringAssert.Contains("Image Size: 40 x 30 pixels", boxes[0]);
            StringAssert.Contains("Colour Depth: 24 bit", boxes[0]);
            StringAssert.Contains("Resolution: ", boxes[0]);
        }

        [Test]
        public void CloseImageEmptiesTheViewAndExitAsksToSaveFirst()
        {
            Start(App.WriteImage(dir, "a.png"));
            App.Click(form, "mnClose");
            Assert.IsNull(view.Image);
            StringAssert.DoesNotContain("a.png", form.Text);
            // With no image open, the page panel shows "-" and currFile is empty.
            Assert.AreEqual("-", Status("stbPanel3"));
            Assert.AreEqual("", App.Get<string>(form, "currFile"));

            Drop(Path.Combine(dir, "a.png"));
            // The form is marked unsaved so that Exit asks first; Cancel must keep it open and
            // visible.
            App.Set(form, "Saved", false);
            boxAnswer = DialogResult.Cancel;
            App.Click(form, "mnExit");
            Assert.IsFalse(form.IsDisposed);
            Assert.IsTrue(form.Visible);
            Assert.AreEqual(1, boxes.Count);
            StringAssert.Contains("Save changes?", boxes[0]);

            // Answering No closes the window without saving.
            boxAnswer = DialogResult.No;
            App.Click(form, "mnExit");
            Assert.IsTrue(form.IsDisposed || !form.Visible);
        }

        [Test]
        public void OpenPdfSaysThereIsNoReaderAndOpensNothing()
        {
            Start(App.WriteImage(dir, "a.png"));
            string pdf = Path.Combine(dir, "doc.pdf");
            // A minimal PDF header is written; the menu must refuse it with one box and keep a.png
            // as the current file and image.
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            FileDialogAnswers(pdf);
            App.Click(form, "mnPdf");
            Assert.AreEqual(1, boxes.Count);
            StringAssert.StartsWith("Cannot View PDFs: ", boxes[0]);
            Assert.AreEqual(Path.Combine(dir, "a.png"), App.Get<string>(form, "currFile"));
            AssertShows(Color.Red, Color.Blue);
        }
    }
}
