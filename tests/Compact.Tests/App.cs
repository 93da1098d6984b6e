using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Compact.Tests
{
    // Starts the program's main window as Main does, and reaches its private controls and
    // handlers by reflection, so a test clicks what a user clicks.
    public static class App
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // The settings file that the program reads and writes beside Compact.exe.
        public static readonly string Settings = Path.Combine(Path.GetDirectoryName(typeof(IAForm).Assembly.Location), "settings.xml");

        // The log that the program's repError appends to.
        public static readonly string Log = Path.Combine(Path.GetTempPath(), "log.txt");

        // A copy of the open forms, so a form may close while the caller goes through them.
        public static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public static IAForm Start(string file)
        {
            Splasher.Show();
            IAForm form = new IAForm(file);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }

        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, Any).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        // Clicks a menu item field of the form.
        public static void Click(object form, string menuItem)
        {
            Get<MenuItem>(form, menuItem).PerformClick();
            Pump();
        }

        // Clicks a toolbar button as a user does: the toolbar's ButtonClick handler gets it.
        public static void ClickButton(object form, string toolBar, string button, string handler)
        {
            ToolBarButton b = Get<ToolBarButton>(form, button);
            Call(form, handler, Get<ToolBar>(form, toolBar), new ToolBarButtonClickEventArgs(b));
            Pump();
        }

        // Types the text into a box a key at a time, as the keyboard does (WM_CHAR).
        public static void Type(TextBox box, string text)
        {
            foreach (char c in text)
                Call(box, "WndProc", Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero));
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "compact-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Writes a w x h image, left half red and right half blue, in the format of the extension.
        public static string WriteImage(string dir, string name, int w = 40, int h = 30)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, w / 2, 0, w - w / 2, h);
                }
                ImageFormat f = ImageFormat.Png;
                switch (Path.GetExtension(name).ToLower())
                {
                    case ".jpg": f = ImageFormat.Jpeg; break;
                    case ".bmp": f = ImageFormat.Bmp; break;
                    case ".gif": f = ImageFormat.Gif; break;
                    case ".tif": f = ImageFormat.Tiff; break;
                }
                using (FileStream fs = File.Create(path))
                    b.Save(fs, f);
            }
            return path;
        }

        public static Bitmap Read(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            using (Image i = Image.FromStream(fs))
                return new Bitmap(i);
        }
    }
}
