using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Compact.Tests
{
    // Answers the modal dialogs a call opens: each tick looks for an open form that the
    // predicate picks and closes it with the given result. The texts of every dialog closed
    // this way are kept in Seen.
    public class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer();
        public readonly List<string> Seen = new List<string>();

        public Dialogs(Func<Form, DialogResult?> answer)
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(App.OpenForms()))
                {
                    if (!f.Visible || !f.Modal) continue;
                    DialogResult? r = answer(f);
                    if (r == null) continue;
                    Seen.Add(f.GetType().Name + ":" + f.Text + ":" + TextOf(f));
                    f.DialogResult = r.Value;
                    f.Close();
                }
            };
            timer.Start();
        }

        // Answers every message box with one result.
        public static Dialogs MessageBoxes(DialogResult result)
        {
            return new Dialogs(f => f.GetType().Name == "MessageBoxForm" ? (DialogResult?)result : null);
        }

        private static string TextOf(Control c)
        {
            string s = "";
            foreach (Control child in c.Controls) s += child.Text + " " + TextOf(child);
            return s;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
