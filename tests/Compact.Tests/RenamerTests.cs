/*
 * Exercises the image renamer panel of the main form against a fresh temporary folder of three
 * small images and one text file. SetUp writes the folder, and TearDown closes the form and
 * deletes the folder. Most tests call Open, which starts the program as Pro and opens the renamer
 * on that folder through the folder browser. They then act through menu clicks, toolbar buttons
 * and private fields read by name. Each dialog is handled by a Dialogs handler: one that returns a
 * result answers the dialog, while one that returns null has either ignored it or worked its
 * controls itself. Results are checked on disk, in the list view and in the file shown in the
 * viewer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Annotate;
using NUnit.Framework;

namespace Compact.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class RenamerTests
    {
        private string dir;
        /// <summary>
        /// Set by Open or directly by a test. TearDown closes and disposes it only when it is set,
        /// so a test that fails before starting still removes the folder.
        /// </summary>
        private IAForm form;

        [SetUp]
        public void WriteFolder()
        {
            dir = App.NewFolder();
            // The widths 40, 20 and 30 let tests tell which image is shown or copied by its width.
            App.WriteImage(dir, "a.png", 40, 30);
            App.WriteImage(dir, "b.png", 20, 10);
            App.WriteImage(dir, "c.jpg", 30, 20);
            // A non-image file that must not appear in the list.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not an image");
        }

        [TearDown]
        public void Close()
        {
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
            form = null;
            Directory.Delete(dir, true);
        }

        // The folder browser (fbd1) is answered under Mono by setting its SelectedPath and closing
        // its dialog form with OK.
        private static Dialogs AnswerFolderBrowser(FolderBrowserDialog fbd, string path)
        {
            return new Dialogs(f =>
            {
                // Only the Mono folder browser form, recognised by its type name and title, is
                // answered; other dialogs are passed over.
                if (f.GetType().Name != "DialogForm" || f.Text != "Browse For Folder") return null;
                // The path is put on the FolderBrowserDialog before OK is returned, so the form
                // finds it there as the chosen folder.
                fbd.SelectedPath = path;
                return DialogResult.OK;
            });
        }

        // Starts the program, makes its form Pro, and opens the renamer on the test folder through
        // Rename > Viewer Renamer, which asks for the folder.
        private void Open()
        {
            // The start-up notice, if it is shown, is closed with OK.
            using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
                form = App.Start("");
            form.IAver = Licensing.version.Pro;
            using (Dialogs d = AnswerFolderBrowser(Get<FolderBrowserDialog>("fbd1"), dir))
            {
                App.Click(form, "mnRenamer");
                // Exactly one folder browser must appear, and the joined list of seen dialogs
                // becomes the failure message.
                Assert.AreEqual(1, d.Seen.Count, string.Join("|", d.Seen));
            }
        }

        private T Get<T>(string name)
        {
            return App.Get<T>(form, name);
        }

        private List<string> Listed()
        {
            List<string> names = new List<string>();
            foreach (ListViewItem i in Get<ListView>("lvwFiles").Items) names.Add(i.Text);
            // Sorted so that assertions do not depend on the list view's order.
            names.Sort();
            return names;
        }

        private string Shown()
        {
            // currFile holds a full path; only the file name is compared.
            return Path.GetFileName(Get<string>("currFile"));
        }

        // Types a name and presses Rename, answering the message boxes it raises in turn.
        private List<string> Rename(string name, params DialogResult[] answers)
        {
            Get<TextBox>("txtRename").Text = name;
            // Answers are used in order, one per message box. Once the queue is empty, further
            // message boxes are not answered by this handler.
            Queue<DialogResult> q = new Queue<DialogResult>(answers);
            using (Dialogs d = new Dialogs(f => f.GetType().Name == "MessageBoxForm" && q.Count > 0 ? (DialogResult?)q.Dequeue() : null))
            {
                Get<Button>("btnRename").PerformClick();
                // Pumping lets messages raised by the click run before the seen dialogs are
                // returned.
                App.Pump();
                return d.Seen;
            }
        }

        // Pumps messages until the file-system watcher's events have reached the list.
        private void Until(Func<bool> done)
        {
            Stopwatch w = Stopwatch.StartNew();
            // Gives up after five seconds even if done never holds, so callers follow with their
            // own assertion.
            while (!done() && w.ElapsedMilliseconds < 5000)
            {
                // Each pass pumps pending messages and then waits 20 ms before checking again.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private bool Exists(string name)
        {
            return File.Exists(Path.Combine(dir, name));
        }

        [Test]
        public void OpensOnAChosenFolderListsItsImagesAndCloses()
        {
            using (Dialogs errors = Dialogs.MessageBoxes(DialogResult.OK))
            {
                Open();
                // No message box at all may appear while opening.
                Assert.AreEqual(0, errors.Seen.Count, string.Join("|", errors.Seen));
            }
            ListView list = Get<ListView>("lvwFiles");
            Assert.IsTrue(Get<Panel>("pnlRename").Visible);
            Assert.AreEqual(new[] { "a.png", "b.png", "c.jpg" }, Listed().ToArray());
            // The three images are listed and counted, and notes.txt is left out.
            Assert.AreEqual("3 Files", Get<Label>("lblFiles").Text);
            Assert.AreEqual("Name Type Size(kb) Modified", string.Join(" ", new[] { list.Columns[0].Text, list.Columns[1].Text, list.Columns[2].Text, list.Columns[3].Text }));
            Assert.AreEqual("PNG", list.Items[0].SubItems[1].Text);
            Assert.AreEqual("a.png", Shown());
            // The first file, a.png, is opened, as its width of 40 shows.
            Assert.AreEqual(40, Get<AnnotateViewer>("View1").Image.Width);
            Assert.AreEqual(16, Get<Panel>("panel3").Width);

            // With filter entry 4 selected, only c.jpg stays in the list.
            Get<ComboBox>("cmbFileType").SelectedIndex = 4;
            Assert.AreEqual(new[] { "c.jpg" }, Listed().ToArray());

            // button1 closes the panel and unchecks the renamer menu.
            Get<Button>("button1").PerformClick();
            Assert.IsFalse(Get<MenuItem>("mnRenamer").Checked);
            Assert.IsFalse(Get<Panel>("pnlRename").Visible);
        }

        [Test]
        public void UnlicensedFormAsksForTheTrialKeyAndStaysClosedOnCancel()
        {
            using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
                form = App.Start("");
            Assert.AreEqual(Licensing.version.Unlicensed, form.IAver);
            // Counts trial dialogs. The first gets a wrong key, has OK pressed from inside the
            // handler and returns null; the second is cancelled.
            int asked = 0;
            using (Dialogs refusal = Dialogs.MessageBoxes(DialogResult.OK))
            using (new Dialogs(f =>
            {
                if (!(f is TrialForm)) return null;
                if (++asked > 1) return DialogResult.Cancel;
                App.Get<TextBox>(f, "txtKey").Text = "not today's key";
                App.Get<Button>(f, "btnOk").PerformClick();
                return null;
            }))
            {
                App.Click(form, "mnRenamer");
                // The wrong key raises exactly one refusal message box.
                Assert.AreEqual(1, refusal.Seen.Count);
            }
            Assert.AreEqual(2, asked, "a wrong key is refused, then Cancel");
            Assert.IsFalse(Get<MenuItem>("mnRenamer").Checked);
            Assert.IsFalse(Get<Panel>("pnlRename").Visible);
        }

        [Test]
        public void RenameCopiesToTheNewNameDeletesTheOriginalAndOpensTheNext()
        {
            Open();
            TextBox box = Get<TextBox>("txtRename");
            box.Text = "new";
            // Enter is sent through ProcessDialogKey, which must report the key as handled and
            // leave focus in the box.
            Assert.IsTrue((bool)App.Call(form, "ProcessDialogKey", Keys.Enter));
            Assert.IsTrue(box.Focused);
            Assert.IsTrue(Exists("new.png"));
            Assert.IsFalse(Exists("a.png"));
            // The copy keeps a.png's width of 40. b.png opens next, and the box is cleared.
            Assert.AreEqual(40, App.Read(Path.Combine(dir, "new.png")).Width);
            Assert.AreEqual("b.png", Shown());
            Assert.AreEqual("", box.Text);
            // The list catches up through the file-system watcher, so the test waits before
            // comparing it.
            Until(() => Listed().Contains("new.png") && !Listed().Contains("a.png"));
            Assert.AreEqual(new[] { "b.png", "c.jpg", "new.png" }, Listed().ToArray());
        }

        [Test]
        public void KeepLeavesTheOriginal()
        {
            Open();
            // With Keep pushed, the rename makes a copy and the original stays.
            Get<ToolBarButton>("tbKeep").Pushed = true;
            Rename("copy");
            Assert.IsTrue(Exists("copy.png"));
            Assert.IsTrue(Exists("a.png"));
        }

        [Test]
        public void SwitchingSameOffAsksForTheTargetFolderAndRenamesIntoIt()
        {
            Open();
            string target = App.NewFolder();
            ToolBarButton same = Get<ToolBarButton>("tbSameDir");
            // Same is unpushed first, so the click handler sees it off and asks for a target
            // folder.
            same.Pushed = false;
            using (Dialogs d = AnswerFolderBrowser(Get<FolderBrowserDialog>("fbd1"), target))
            {
                // ClickButton raises the toolbar's click handler for that button.
                App.ClickButton(form, "toolBar1", "tbSameDir", "toolBar1_ButtonClick");
                Assert.AreEqual(1, d.Seen.Count);
            }
            Assert.AreEqual(target, Get<string>("tFolder"));
            // No message box appears, and the renamed file lands only in the target folder.
            Assert.AreEqual(0, Rename("moved").Count);
            Assert.IsTrue(File.Exists(Path.Combine(target, "moved.png")));
            Assert.IsFalse(Exists("a.png"));
            Assert.IsFalse(Exists("moved.png"));
            Directory.Delete(target, true);
        }

        [Test]
        public void ATakenNameAsksCancelNoAndYes()
        {
            Open();
            // b.png already exists, so renaming a.png to b asks Overwrite. Cancel leaves both the
            // typed name and the file alone.
            List<string> seen = Rename("b", DialogResult.Cancel);
            Assert.AreEqual(1, seen.Count);
            StringAssert.Contains("Overwrite File?", seen[0]);
            Assert.AreEqual("b", Get<TextBox>("txtRename").Text);
            Assert.IsTrue(Exists("a.png"));

            // With b-1.png also present, No proposes the next free name, b-2, and a.png stays
            // shown.
            App.WriteImage(dir, "b-1.png");
            Rename("b", DialogResult.No);
            Assert.AreEqual("b-2", Get<TextBox>("txtRename").Text);
            Assert.AreEqual("a.png", Shown());

            // A read-only target adds a second prompt after the overwrite one. Yes to both
            // replaces b.png with a.png's image, width 40.
            File.SetAttributes(Path.Combine(dir, "b.png"), FileAttributes.ReadOnly);
            seen = Rename("b", DialogResult.Yes, DialogResult.Yes);
            Assert.AreEqual(2, seen.Count);
            StringAssert.Contains("Read Only File", seen[1]);
            Assert.IsFalse(Exists("a.png"));
            Assert.AreEqual(40, App.Read(Path.Combine(dir, "b.png")).Width);
        }

        [Test]
        public void AForbiddenCharacterIsRefusedAndTheCurrentNameWarns()
        {
            Open();
            TextBox box = Get<TextBox>("txtRename");
            // Typed one key at a time, the ':', '/' and '*' keystrokes are dropped, leaving pqrs.
            App.Type(box, "p:q/r*s");
            Assert.AreEqual("pqrs", box.Text);

            // Renaming a.png to its own name warns once and changes nothing.
            List<string> seen = Rename("a", DialogResult.OK);
            Assert.AreEqual(1, seen.Count);
            StringAssert.Contains("File already renamed?", seen[0]);
            Assert.IsTrue(Exists("a.png"));
            Assert.AreEqual("a.png", Shown());
        }

        [Test]
        public void DeleteRemovesTheCurrentFileAndOpensTheNext()
        {
            Open();
            // Deleting from the menu and from the toolbar behave the same: after Yes the file is
            // gone and the next one opens.
            using (Dialogs.MessageBoxes(DialogResult.Yes))
                App.Click(form, "mnDelete");
            Assert.IsFalse(Exists("a.png"));
            Assert.AreEqual("b.png", Shown());
            using (Dialogs.MessageBoxes(DialogResult.Yes))
                App.ClickButton(form, "toolBar1", "tbDelete", "toolBar1_ButtonClick");
            Assert.IsFalse(Exists("b.png"));
            Assert.AreEqual("c.jpg", Shown());
            // Only c.jpg is listed straight after the two deletes, with no wait needed.
            Assert.AreEqual(new[] { "c.jpg" }, Listed().ToArray());
        }

        [Test]
        public void MultiRenameCopiesTheFileUnderSeveralNames()
        {
            Open();
            bool done = false;
            // done stops the handler from acting on the Multi dialog more than once. The handler
            // adds two names, presses OK itself and returns null.
            using (new Dialogs(f =>
            {
                if (!(f is Multi) || done) return null;
                done = true;
                App.Get<TextBox>(f, "txtName").Text = "one";
                App.Get<Button>(f, "btnAdd").PerformClick();
                App.Get<TextBox>(f, "txtName").Text = "two";
                App.Get<Button>(f, "btnOk").PerformClick();
                return null;
            }))
                Get<Button>("btnMulti").PerformClick();
            // Both copies exist, the original is gone and the next file is shown.
            Assert.IsTrue(Exists("one.png"));
            Assert.IsTrue(Exists("two.png"));
            Assert.IsFalse(Exists("a.png"));
            Assert.AreEqual("b.png", Shown());
        }

        [Test]
        public void PrefixReseedsTheBoxAndUpperCaseAndCounterApply()
        {
            Open();
            foreach (string m in new[] { "mnPrefix", "mnSuffix", "mnResetPrefix", "mnUseOrig" })
                Get<MenuItem>(m).Visible = Get<MenuItem>(m).Enabled = true;
            TextBox box = Get<TextBox>("txtRename");
            box.Text = "pre_";
            // OK on the prefix dialog keeps pre_, the box's current text, as the prefix.
            using (new Dialogs(f => f is prefixForm ? (DialogResult?)DialogResult.OK : null))
                App.Click(form, "mnPrefix");
            Assert.IsTrue(Get<MenuItem>("mnPrefix").Checked);
            // With the counter and upper case on, the rename gives PRE_ONE.PNG, extension
            // included. The box is reseeded with pre_ and the counter shows 1.
            App.ClickButton(form, "toolBar2", "tbCount", "toolBar2_ButtonClick");
            App.Click(form, "mnUpperCase");

            Rename("pre_one");
            Assert.IsTrue(Exists("PRE_ONE.PNG"));
            Assert.AreEqual("pre_", box.Text);
            Assert.AreEqual("1", Get<ToolBarButton>("tbCount").Text);

            // Use Orig fills the box with the extensionless name of the file now shown, b.png.
            App.Click(form, "mnUseOrig");
            Assert.AreEqual("b", box.Text);
        }

        [Test]
        public void BufferingShowsTheNextImageFromMemory()
        {
            // The settings are saved and restored here because clicking Buffering writes to them.
            string settings = App.Settings;
            string saved = File.ReadAllText(settings);
            try
            {
                using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
                    form = App.Start("");
                form.IAver = Licensing.version.Pro;
                // Buffering is switched on before the renamer opens.
                App.Click(form, "mnBuffering");
                Assert.IsTrue(Get<MenuItem>("mnBuffering").Checked);
                using (AnswerFolderBrowser(Get<FolderBrowserDialog>("fbd1"), dir))
                    App.Click(form, "mnRenamer");
                Rename("new");
                Assert.AreEqual("b.png", Shown());
                // Waits for the buffer flag. The buffered image is c.jpg, width 30, loaded while
                // b.png is shown.
                Until(() => Get<bool>("buffer"));
                AtalaImage next = Get<AtalaImage>("imageBuffer");
                Assert.AreEqual(30, next.Width);
                Rename("new2");
                // The next rename shows that very buffered object rather than a fresh load, and
                // the buffer then refills with a different image.
                Assert.AreSame(next, Get<AnnotateViewer>("View1").Image);
                Assert.AreEqual("c.jpg", Shown());
                Until(() => Get<AtalaImage>("imageBuffer") != next);
                // With the renamer menu clicked again, openImage loads new.png directly; its width
                // of 40 shows that it holds a.png's image.
                App.Click(form, "mnRenamer");
                App.Call(form, "openImage", Path.Combine(dir, "new.png"));
                Assert.AreEqual(40, Get<AnnotateViewer>("View1").Image.Width);
            }
            finally
            {
                File.WriteAllText(settings, saved);
            }
        }
    }
}
