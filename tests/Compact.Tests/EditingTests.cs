/*
 * Drives the main window's editing commands end to end and checks the image, the files and the
 * settings they leave behind. Each test opens a fresh window on a 40×30 a.png in a new folder,
 * then clicks menu items or toolbar buttons through App. Run answers the modal dialogs those
 * clicks raise with a Dialogs timer, whose answerer is a chain of FileAs, Press and Box joined
 * with ??. FileAs and Press always return null, so every link is tried and each acts only on its
 * own kind of form. The answered set and waited counts are shared by one Run and cleared at the
 * start of the next.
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
using NUnit.Framework;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Compact.Tests
{
    // The editing jobs of the main window, each started from its menu item or toolbar button,
    // with the dialogs it opens answered from a timer.
    [TestFixture, Apartment(ApartmentState.STA)]
    public class EditingTests
    {
        /// <summary>
        /// The per-test folder that holds a.png and every file the tests write.
        /// </summary>
        private string dir;
        private IAForm form;
        /// <summary>
        /// The form's View1 viewer; its Image, Images and Annotations are what the tests check.
        /// </summary>
        private AnnotateViewer view;
        /// <summary>
        /// Forms already acted on in this Run. The timer keeps ticking while a dialog is still up
        /// after its button was pressed, and this set stops a second press or a second typing of
        /// the path.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Ticks counted per file dialog since its last step; FileAs takes a step once the count
        /// reaches three and then sets it back to 0.
        /// </summary>
        private readonly Dictionary<Form, int> waited = new Dictionary<Form, int>();

        [SetUp]
        public void Open()
        {
            dir = App.NewFolder();
            // Any IALite form shown while App.Start runs is answered OK. The Dialogs is disposed
            // as soon as Start returns, so it does not answer anything in the test itself.
            using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
                form = App.Start(App.WriteImage(dir, "a.png", 40, 30));
            view = App.Get<AnnotateViewer>(form, "View1");
        }

        [TearDown]
        public void Close()
        {
            // Answering No lets a save prompt for unsaved edits discard them, so Close can finish.
            // The timer only answers while this block is open, so an unanswered prompt would
            // otherwise stay up.
            using (Dialogs.MessageBoxes(DialogResult.No))
            {
                form.Close();
                form.Dispose();
            }
            // Tests that point the scan at a folder set this variable, and clearing it keeps the
            // setting from carrying into the next test.
            Environment.SetEnvironmentVariable("COMPACT_SCAN_DIR", null);
        }

        // Answers Mono's file dialog (a CommonDialog+DialogForm): picks the file type (1-based, as
        // FilterIndex), goes to the file's folder, types the path and presses Save/Open, a step
        // every third tick. Two Mono faults are stepped around. Its file view makes thumbnails of
        // the folder's pictures on a thread that calls into the dialog holding a lock, which each
        // step of the dialog waits for: before a step this thread takes that lock for good, so the
        // thumbnail thread can no longer call in. And the dialog starts in the last folder kept in
        // ~/.mono/mwf_config or, when that one is gone, in a missing Desktop folder, where Save
        // or Open only says so: hence the move to the file's folder first.
        private DialogResult? FileAs(Form f, string path, int filterIndex = 0)
        {
            // Once the path has been typed, the form is in answered and is left alone, whether the
            // dialog closes or shows something further.
            if (f.GetType().Name != "DialogForm" || answered.Contains(f)) return null;
            FileDialog d = App.Get<FileDialog>(f, "owner");
            // thumbs can be null, and in that case the lock step below is skipped.
            object fileView = App.Get<object>(d, "mwfFileView"), thumbs = App.Get<object>(fileView, "thumbCreator");
            int n;
            // For a form not seen before, TryGetValue leaves n at 0, so the first tick counts 1.
            waited.TryGetValue(f, out n);
            waited[f] = ++n;
            // && binds before ||, so the lock is only tried when thumbs exists. Ticks 1 and 2
            // return at once and tick 3 tries the lock. If TryEnter fails, the count is not reset,
            // so tick 4 tries again.
            if (n < 3 || thumbs != null && !Monitor.TryEnter(App.Get<object>(thumbs, "lockobject"))) return null;
            // The count is reset so that the next step again waits three ticks.
            waited[f] = 0;
            ComboBox type = App.Get<ComboBox>(d, "fileTypeComboBox");
            string folder = Path.GetDirectoryName(path);
            // The if/else chain takes one step per tick, in a fixed order: first the file type,
            // then the folder, then the name. filterIndex 9 sets SelectedIndex 8, which is tif in
            // Formats. A filterIndex of 0 skips the type step. The current folder is treated as ""
            // when null and has its trailing '/' trimmed before the compare, since
            // GetDirectoryName gives none.
            if (filterIndex > 0 && type.SelectedIndex != filterIndex - 1)
                type.SelectedIndex = filterIndex - 1;
            else if (((string)fileView.GetType().GetProperty("CurrentRealFolder", App.Any).GetValue(fileView) ?? "").TrimEnd('/') != folder)
                fileView.GetType().GetMethod("ChangeDirectory", App.Any, null, new[] { typeof(object), typeof(string), typeof(string) }, null)
                    .Invoke(fileView, new object[] { null, folder, typeof(FileDialog).GetProperty("CustomFilter", App.Any).GetValue(d) });
            else
            {
                // The form is marked before the click, so a tick while the dialog is still up does
                // not type and press again.
                answered.Add(f);
                // Most paths here carry no extension, for example out1, and the tests then look
                // for path plus the extension of the chosen type.
                App.Get<ComboBox>(d, "fileNameComboBox").Text = path;
                App.Get<Button>(d, "openSaveButton").PerformClick();
            }
            // The dialog is never closed by Dialogs. The null return lets the chain go on to Press
            // and Box, which both ignore a DialogForm.
            return null;
        }

        // Sets up a dialog of type T and presses one of its buttons, as a user does.
        private DialogResult? Press<T>(Form f, string button, Action<T> set = null) where T : Form
        {
            // A form of another type falls through to the next answerer. For a form of type T,
            // answered.Add returns false on every tick after the first, so the button is pressed
            // only once.
            if (!(f is T) || !answered.Add(f)) return null;
            // The settings are applied before the click, so the button's handler reads them.
            if (set != null) set((T)f);
            App.Get<Button>(f, button).PerformClick();
            // The null return keeps Dialogs from setting a result or closing the form; the pressed
            // button's own handler decides what happens.
            return null;
        }

        /// <summary>
        /// Box is the only answerer that returns a result, so message boxes are the only forms that
        /// Dialogs closes itself and records. It keeps no answered check, so several boxes in a row
        /// all get the same result.
        /// </summary>
        private static DialogResult? Box(Form f, DialogResult result)
        {
            return f.GetType().Name == "MessageBoxForm" ? (DialogResult?)result : null;
        }

        private void Run(Func<Form, DialogResult?> answer, Action act)
        {
            // Both collections are cleared so that counts and marks from the previous Run cannot
            // hold back this one's dialogs.
            answered.Clear();
            waited.Clear();
            // The Windows Forms timer ticks on this thread, inside the nested message loop that a
            // modal dialog runs, so answers arrive while act is still blocked in the dialog.
            using (new Dialogs(answer))
                act();
            // Pump runs only after the timer has been disposed, so nothing it processes is
            // answered by this Run's answerer.
            App.Pump();
        }

        /// <summary>
        /// Read anew on each use, so an assert sees the state left by the last command.
        /// </summary>
        private bool Saved { get { return App.Get<bool>(form, "Saved"); } }

        private static void AssertColor(Color expected, Color actual)
        {
            // ToArgb compares the packed values. Color equality also compares names, so Color.Red
            // and an equal colour read from a pixel would not be equal.
            Assert.AreEqual(expected.ToArgb(), actual.ToArgb(), "expected " + expected + " got " + actual);
        }

        // Drags a selection rectangle over the given image pixels, as the mouse does, zoomed in so
        // that a screen pixel is well inside an image pixel.
        private void Select(Rectangle r)
        {
            // At zoom 8 each image pixel covers 8 screen pixels, so the ±0.5 offsets below fall
            // inside the first and the last selected pixel rather than on a border. For example, a
            // 10×8 pixel selection spans 80×64 on the screen.
            view.Zoom = 8;
            App.ClickButton(form, "toolBar2", "tbSelect", "toolBar2_ButtonClick");
            // ToScreen maps image coordinates to screen coordinates for this view. It is found by
            // name on the viewer type inside the imaging assembly.
            MethodInfo toScreen = typeof(AtalaImage).Assembly.GetType("Atalasoft.Imaging.WinControls.WorkspaceViewer").GetMethod("ToScreen", App.Any);
            RectangleF s = (RectangleF)toScreen.Invoke(view, new object[] { (RectangleF)r });
            // Mouse down at the inner top-left, then move and mouse up at the inner bottom-right,
            // as a drag would do.
            Mouse("OnMouseDown", s.Left + 0.5f, s.Top + 0.5f);
            Mouse("OnMouseMove", s.Right - 0.5f, s.Bottom - 0.5f);
            Mouse("OnMouseUp", s.Right - 0.5f, s.Bottom - 0.5f);
        }

        private void Mouse(string what, float x, float y)
        {
            // The protected OnMouse handlers of Control are called through reflection, which
            // raises the view's mouse events without a real pointer. The coordinates are rounded
            // because MouseEventArgs takes whole pixels.
            typeof(Control).GetMethod(what, App.Any)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x), (int)Math.Round(y), 0) });
        }

        private static int TifPages(string path)
        {
            // The stream is disposed after the image, since Image.FromStream needs its stream open
            // for as long as the image lives.
            using (FileStream fs = File.OpenRead(path))
            using (Image i = Image.FromStream(fs))
                return i.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
        }

        private void AddPages(params Size[] sizes)
        {
            foreach (Size s in sizes)
                view.Images.Add(new AtalaImage(s.Width, s.Height, PixelFormat.Pixel24bppBgr, Color.Green));
            // Pages is set to the new count so the form agrees with view.Images; for example, one
            // page plus two added gives 3.
            App.Set(form, "Pages", view.Images.Count);
        }

        [Test]
        public void NewGivesAWhiteCanvasOfTheChosenSizeAndCancelKeepsTheView()
        {
            // The width and height are set before OK is pressed. Box answers No to any message box
            // the command shows.
            Run(f => Press<NewImageSizeDialog>(f, "btnOk", d => { App.Get<NumericUpDown>(d, "numWidth").Value = 120; App.Get<NumericUpDown>(d, "numHeight").Value = 80; })
                ?? Box(f, DialogResult.No),
                () => App.ClickButton(form, "toolBar1", "tbNew", "toolBar1_ButtonClick"));
            Assert.AreEqual(new Size(120, 80), view.Image.Size);
            AssertColor(Color.White, view.Image.GetPixelColor(60, 40));
            // Cancel through the menu leaves the 120×80 canvas in place, and the test expects it
            // still to count as saved.
            Run(f => Press<NewImageSizeDialog>(f, "btnCancel") ?? Box(f, DialogResult.No), () => App.Click(form, "mnNew"));
            Assert.AreEqual(new Size(120, 80), view.Image.Size);
            Assert.IsTrue(Saved);
        }

        [Test]
        public void NewDialogsScanButtonAndFileScanTakeTheImagesOfTheScanFolder()
        {
            string scans = App.NewFolder();
            App.WriteImage(scans, "1.png", 20, 10);
            App.WriteImage(scans, "2.png", 24, 12);
            // The scan is pointed at this folder of two images; afterwards the view is expected to
            // show 24×12, the size of 2.png.
            Environment.SetEnvironmentVariable("COMPACT_SCAN_DIR", scans);
            Run(f => Press<NewImageSizeDialog>(f, "btnScan") ?? Box(f, DialogResult.OK), () => App.Click(form, "mnNew"));
            Assert.AreEqual(new Size(24, 12), view.Image.Size);
            Assert.IsFalse(Saved);
            Run(f => Box(f, DialogResult.No), () => App.ClickButton(form, "toolBar1", "tbScan", "toolBar1_ButtonClick"));
            Dialogs boxes;
            using (boxes = Dialogs.MessageBoxes(DialogResult.OK))
            {
                // Saved is set to true so the menu scan raises no save prompt, which leaves the
                // "Finished" box as the only box seen.
                App.Set(form, "Saved", true);
                App.Click(form, "mnScan");
            }
            Assert.AreEqual(1, boxes.Seen.Count, string.Join("|", boxes.Seen));
            StringAssert.Contains("Finished", boxes.Seen[0]);
            // A new empty folder gives the scan no images, and the test expects a "Cancelled" box.
            Environment.SetEnvironmentVariable("COMPACT_SCAN_DIR", App.NewFolder());
            using (boxes = Dialogs.MessageBoxes(DialogResult.OK))
                App.Click(form, "menuItem7");
            StringAssert.Contains("Cancelled", string.Join("|", boxes.Seen));
        }

        // The save dialog's file types, in the order of their filter index.
        private static readonly string[] Formats = { "bmp", "emf", "gif", "jpg", "pcx", "pdf", "png", "tga", "tif", "wbmp", "wmf" };

        // The leading bytes each of those formats begins with (tga: no id, a palette, colour-mapped).
        private static readonly string[] Leading = { "424D", "01000000", "474946", "FFD8", "0A", "25504446", "89504E47", "000101", "49492A00", "0000", "D7CDC69A" };

        private static void Options(saveAsDialog d, string ext)
        {
            // Formats without a case here keep the dialog's defaults. The later checks follow
            // these choices: tif index 2 is expected to read back 1-bit, the png and pcx picks
            // 8-bit grey, and the gif pick equal R, G and B.
            switch (ext)
            {
                case "jpg": App.Get<ComboBox>(d, "cmbJpgQual").SelectedIndex = 0; break;
                case "gif": App.Get<CheckBox>(d, "chkInterlace").Checked = App.Get<CheckBox>(d, "chkGifGray").Checked = true; break;
                case "pdf": App.Get<ComboBox>(d, "cmbPdfQual").SelectedIndex = 1; break;
                case "tif": App.Get<ComboBox>(d, "cmbTifCompression").SelectedIndex = 2; break;
                case "png": App.Get<RadioButton>(d, "radPng8g").Checked = true; break;
                case "tga": App.Get<RadioButton>(d, "radTga8").Checked = true; break;
                case "pcx": App.Get<RadioButton>(d, "radPcx8g").Checked = true; break;
            }
        }

        [Test]
        public void SaveWritesEachFormatWithItsOptionsAndTheFileReadsBackAtTheSameSize()
        {
            // Each saved file becomes the current file, so the loop reopens this source after
            // every pass. Without that, each format would start from the previous, already
            // converted output.
            string src = Path.Combine(dir, "a.png");
            for (int i = 0; i < Formats.Length; i++)
            {
                // The answerer reads index, ext and path. path gains its extension only after Run
                // has returned.
                int index = i + 1;
                string ext = Formats[i], path = Path.Combine(dir, "out" + index);
                // The chain answers the file dialog, then sets the options in saveAsDialog, then
                // answers OK to any message box.
                Run(f => FileAs(f, path, index) ?? Press<saveAsDialog>(f, "btnOk", d => Options(d, ext)) ?? Box(f, DialogResult.OK),
                    () => App.ClickButton(form, "toolBar1", "tbSave", "toolBar1_ButtonClick"));
                path += "." + ext;
                Assert.IsTrue(File.Exists(path), path);
                // BitConverter writes bytes as "AA-BB", so the dashes are removed before the
                // compare against the hex entry.
                Assert.AreEqual(Leading[i], BitConverter.ToString(File.ReadAllBytes(path), 0, Leading[i].Length / 2).Replace("-", ""), ext);
                if (ext == "pdf")
                {
                    using (PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    {
                        Assert.AreEqual(1, pdf.PageCount);
                        // Only the aspect ratio is checked, 40/30 ≈ 1.333 within 0.01, since the
                        // page size is given in points.
                        Assert.AreEqual(40 / 30.0, pdf.Pages[0].Width.Point / pdf.Pages[0].Height.Point, 0.01);
                    }
                }
                else
                {
                    using (AtalaImage back = new AtalaImage(path))
                    {
                        Assert.AreEqual(new Size(40, 30), back.Size, ext);
                        // After a save, the form's current file is expected to be the path just
                        // written.
                        Assert.AreEqual(path, App.Get<string>(form, "currFile"));
                        if (ext == "tif") Assert.AreEqual(PixelFormat.Pixel1bppIndexed, back.PixelFormat);
                        if (ext == "png" || ext == "pcx") Assert.AreEqual(PixelFormat.Pixel8bppGrayscale, back.PixelFormat, ext);
                        if (ext == "gif") { Color c = back.GetPixelColor(5, 5); Assert.IsTrue(c.R == c.G && c.G == c.B, ext + " " + c); }
                    }
                }
                // The original png is reopened so the next format starts from it.
                App.Call(form, "openImage", src);
            }
        }

        [Test]
        public void AThreePageImageKeepsItsPagesInTifAndPdf()
        {
            // Two pages are added to the one already open, giving three.
            AddPages(new Size(40, 30), new Size(40, 30));
            string tif = Path.Combine(dir, "three.tif"), pdf = Path.Combine(dir, "three.pdf");
            // No options are set here, so saveAsDialog keeps its defaults; filter 9 is tif and
            // filter 6 below is pdf.
            Run(f => FileAs(f, tif, 9) ?? Press<saveAsDialog>(f, "btnOk") ?? Box(f, DialogResult.OK), () => App.Click(form, "mnSaveAs"));
            Assert.AreEqual(3, TifPages(tif));
            Run(f => FileAs(f, pdf, 6) ?? Press<saveAsDialog>(f, "btnOk") ?? Box(f, DialogResult.OK), () => App.Click(form, "mnSaveAs"));
            using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                Assert.AreEqual(3, doc.PageCount);
        }

        [Test]
        public void AMultiPageSaveToASinglePageFormatAsksAndWritesTheCurrentPage()
        {
            // A 16×12 page is added and mnNext makes it the current page, so the save below can be
            // told apart from the 40×30 first page.
            AddPages(new Size(16, 12));
            App.Click(form, "mnNext");
            string no = Path.Combine(dir, "no"), yes = Path.Combine(dir, "yes");
            // Filter 1 is bmp. Answering No to the question is expected to write no file, and
            // answering Yes to write only the current 16×12 page.
            Run(f => FileAs(f, no, 1) ?? Box(f, DialogResult.No), () => App.Click(form, "mnSaveAs"));
            Assert.IsFalse(File.Exists(no + ".bmp"));
            Run(f => FileAs(f, yes, 1) ?? Box(f, DialogResult.Yes), () => App.Click(form, "mnSaveAs"));
            using (AtalaImage back = new AtalaImage(yes + ".bmp"))
                Assert.AreEqual(new Size(16, 12), back.Size);
        }

        [Test]
        public void SetSaveDefaultsWritesTheJpegQualityToTheSettings()
        {
            // The settings file is kept so the finally block can put it back, or delete it if it
            // was not there before. Other tests read jpegQual from this file.
            string before = File.Exists(App.Settings) ? File.ReadAllText(App.Settings) : null;
            try
            {
                Run(f => Press<SaveOptions>(f, "btnOk", d => d.setQuality(42)), () => App.Click(form, "mnSaveOption"));
                StringAssert.Contains("<jpegQual>42</jpegQual>", File.ReadAllText(App.Settings));
            }
            finally
            {
                if (before == null) File.Delete(App.Settings);
                else File.WriteAllText(App.Settings, before);
            }
        }

        [Test]
        public void YesInTheSavePromptSavesOverTheCurrentFile()
        {
            // Rotating turns 40×30 into 30×40, so the file read back at that size shows that Yes
            // saved over a.png.
            App.Click(form, "mnRotateC");
            Run(f => Box(f, DialogResult.Yes), () => App.Click(form, "mnClose"));
            Assert.IsNull(view.Image);
            using (Bitmap b = App.Read(Path.Combine(dir, "a.png")))
                Assert.AreEqual(new Size(30, 40), b.Size);
        }

        [Test]
        public void YesInTheSavePromptWritesAJpegAtTheStoredQualityInEveryEdition()
        {
            int quality = int.Parse(System.Xml.Linq.XElement.Load(App.Settings).Element("jpegQual").Value);
            string jpg = App.WriteImage(dir, "b.jpg");
            App.Call(form, "openImage", jpg);
            App.Click(form, "mnRotateC");
            // The expected bytes are encoded before Close, while view.Image still holds the
            // rotated picture, with the same encoder and quality the settings give. The file is
            // then compared byte for byte.
            MemoryStream expected = new MemoryStream();
            new Atalasoft.Imaging.Codec.JpegEncoder(quality).Save(expected, view.Image, null);
            Run(f => Box(f, DialogResult.Yes), () => App.Click(form, "mnClose"));
            CollectionAssert.AreEqual(expected.ToArray(), File.ReadAllBytes(jpg));
        }

        [Test]
        public void YesInTheSavePromptWithoutAFileGoesThroughSave()
        {
            // OK is pressed without setting a size; the image that results is later expected to be
            // 640×480.
            Run(f => Press<NewImageSizeDialog>(f, "btnOk") ?? Box(f, DialogResult.No), () => App.Click(form, "mnNew"));
            string path = Path.Combine(dir, "new");
            // The Yes to the save prompt, with no file open, leads to the file dialog (filter 7,
            // png) and then to saveAsDialog.
            Run(f => Box(f, DialogResult.Yes) ?? FileAs(f, path, 7) ?? Press<saveAsDialog>(f, "btnOk"),
                () => App.ClickButton(form, "toolBar1", "tbNextDoc", "toolBar1_ButtonClick"));
            using (Bitmap b = App.Read(path + ".png"))
                Assert.AreEqual(new Size(640, 480), b.Size);
        }

        [Test]
        public void CancelInTheSavePromptKeepsTheWindowOpenAndNoGoesOn()
        {
            // The horizontal flip leaves an unsaved edit, so closing raises a save prompt.
            App.Click(form, "mnFlipH");
            Dialogs boxes;
            using (boxes = Dialogs.MessageBoxes(DialogResult.Cancel))
                form.Close();
            App.Pump();
            Assert.IsTrue(form.Visible);
            Assert.IsFalse(form.IsDisposed);
            // Cancel is expected to keep the window open and shown, and exactly one box was seen.
            Assert.AreEqual(1, boxes.Seen.Count);
            using (Dialogs.MessageBoxes(DialogResult.No))
                App.Click(form, "mnExit");
            Assert.IsTrue(form.IsDisposed || !form.Visible);
            // Exiting with No leaves a.png unchanged, so its pixel at (2,2) is still red.
            using (Bitmap b = App.Read(Path.Combine(dir, "a.png")))
                AssertColor(Color.Red, b.GetPixel(2, 2));
        }

        [Test]
        public void UndoAndRedoStepThroughTheEdits()
        {
            App.Click(form, "mnRotateC");
            App.Click(form, "menuBit8Gray");
            App.Click(form, "mnUndo");
            // One undo from 8-bit grey is expected to give back 32bppBgra, the format before the
            // conversion.
            Assert.AreEqual(PixelFormat.Pixel32bppBgra, view.Image.PixelFormat);
            App.Click(form, "mnUndo");
            Assert.AreEqual(new Size(40, 30), view.Image.Size);
            App.Click(form, "mnRedo");
            Assert.AreEqual(new Size(30, 40), view.Image.Size);
            Assert.IsFalse(Saved);
        }

        [Test]
        public void UndoGoesBackFiveStepsAndNoFurther()
        {
            // Six clockwise rotations alternate the size: 40×30, 30×40, … and end at 40×30. If
            // only five steps are kept, five undos reach the state after the first rotation,
            // 30×40, and the sixth undo changes nothing.
            for (int i = 0; i < 6; i++) App.Click(form, "mnRotateC");
            for (int i = 0; i < 6; i++) App.Click(form, "mnUndo");
            Assert.AreEqual(new Size(30, 40), view.Image.Size);
        }

        [Test]
        public void CopyCutAndPasteActOnTheSelection()
        {
            // The selection covers x 15 to 24 and y 5 to 12.
            Select(new Rectangle(15, 5, 10, 8));
            App.ClickButton(form, "toolBar1", "tbCopy", "toolBar1_ButtonClick");
            App.Click(form, "mnCut");
            // (16,6) lies inside the cut area and is expected to be ControlDark; (14,6) lies just
            // left of it and keeps its red.
            AssertColor(SystemColors.ControlDark, view.Image.GetPixelColor(16, 6));
            AssertColor(Color.Red, view.Image.GetPixelColor(14, 6));
            // The image is closed with No so that the paste below goes into an empty view as a new
            // 10×8 image.
            using (Dialogs.MessageBoxes(DialogResult.No))
                App.Click(form, "mnClose");
            App.ClickButton(form, "toolBar1", "tbPaste", "toolBar1_ButtonClick");
            Assert.AreEqual(new Size(10, 8), view.Image.Size);
            // Pasted (2,2) and (8,2) come from image pixels (17,7) and (23,7).
            AssertColor(Color.Red, view.Image.GetPixelColor(2, 2));
            AssertColor(Color.Blue, view.Image.GetPixelColor(8, 2));
            // Pasting while an image is open asks a question; answering Yes is expected to add one
            // EmbeddedImageAnnotation.
            Run(f => Box(f, DialogResult.Yes), () => App.Click(form, "mnPaste"));
            Assert.AreEqual(1, view.Annotations.CurrentLayer.Count);
            foreach (object a in view.Annotations.CurrentLayer)
                Assert.IsInstanceOf<EmbeddedImageAnnotation>(a);
        }

        [Test]
        public void CropMakesTheSelectionTheImage()
        {
            // The selection covers x 10 to 29 and y 4 to 13. Its corners (10,4) and (29,13) become
            // (0,0) and (19,9) of the cropped image.
            Select(new Rectangle(10, 4, 20, 10));
            App.ClickButton(form, "toolBar2", "tbCrop", "toolBar2_ButtonClick");
            Assert.AreEqual(new Size(20, 10), view.Image.Size);
            AssertColor(Color.Red, view.Image.GetPixelColor(0, 0));
            AssertColor(Color.Blue, view.Image.GetPixelColor(19, 9));
        }

        [Test]
        public void RotateAndFlipTurnTheImage()
        {
            App.Click(form, "mnRotateC");
            Assert.AreEqual(new Size(30, 40), view.Image.Size);
            // A clockwise turn moves the original top-left to the top-right, which is (29,0) of
            // the 30×40 result.
            AssertColor(Color.Red, view.Image.GetPixelColor(29, 0));
            App.ClickButton(form, "toolBar2", "tbRotateCCW", "toolBar2_ButtonClick");
            // The clockwise and counter-clockwise turns cancel out, and the 180° turn brings the
            // original bottom-right to (0,0).
            App.Click(form, "mnRotate180");
            AssertColor(Color.Blue, view.Image.GetPixelColor(0, 0));
            App.Click(form, "mnFlipH");
            AssertColor(Color.Red, view.Image.GetPixelColor(0, 0));
            App.ClickButton(form, "toolBar2", "tbRotateCW", "toolBar2_ButtonClick");
            App.Click(form, "mnRotateCC");
            App.Click(form, "mnFlipV");
            // The turns cancel again, and 180° followed by a horizontal and a vertical flip adds
            // up to no change, so red is back at (0,0) at 40×30.
            AssertColor(Color.Red, view.Image.GetPixelColor(0, 0));
            Assert.AreEqual(new Size(40, 30), view.Image.Size);
            Assert.IsFalse(Saved);
        }

        [Test]
        public void ColourDepthConvertsAndTicksTheItemOfTheImage()
        {
            string[] items = { "menuBit1", "menuBit4", "menuBit8", "menuBit8Gray", "menuBit16Gray", "menuBit24", "menuBit32", "menuBit32Alpha", "menuBit32Cmyk" };
            PixelFormat[] formats = { PixelFormat.Pixel1bppIndexed, PixelFormat.Pixel4bppIndexed, PixelFormat.Pixel8bppIndexed, PixelFormat.Pixel8bppGrayscale,
                PixelFormat.Pixel16bppGrayscale, PixelFormat.Pixel24bppBgr, PixelFormat.Pixel32bppBgr, PixelFormat.Pixel32bppBgra, PixelFormat.Pixel32bppCmyk };
            App.Click(form, "menuBit8Gray");
            Color c = view.Image.GetPixelColor(35, 5);
            // The pixel must be an equal non-black grey after the 8-bit grey conversion.
            Assert.IsTrue(c.R == c.G && c.G == c.B && c.B > 0, c.ToString());
            for (int i = 0; i < items.Length; i++)
            {
                App.Click(form, items[i]);
                Assert.AreEqual(formats[i], view.Image.PixelFormat, items[i]);
                // Only the item that matches the image's format may be ticked.
                foreach (string item in items)
                    Assert.AreEqual(item == items[i], App.Get<MenuItem>(form, item).Checked, items[i] + ": " + item);
            }
            // Undoing from CMYK is expected to move the tick back to the 32-bit alpha item.
            App.Click(form, "mnUndo");
            Assert.IsTrue(App.Get<MenuItem>(form, "menuBit32Alpha").Checked);
        }

        [Test]
        public void ResizeByPresetPercentAndPixelsOnAllPages()
        {
            // Half turns 40×30 into 20×15, and 300% then turns it into 60×45.
            Run(f => Press<ResizeForm>(f, "btnHalf"), () => App.Click(form, "mnResize"));
            Assert.AreEqual(new Size(20, 15), view.Image.Size);
            Run(f => Press<ResizeForm>(f, "btnResize", d => App.Get<NumericUpDown>(d, "num1").Value = 300), () => App.Click(form, "mnResize"));
            Assert.AreEqual(new Size(60, 45), view.Image.Size);
            AddPages(new Size(30, 30));
            Exception thrown = null;
            decimal width = 0;
            Run(f => Press<ResizeForm>(f, "btnCancel", d =>
            {
                App.Get<CheckBox>(d, "chkAdv").Checked = true;
                App.Get<RadioButton>(d, "radPixels").Checked = true;
                App.Get<CheckBox>(d, "chkConstProp").Checked = false;
                // With the image at 60×45, keeping the proportion for a height of 90000 would give
                // a width of 90000×60/45 = 120000. The test expects no exception and a width of
                // 100000.
                App.Get<NumericUpDown>(d, "numHeight").Value = 90000;
                try { App.Get<CheckBox>(d, "chkConstProp").Checked = true; } catch (Exception ex) { thrown = ex; }
                width = App.Get<NumericUpDown>(d, "numWidth").Value;
            }), () => App.Click(form, "mnResize"));
            Assert.IsNull(thrown);
            Assert.AreEqual(100000, width);
            // The next page, 30×30, becomes current before the resize.
            App.Click(form, "mnNext");
            Run(f => Press<ResizeForm>(f, "btnResize", d =>
            {
                App.Get<CheckBox>(d, "chkAdv").Checked = true;
                App.Get<RadioButton>(d, "radPixels").Checked = true;
                App.Get<RadioButton>(d, "radAll").Checked = true;
                App.Get<CheckBox>(d, "chkConstProp").Checked = true;
                App.Get<ComboBox>(d, "cmbMethod").SelectedIndex = 3;
                App.Get<NumericUpDown>(d, "numWidth").Value = 120;
                // Calling the width handler directly lets the dialog work out the proportional
                // height for the width of 120.
                App.Call(d, "numWidth_Click", d, EventArgs.Empty);
            }), () => App.Click(form, "mnResize"));
            Assert.AreEqual(2, view.Images.Count);
            // Both pages are expected at 120×90, the first page's 60×45 doubled, even though the
            // current page was 30×30.
            Assert.AreEqual(new Size(120, 90), view.Images[0].Size);
            Assert.AreEqual(new Size(120, 90), view.Images[1].Size);
            // After the resize the status bar shows page 1, and mnNext moves on to the second
            // page.
            Assert.AreEqual("Page 1 of 2", App.Get<StatusBarPanel>(form, "stbPanel3").Text);
            App.Click(form, "mnNext");
            Assert.AreSame(view.Images[1], view.Image);
        }

        [Test]
        public void PagesAreInsertedMovedReplacedExtractedAndRemoved()
        {
            string b = App.WriteImage(dir, "b.png", 16, 12), c = App.WriteImage(dir, "c.png", 24, 24);
            // No filter index is passed, so FileAs skips the type step. The inserted file is
            // expected to become page 2.
            Run(f => Press<CustomDialog>(f, "btn1") ?? FileAs(f, b), () => App.Click(form, "mnInsert"));
            Assert.AreEqual(new Size(16, 12), view.Images[1].Size);
            Run(f => Press<PageNum>(f, "btnCancel", d => d.numPage.Value = 2), () => App.Click(form, "mnMove"));
            Assert.AreEqual(new Size(40, 30), view.Images[0].Size);
            // Moving the current first page to position 2 brings b to the front, and the moved
            // page stays current.
            Run(f => Press<PageNum>(f, "btnOk", d => d.numPage.Value = 2), () => App.Click(form, "mnMove"));
            Assert.AreEqual(new Size(16, 12), view.Images[0].Size);
            Assert.AreSame(view.Images[1], view.Image);
            Assert.AreEqual("Page 2 of 2", App.Get<StatusBarPanel>(form, "stbPanel3").Text);
            // Replace swaps the current page 2 for c, which is 24×24.
            Run(f => Press<CustomDialog>(f, "btn1") ?? FileAs(f, c), () => App.Click(form, "mnReplace"));
            Assert.AreEqual(new Size(24, 24), view.Images[1].Size);
            string tif = Path.Combine(dir, "page.tif"), jpg = Path.Combine(dir, "page.jpg");
            Run(f => FileAs(f, tif), () => App.Click(form, "mnExtract"));
            Run(f => FileAs(f, jpg), () => App.Click(form, "mnExtractJpg"));
            Assert.AreEqual(1, TifPages(tif));
            using (Bitmap bmp = App.Read(jpg))
                Assert.AreEqual(new Size(24, 24), bmp.Size);
            // Removing the current page leaves only b, and the status bar is expected to follow.
            App.Click(form, "mnRemove");
            Assert.AreEqual(1, view.Images.Count);
            Assert.AreEqual(new Size(16, 12), view.Image.Size);
            Assert.AreEqual("Page 1 of 1", App.Get<StatusBarPanel>(form, "stbPanel3").Text);
        }

        [Test]
        public void PagesAreInsertedAndReplacedFromTheScanner()
        {
            string scans = App.NewFolder();
            App.WriteImage(scans, "1.png", 20, 10);
            App.WriteImage(scans, "2.png", 24, 12);
            Environment.SetEnvironmentVariable("COMPACT_SCAN_DIR", scans);
            // Starting from one page, the count is expected to reach three, one page for each
            // image in the scan folder.
            Run(f => Press<CustomDialog>(f, "btn2"), () => App.Click(form, "mnInsert"));
            Assert.AreEqual(3, view.Images.Count);
            Run(f => Press<CustomDialog>(f, "btn2"), () => App.Click(form, "mnReplace"));
            Assert.AreEqual(3, view.Images.Count);
            // After the replace the current page is expected to be 24×12, the size of 2.png.
            Assert.AreEqual(new Size(24, 12), view.Image.Size);
        }

        [Test]
        public void PrintPreviewsThePageOrAllPages()
        {
            AddPages(new Size(20, 20), new Size(20, 20));
            Run(f => Box(f, DialogResult.Yes), () => App.Click(form, "mnPrint"));
            Print p = null;
            // Print is looked up after Run has returned, so it is expected to stay open rather
            // than be answered as a modal dialog.
            foreach (Form f in Application.OpenForms) if (f is Print) p = (Print)f;
            Assert.IsTrue(p.Visible);
            Assert.AreEqual("of 3", App.Get<Label>(p, "lblPage").Text);
            PictureBox sheet = App.Get<PictureBox>(p, "preview");
            // In the preview, sheet pixel (300,550) shows the red of page 1; after switching to
            // page 2 it shows the green of an added page.
            AssertColor(Color.Red, ((Bitmap)sheet.Image).GetPixel(300, 550));
            App.Get<NumericUpDown>(p, "numPage").Value = 2;
            AssertColor(Color.Green, ((Bitmap)sheet.Image).GetPixel(300, 550));
            p.Close();
        }
    }
}
