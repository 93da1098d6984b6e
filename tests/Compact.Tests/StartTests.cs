/*
 * Checks how the main window starts through App.Start. Given an image path, it loads that image
 * and sets the page status. Given a damaged settings file, it reports this in a message box that
 * mentions the settings. Each test answers the dialogs it raises inside a Dialogs scope, which is
 * disposed before the test ends.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging.Annotate;
using NUnit.Framework;

namespace Compact.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class StartTests
    {
        [Test]
        public void StartsAsMainDoesWithTheImageNamedOnTheCommandLine()
        {
            string file = App.WriteImage(App.NewFolder(), "start.png", 40, 30);
            using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
            {
                IAForm form = App.Start(file);
                AnnotateViewer view = App.Get<AnnotateViewer>(form, "View1");
                Assert.IsNotNull(view.Image);
                Assert.AreEqual(40, view.Image.Width);
                Assert.AreEqual("Page 1 of 1", App.Get<StatusBarPanel>(form, "stbPanel3").Text);
                Assert.AreEqual(Licensing.version.Unlicensed, form.IAver);
                form.Close();
            }
        }

        [Test]
        public void AMalformedSettingIsReportedAtStart()
        {
            string saved = File.ReadAllText(App.Settings);
            try
            {
                // An x is put in front of the jpegQual value, so that one setting no longer reads
                // as it should while the rest of the file stays intact.
                File.WriteAllText(App.Settings, saved.Replace("<jpegQual>", "<jpegQual>x"));
                string shown = "";
                // Only message boxes are answered here; their text is collected in shown. Every
                // other form gets null.
                using (new Dialogs(f => { if (f.GetType().Name != "MessageBoxForm") return null; shown += App.Get<string>(f, "msgbox_text"); return DialogResult.OK; }))
                    App.Start("").Close();
                StringAssert.Contains("settings", shown);
            }
            finally
            {
                // The file is restored even when an assertion fails, so later tests and fixtures
                // start from the original settings.
                File.WriteAllText(App.Settings, saved);
            }
        }
    }
}
