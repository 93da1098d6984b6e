/*
 * Drives the main form end to end through its menus and checks what lands in the XML settings
 * file, the log and a local report server. Each dialog the form opens is answered by a handler
 * that either fills the dialog's controls and returns OK, or returns a result directly. SetUp
 * captures the settings file text and TearDown writes it back, so changes made by one test do not
 * leak into the next. SetUp also stores LiteDialog as True, which keeps the start-up notice hidden
 * unless a test turns it back on. The Pro tests run a report server on a loopback listener and
 * point the ServerName and PortNum settings at it before connecting.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace Compact.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class LicenceTests
    {
        /// <summary>
        /// Raw text of the settings file, taken before each test and restored after it.
        /// </summary>
        private string saved;

        [SetUp]
        public void SaveSettings()
        {
            saved = File.ReadAllText(App.Settings);
            Setting("LiteDialog", "True");
        }

        [TearDown]
        public void RestoreSettings()
        {
            File.WriteAllText(App.Settings, saved);
        }

        [Test]
        public void UpgradeWritesTheLicenceAndAnInvalidKeyStartsUnlicensed()
        {
            IAForm form = App.Start("");
            // The upgrade dialog is filled with a key that is not valid. Name, email and key must
            // still be stored exactly as typed, and a fresh start must then read them and decide
            // Unlicensed.
            using (new Dialogs(f => f is UpgradeForm ? Fill(f, "txtName", "Ann Smith", "txtEmail", "ann@example.org", "txtKey", "NOT-A-KEY") : null))
                App.Click(form, "mnBuy");
            form.Close();
            Assert.AreEqual("Ann Smith", Setting("User"));
            Assert.AreEqual("ann@example.org", Setting("Email"));
            Assert.AreEqual("NOT-A-KEY", Setting("Key"));
            form = App.Start("");
            Assert.AreEqual(Licensing.version.Unlicensed, form.IAver);
            form.Close();
        }

        [Test]
        public void NoticeShowsUntilItsBoxIsTicked()
        {
            // Turns the notice back on. Ticking its box on the first start must write LiteDialog
            // back as True, so the second start shows nothing and only one dialog is seen in
            // total.
            Setting("LiteDialog", "False");
            using (Dialogs d = new Dialogs(f => f is IALite ? Fill(f, "chkDoNotShow", true) : null))
            {
                App.Start("").Close();
                Assert.AreEqual("True", Setting("LiteDialog"));
                App.Start("").Close();
                Assert.AreEqual(1, d.Seen.Count);
            }
        }

        [Test]
        public void AboutShowsTheEdition()
        {
            IAForm form = App.Start("");
            // Setting the edition after start-up is enough to change the About text. The first
            // recorded dialog text must name the Plus edition.
            form.IAver = Licensing.version.Plus;
            using (Dialogs d = new Dialogs(f => f is About ? (DialogResult?)DialogResult.OK : null))
            {
                App.Click(form, "mnAbout");
                StringAssert.Contains("Plus Edition", d.Seen[0]);
            }
            form.Close();
        }

        [Test]
        public void QuickGuideShowsTheGuideBesideTheProgram()
        {
            string dir = Path.GetDirectoryName(typeof(IAForm).Assembly.Location);
            IAForm form = App.Start("");
            App.Set(form, "startDir", dir); // Application.StartupPath, as in Compact.exe rather than the test host
            string shown = null;
            // The handler copies the guide text out before returning OK, so the text is captured
            // while the dialog is still open.
            using (new Dialogs(f => { if (!(f is Guide)) return null; shown = App.Get<TextBox>(f, "txtGuide").Text; return DialogResult.OK; }))
                App.Click(form, "menuItem13");
            // Line endings are normalised on both sides, so the check does not depend on how the
            // file or the text box stores newlines.
            Assert.AreEqual(File.ReadAllText(Path.Combine(dir, "Guide.txt")).Replace("\r\n", "\n"), shown.Replace("\r\n", "\n"));
            form.Close();
        }

        [Test]
        public void ProConnectsFromTheSettingsAndReportsOnClose()
        {
            StringWriter output = new StringWriter();
            // Every read of output below takes lock(output), the same writer the server thread is
            // given.
            TcpListener listener = Listen(output);
            Setting("ServerName", "localhost");
            Setting("PortNum", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            IAForm form = StartPro();
            Assert.IsTrue(App.Get<bool>(form, "connected"));
            // Gives the viewer an 8x8 red image and marks the form unsaved, so closing raises the
            // save prompt.
            App.Get<Atalasoft.Imaging.Annotate.AnnotateViewer>(form, "View1").Image = new Atalasoft.Imaging.AtalaImage(8, 8, Atalasoft.Imaging.PixelFormat.Pixel24bppBgr, System.Drawing.Color.Red);
            App.Set(form, "Saved", false);
            // Cancel on the save prompt must keep the form open and send nothing to the server.
            using (Dialogs.MessageBoxes(DialogResult.Cancel))
                form.Close();
            // The half-second wait gives any stray report time to arrive before output is checked
            // as empty.
            Thread.Sleep(500);
            Assert.IsTrue(form.Visible);
            lock (output) Assert.AreEqual("", output.ToString());
            // No closes the form without saving, and the close sends a report line followed by
            // DISCONNECT.
            using (Dialogs.MessageBoxes(DialogResult.No))
                form.Close();
            string received = "";
            // Polls up to 100 times at 50 ms, about five seconds, and stops as soon as DISCONNECT
            // appears.
            for (int i = 0; i < 100 && !received.Contains("DISCONNECT"); i++)
            {
                Thread.Sleep(50);
                lock (output) received = output.ToString();
            }
            App.Get<TcpClient>(form, "client").Close();
            listener.Stop();
            // Nothing was typed and the form ran for well under a minute, so the report shows
            // zeros. The seconds vary from run to run, so only the text up to them is checked.
            StringAssert.StartsWith("0 Characters, Hours: 0, Minutes: 0, Seconds: ", received);
            StringAssert.EndsWith(Environment.NewLine + "DISCONNECT" + Environment.NewLine, received);
        }

        [Test]
        public void ServerAndBufferingAreSavedAndARefusedConnectionIsLogged()
        {
            // Binding to port 0 yields a free port, and stopping at once leaves that port closed,
            // so a connect to it is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            TcpListener listener = Listen(new StringWriter());
            Setting("PortNum", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            // The Server dialog is pointed at the closed port. Message boxes raised by the failed
            // connect are answered OK.
            using (new Dialogs(f => f is Server ? Fill(f, "txtServer", "localhost", "numPort", (decimal)port) : f.GetType().Name == "MessageBoxForm" ? (DialogResult?)DialogResult.OK : null))
            {
                IAForm form = StartPro();
                Assert.IsTrue(App.Get<bool>(form, "connected"));
                // Log length before the change, so LogSince reads only what this test adds.
                long start = LogLength();
                App.Click(form, "mnServer");
                // The new port is saved even though the connect fails, the form drops its
                // connection, and the log gains a Cannot connect line naming host and port.
                Assert.AreEqual(port.ToString(), Setting("PortNum"));
                Assert.IsFalse(App.Get<bool>(form, "connected"));
                StringAssert.Contains("Cannot connect to server localhost:" + port, LogSince(start));
                App.Click(form, "mnBuffering");
                Assert.AreEqual("True", Setting("Buffer"));
                form.Close();
            }
            listener.Stop();
        }

        // Starts the program, then sets the Pro edition up as the constructor does for it.
        private static IAForm StartPro()
        {
            IAForm form = App.Start("");
            form.IAver = Licensing.version.Pro;
            // The report array gets four slots. charCount and startTime start at zero and now,
            // which is why the closing report reads 0 characters and 0 hours and minutes.
            App.Set(form, "reportStr", new string[4]);
            App.Set(form, "SERVER_NAME", Setting("ServerName"));
            App.Set(form, "PORT_NUM", int.Parse(Setting("PortNum")));
            App.Get<MenuItem>(form, "mnBuffering").Checked = bool.Parse(Setting("Buffer"));
            App.Set(form, "charCount", 0);
            App.Set(form, "startTime", DateTime.Now);
            App.Get<MenuItem>(form, "mnPro").Visible = App.Get<MenuItem>(form, "mnPro").Enabled = true;
            // ErrorConnect is called last, after the server name and port fields are set, so it
            // connects with them and sets connected.
            App.Call(form, "ErrorConnect");
            return form;
        }

        private static TcpListener Listen(TextWriter output)
        {
            // Port 0 lets the system choose a free port, which callers read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread t = new Thread(() => ReportServer.Program.Serve(listener, output));
            // A background thread cannot keep the test process alive if the listener is never
            // stopped.
            t.IsBackground = true;
            t.Start();
            return listener;
        }

        // Sets controls of a dialog (name, value pairs) and answers it with OK.
        private static DialogResult? Fill(Form f, params object[] values)
        {
            // Values alternate name and value, so the loop steps by two. A check box takes a bool,
            // a numeric box a decimal and any other control a string; a value of the wrong type
            // throws an InvalidCastException.
            for (int i = 0; i < values.Length; i += 2)
            {
                Control c = App.Get<Control>(f, (string)values[i]);
                if (c is CheckBox) ((CheckBox)c).Checked = (bool)values[i + 1];
                else if (c is NumericUpDown) ((NumericUpDown)c).Value = (decimal)values[i + 1];
                else c.Text = (string)values[i + 1];
            }
            return DialogResult.OK;
        }

        private static string Setting(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(App.Settings);
            // Reads the root's child element named by key, so a key missing from the file throws.
            // The setter below only changes an existing element and never adds one.
            return doc.DocumentElement[key].InnerText;
        }

        private static void Setting(string key, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(App.Settings);
            doc.DocumentElement[key].InnerText = value;
            doc.Save(App.Settings);
        }

        private static long LogLength()
        {
            return File.Exists(App.Log) ? new FileInfo(App.Log).Length : 0;
        }

        private static string LogSince(long start)
        {
            // Opening with FileShare.ReadWrite keeps the read from failing while another handle
            // has the log open for writing. Reading starts at the offset taken by LogLength.
            using (FileStream fs = new FileStream(App.Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = start;
                return new StreamReader(fs).ReadToEnd();
            }
        }
    }
}
