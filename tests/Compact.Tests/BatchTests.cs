/*
 * Drives the batch window (batchApp) that renames and converts a folder of files, opened from the
 * main window's menus, and checks the files it leaves, the messages it shows and its progress log.
 * Start makes a fresh temporary folder, installs Answer for every dialog and starts the main
 * window with no file. Each test fills the folder, opens the batch window with Open, fills the
 * selected list with Add, and starts the job through Run or btnStart followed by Wait. The job
 * runs off the window's thread, so Wait keeps pumping messages until a condition holds. Answer
 * records any dialog created from another thread, which Stop then fails on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using NUnit.Framework;
using PdfSharp.Pdf.IO;

namespace Compact.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class BatchTests
    {
        private IAForm form;
        private batchApp batch;
        /// <summary>
        /// Installed in Start and disposed in Stop, so Answer handles every form a test opens.
        /// </summary>
        private Dialogs answers;
        private string dir;
        /// <summary>
        /// Texts of the message boxes Answer has closed; Saw searches them.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Titles of forms that needed Invoke when Answer saw them, that is, forms whose window
        /// belongs to another thread.
        /// </summary>
        private readonly List<string> fromWorkers = new List<string>();

        [SetUp]
        public void Start()
        {
            dir = App.NewFolder();
            messages.Clear();
            fromWorkers.Clear();
            answers = new Dialogs(Answer);
            form = App.Start(null);
        }

        [TearDown]
        public void Stop()
        {
            // The forms are copied into a list first because closing one changes
            // Application.OpenForms while App.OpenForms would still be walking it.
            foreach (Form f in new List<Form>(App.OpenForms()))
                if (f is batchApp || f is progressMonitor) f.Close();
            form.Close();
            answers.Dispose();
            Directory.Delete(dir, true);
            // Checked last, after cleanup, so a dialog opened from a worker fails the test that
            // caused it.
            CollectionAssert.IsEmpty(fromWorkers, "dialogs shown from a worker thread");
        }

        // The edition's nag and message boxes close with OK, the folder browser with OK on the
        // path set before it opened, the save dialog with its Save button on the name set before.
        // Each must have been opened on the window's own thread.
        private DialogResult? Answer(Form f)
        {
            // InvokeRequired is true when the form's handle was created on a thread other than
            // this one.
            if (f.InvokeRequired) fromWorkers.Add(f.Text);
            // msgbox_text is the message box form's private text field; keeping it lets Saw find
            // messages by their content.
            if (f.GetType().Name == "MessageBoxForm")
                messages.Add(App.Get<string>(f, "msgbox_text"));
            if (f is IALite || f.GetType().Name == "MessageBoxForm")
                return DialogResult.OK;
            // A form that is neither a message box, nor IALite, nor a DialogForm gets null.
            if (f.GetType().Name != "DialogForm")
                return null;
            // A DialogForm with a Save button is the save dialog, and clicking Save takes the file
            // name set on SFD1 beforehand; one without it is the folder browser and gets OK.
            foreach (Control c in f.Controls)
                if (c is Button && c.Text == "Save")
                {
                    ((Button)c).PerformClick();
                    return null;
                }
            return DialogResult.OK;
        }

        // Opens the batch window from its menu item and lists the test folder in it.
        private void Open(string menuItem)
        {
            App.Click(form, menuItem);
            // If more than one batch window were open, the last one listed would be used.
            foreach (Form f in App.OpenForms())
                if (f is batchApp) batch = (batchApp)f;
            // The path is set before btnDirectory opens the folder browser, which Answer closes
            // with OK, so the file list shows the test folder.
            App.Get<FolderBrowserDialog>(batch, "fbd1").SelectedPath = dir;
            Press("btnDirectory");
        }

        private T Get<T>(string name)
        {
            return App.Get<T>(batch, name);
        }

        private void Press(string button)
        {
            Get<Button>(button).PerformClick();
            App.Pump();
        }

        private ListView Selected { get { return Get<ListView>("lvwSelect"); } }

        // Adds the named files of the folder list as a user does: select, then Add.
        private void Add(params string[] names)
        {
            foreach (string name in names)
            {
                // Exactly one row is selected per Add press, the one whose name column
                // (SubItems[1]) matches, so the selected list takes the names in argument order.
                foreach (ListViewItem i in Get<ListView>("lvwFiles").Items) i.Selected = i.SubItems[1].Text == name;
                Press("btnAdd");
            }
        }

        private string[] Names(ListView list)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem i in list.Items) names.Add(i.SubItems[1].Text);
            return names.ToArray();
        }

        private static void Wait(Func<bool> done)
        {
            // Waits at most 20 seconds; DoEvents lets the worker's calls onto the window's thread
            // run, and the 10 ms sleep keeps the loop from spinning.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // done is asked once more, so a condition met right at the deadline still passes;
            // otherwise the test fails with "timed out".
            Assert.IsTrue(done(), "timed out");
            App.Pump();
        }

        // START, then wait until the worker has cleared the selected list.
        private void Run()
        {
            Press("btnStart");
            // The list must be empty and the batch window's working flag cleared, so the job has
            // ended and not just drained the list.
            Wait(() => Selected.Items.Count == 0 && !App.Get<bool>(batch, "working"));
        }

        private bool Saw(string text)
        {
            return messages.Exists(s => s.Contains(text));
        }

        private string[] Files(string folder)
        {
            string[] names = Directory.GetFiles(folder);
            for (int i = 0; i < names.Length; i++) names[i] = Path.GetFileName(names[i]);
            // Ordinal order makes the expected arrays exact: '-' sorts before '.', so "a-008x.png"
            // precedes "a.png".
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        private static RichTextBox ProgressLog()
        {
            foreach (Form f in App.OpenForms())
                if (f is progressMonitor && f.Visible) return App.Get<RichTextBox>(f, "txtLog");
            return null;
        }

        /// <summary>
        /// Reads a file back through the Workspace decoder, apart from the program's windows.
        /// </summary>
        private static Workspace Read(string path)
        {
            Workspace w = new Workspace();
            w.Open(path);
            return w;
        }

        [Test]
        public void TheListIsFilledFilteredOrderedAndPreviewed()
        {
            App.WriteImage(dir, "a.png", 40, 20);
            App.WriteImage(dir, "b.jpg");
            App.WriteImage(dir, "c.gif");
            // The text file must be left out, so the list holds only the three images.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not an image");
            Open("mnBatchRename");
            ListView files = Get<ListView>("lvwFiles");
            CollectionAssert.AreEquivalent(new[] { "a.png", "b.jpg", "c.gif" }, Names(files));
            // Input filter index 2 narrows the list to the JPEG; index 6 lists the GIF and PNG
            // again so they can be added.
            Get<ComboBox>("cmbInput").SelectedIndex = 2;
            CollectionAssert.AreEqual(new[] { "b.jpg" }, Names(files));
            Get<ComboBox>("cmbInput").SelectedIndex = 6;
            Add("c.gif", "a.png");
            // Each row's name column must be drawn on the same line as its item.
            foreach (ListViewItem i in Selected.Items) Assert.AreEqual(i.Bounds.Y, i.SubItems[1].Bounds.Y);
            foreach (ListViewItem i in files.Items) i.Selected = i.SubItems[1].Text == "b.jpg";
            // Activating b.jpg, as a double click does, appends it after the two added names.
            App.Call(files, "OnItemActivate", EventArgs.Empty);
            CollectionAssert.AreEqual(new[] { "c.gif", "a.png", "b.jpg" }, Names(Selected));
            // Add All adds no duplicates: the count stays 3 and the label shows it.
            Press("btnAddAll");
            Assert.AreEqual(3, Selected.Items.Count);
            Assert.AreEqual("3", Get<Label>("lblCount").Text);
            // c.gif starts at position 0; two Down presses take it to 2 and one Up back to 1.
            Selected.Items[0].Selected = true;
            Press("btnDown");
            Press("btnDown");
            Assert.AreEqual("c.gif", Names(Selected)[2]);
            Press("btnUp");
            Assert.AreEqual("c.gif", Names(Selected)[1]);
            // a.png is 40 x 20, so its preview fills the box's width and is half as tall.
            Get<CheckBox>("chkPreview").Checked = true;
            foreach (ListViewItem i in Selected.Items) i.Selected = i.SubItems[1].Text == "a.png";
            App.Pump();
            PictureBox preview = Get<PictureBox>("picPreview");
            Assert.IsNotNull(preview.Image);
            Assert.AreEqual(preview.Width / 2, preview.Image.Height);
            Press("btnRemove");
            CollectionAssert.AreEquivalent(new[] { "b.jpg", "c.gif" }, Names(Selected));
            Press("btnClear");
            Assert.AreEqual(0, Selected.Items.Count);
        }

        [Test]
        public void SimpleRenameNumbersEachFileInListOrderKeepingJpegMarkers()
        {
            App.WriteImage(dir, "a.png");
            string jpeg = App.WriteImage(dir, "b.jpg");
            byte[] data = File.ReadAllBytes(jpeg);
            // A JPEG APP5 segment (FF E5) whose length field of 10 counts its two length bytes and
            // the eight after them, inserted right after the 2-byte start-of-image marker; it
            // survives only if the file is renamed and not re-encoded.
            byte[] marker = { 0xFF, 0xE5, 0, 10, (byte)'M', (byte)'A', (byte)'R', (byte)'K', (byte)'E', (byte)'R', 0, 0 };
            using (FileStream fs = File.Create(jpeg))
            {
                fs.Write(data, 0, 2);
                fs.Write(marker, 0, marker.Length);
                fs.Write(data, 2, data.Length - 2);
            }
            App.WriteImage(dir, "c.png");
            Open("mnBR");
            // The list order is c, b, a, so c gets the first numbers.
            Add("c.png", "b.jpg", "a.png");
            Get<CheckBox>("chkRenameStart").Checked = true;
            Get<NumericUpDown>("numStart").Value = 1;
            Get<CheckBox>("chkFilename").Checked = true;
            // Typed a key at a time; the preview "1trip8" shows the colon is dropped from the
            // name.
            App.Type(Get<TextBox>("txtFilename"), "tr:ip");
            Get<CheckBox>("chkEndWith").Checked = true;
            Get<NumericUpDown>("numEnds").Value = 8;
            // The preview is start number, name, end number: 1, trip, 8.
            Assert.AreEqual("1trip8", Get<TextBox>("txtPreview").Text);
            Run();
            // Both numbers grow by one per file in list order: c gets 1 and 8, b 2 and 9, a 3 and
            // 10, and each keeps its own extension.
            CollectionAssert.AreEqual(new[] { "1trip8.png", "2trip9.jpg", "3trip10.png" }, Files(dir));
            Assert.IsTrue(Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "2trip9.jpg"))).Contains("MARKER"));
            Assert.AreEqual(40, Read(Path.Combine(dir, "2trip9.jpg")).Image.Width);
            string log = ProgressLog().Text;
            // The log joins folder and file name with a backslash.
            StringAssert.Contains("Renaming: " + dir + "\\c.png", log);
            StringAssert.EndsWith("Finished!\n", log);
        }

        [Test]
        public void AdvancedRenameCopiesWithThePattern()
        {
            App.WriteImage(dir, "a.png");
            App.WriteImage(dir, "b.gif");
            Open("mnBatchRename");
            Get<TabControl>("tabCtrlRename").SelectedTab = Get<TabPage>("tabAdvanced");
            // The preview puts "Sample" for <original> and pads <number>, starting at 7, to
            // numAdvDigits = 3 digits.
            Get<TextBox>("txtAdvRename").Text = "<original>-<number>x";
            Get<NumericUpDown>("numAdvStart").Value = 7;
            Get<NumericUpDown>("numAdvDigits").Value = 3;
            Assert.AreEqual("Sample-007x", Get<TextBox>("txtAdvPreview").Text);
            // chkRename2Keep keeps the originals, so the folder ends with two copies beside them;
            // b.gif, first in the list, gets 007 and a.png 008.
            Get<CheckBox>("chkRename2Keep").Checked = true;
            Add("b.gif", "a.png");
            Run();
            CollectionAssert.AreEqual(new[] { "a-008x.png", "a.png", "b-007x.gif", "b.gif" }, Files(dir));
        }

        [Test]
        public void ConvertWritesEachFormatIntoTheOutputFolder()
        {
            App.WriteImage(dir, "pic.png", 40, 30);
            string outDir = App.NewFolder();
            Open("mnConvert");
            // btnOutput opens the same folder browser, answered OK, to pick outDir.
            App.Get<FolderBrowserDialog>(batch, "fbd1").SelectedPath = outDir;
            Press("btnOutput");
            Get<CheckBox>("chkKeep").Checked = true;
            Get<TrackBar>("tbQual").Value = 30;
            Get<CheckBox>("chkInterlaced").Checked = true;
            Get<ComboBox>("cmbTiff").SelectedIndex = 2;
            Get<ComboBox>("cmbPdfComp").SelectedIndex = 4;
            // cmbOutput indexes 0 to 6 must give these formats in this order.
            string[] exts = { "bmp", "gif", "jpg", "png", "tif", "wmf", "pdf" };
            for (int i = 0; i < exts.Length; i++)
            {
                Get<ComboBox>("cmbOutput").SelectedIndex = i;
                Get<CheckBox>("chkBnW").Checked = false;
                // Grey only for the PNG; originals are kept except in the last, PDF round, which
                // removes pic.png from dir, as the empty Files(dir) check after the loop relies
                // on.
                Get<CheckBox>("chkGray").Checked = exts[i] == "png";
                Get<CheckBox>("chkKeep").Checked = exts[i] != "pdf";
                // Run empties the list, so each round adds the file again.
                Press("btnAddAll");
                Run();
                string made = Path.Combine(outDir, "pic." + exts[i]);
                // A PDF is checked by its page count, every other output by its width of 40.
                if (exts[i] == "pdf")
                    Assert.AreEqual(1, PdfReader.Open(made, PdfDocumentOpenMode.Import).PageCount);
                else
                    Assert.AreEqual(40, Read(made).Image.Width, exts[i]);
            }
            // cmbTiff index 2 gave a 1-bit TIFF, and the grey PNG holds 8-bit grey pixels.
            Assert.AreEqual(PixelFormat.Pixel1bppIndexed, Read(Path.Combine(outDir, "pic.tif")).Image.PixelFormat);
            Assert.AreEqual(PixelFormat.Pixel8bppGrayscale, Read(Path.Combine(outDir, "pic.png")).Image.PixelFormat);
            Assert.AreEqual(0, Files(dir).Length);

            // The second pass writes pic.png again and converts it to TIFF into outDir, where
            // pic.tif already exists.
            App.WriteImage(dir, "pic.png", 40, 30);
            Get<ComboBox>("cmbOutput").SelectedIndex = 4;
            Get<ComboBox>("cmbTiff").SelectedIndex = 1;
            Get<ComboBox>("cmbTiff").SelectedIndex = 7;
            Get<CheckBox>("chkBnW").Checked = false;
            Get<CheckBox>("chkKeep").Checked = true;
            App.Get<FolderBrowserDialog>(batch, "fbd1").SelectedPath = dir;
            Press("btnDirectory");
            Press("btnAddAll");
            Run();
            // The existing pic.tif keeps its 1-bit pixels and the new file is named pic(2).tif,
            // which with cmbTiff at 7 is not 1-bit.
            Assert.AreEqual(PixelFormat.Pixel1bppIndexed, Read(Path.Combine(outDir, "pic.tif")).Image.PixelFormat);
            Assert.AreNotEqual(PixelFormat.Pixel1bppIndexed, Read(Path.Combine(outDir, "pic(2).tif")).Image.PixelFormat);
            Directory.Delete(outDir, true);
        }

        [Test]
        public void CombineMakesOneTifAndOnePdfPageForEachFileInListOrder()
        {
            // Widths 10, 20 and 30 tell each source's page apart.
            App.WriteImage(dir, "a.png", 10, 10);
            App.WriteImage(dir, "b.jpg", 20, 10);
            App.WriteImage(dir, "c.bmp", 30, 10);
            Open("mnConvert");
            Get<CheckBox>("chkKeep").Checked = true;
            Get<ComboBox>("cmbOutput").SelectedIndex = 4;
            Get<CheckBox>("chkCombine").Checked = true;
            string tif = Path.Combine(dir, "all.tif");
            // SFD1's file name is set before Start and Answer clicks Save on the save dialog, so
            // the combined file goes to that path.
            Get<SaveFileDialog>("SFD1").FileName = tif;
            Add("b.jpg", "c.bmp", "a.png");
            Run();
            Workspace pages = Read(tif);
            Assert.AreEqual(3, pages.Images.Count);
            // Pages follow list order b, c, a, and the last page (a.png) keeps its red left half
            // at (1, 1).
            Assert.AreEqual(20, pages.Images[0].Width);
            Assert.AreEqual(30, pages.Images[1].Width);
            Assert.AreEqual(10, pages.Images[2].Width);
            Assert.AreEqual(Color.Red.ToArgb(), pages.Images[2].GetPixelColor(1, 1).ToArgb());

            Get<ComboBox>("cmbOutput").SelectedIndex = 6;
            // Asking to open the PDF brings up a message that it cannot be viewed, which Saw
            // finds.
            Get<CheckBox>("chkOpenPDF").Checked = true;
            string pdf = Path.Combine(dir, "all.pdf");
            Get<SaveFileDialog>("SFD1").FileName = pdf;
            // Run emptied the list, so the files are added again; chkKeep left them in the folder.
            Add("a.png", "b.jpg", "c.bmp");
            Run();
            Assert.AreEqual(3, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
            Assert.IsTrue(Saw("cannot view PDF files"));
        }

        [Test]
        public void ConvertStopsAtAnUnreadableFileAndReportsIt()
        {
            App.WriteImage(dir, "a.png");
            File.WriteAllText(Path.Combine(dir, "b.png"), "not an image");
            App.WriteImage(dir, "c.png");
            Open("mnConvert");
            Get<CheckBox>("chkKeep").Checked = true;
            Add("a.png", "b.png", "c.png");
            Press("btnStart");
            // The job stops at b.png: a.bmp exists (the output format left unchanged) while c.png
            // was never converted.
            Wait(() => Saw("Error Converting"));
            CollectionAssert.AreEqual(new[] { "a.bmp", "a.png", "b.png", "c.png" }, Files(dir));
            // The batch window's and the main window's working flags must both clear, so the
            // failure ends the job.
            Wait(() => !App.Get<bool>(batch, "working") && !form.working);

            Press("btnClear");
            messages.Clear();
            // Second pass: combine into a TIFF without keeping originals; the failure on b.png
            // must still leave a.png in place.
            Get<CheckBox>("chkKeep").Checked = false;
            Get<ComboBox>("cmbOutput").SelectedIndex = 4;
            Get<CheckBox>("chkCombine").Checked = true;
            Get<SaveFileDialog>("SFD1").FileName = Path.Combine(dir, "all.tif");
            Add("a.png", "b.png");
            Press("btnStart");
            Wait(() => Saw("Error Converting"));
            Assert.IsTrue(File.Exists(Path.Combine(dir, "a.png")));
        }

        [Test]
        public void SimpleRenameStopsAtATakenNameAndFreesTheList()
        {
            App.WriteImage(dir, "a.png");
            App.WriteImage(dir, "1x.png");
            Open("mnBR");
            Get<CheckBox>("chkRenameStart").Checked = true;
            Get<NumericUpDown>("numStart").Value = 1;
            Get<CheckBox>("chkFilename").Checked = true;
            // a.png would become 1x.png, which already exists.
            Get<TextBox>("txtFilename").Text = "x";
            Add("a.png");
            Press("btnStart");
            Wait(() => Saw("Error in Renaming"));
            // Both working flags clear after the error, so the run ends instead of holding the
            // window.
            Wait(() => !App.Get<bool>(batch, "working") && !form.working);
        }

        [Test]
        public void AdvancedRenameGoesOnPastAnUnreadableJpeg()
        {
            File.WriteAllText(Path.Combine(dir, "a.jpg"), "not an image");
            App.WriteImage(dir, "b.jpg");
            Open("mnBatchRename");
            Get<TabControl>("tabCtrlRename").SelectedTab = Get<TabPage>("tabAdvanced");
            Get<TextBox>("txtAdvRename").Text = "n<number>";
            Get<NumericUpDown>("numAdvStart").Value = 1;
            Add("a.jpg", "b.jpg");
            Run();
            Assert.IsTrue(Saw("Error in Renaming"));
            // The unreadable a.jpg keeps its name and b.jpg becomes n1.jpg, so the failed file did
            // not use up the number 1.
            CollectionAssert.AreEqual(new[] { "a.jpg", "n1.jpg" }, Files(dir));
        }

        [Test]
        public void BelowProTheListStopsAt500FilesWithANoticeAndLiteHasNoPdf()
        {
            // Empty files still appear in the list, so 501 of them are one over the limit.
            for (int i = 0; i < 501; i++) File.WriteAllBytes(Path.Combine(dir, "f" + i + ".png"), new byte[0]);
            // The edition is set before the batch window opens.
            form.IAver = Licensing.version.Lite;
            Open("mnConvert");
            Assert.AreEqual(500, Get<ListView>("lvwFiles").Items.Count);
            Assert.IsTrue(Saw("Lite Edition will only display 500 files per directory"));
            // Six output formats, one fewer than the seven the convert test goes through.
            Assert.AreEqual(6, Get<ComboBox>("cmbOutput").Items.Count);
        }
    }
}
