/*
 * Shows the splash screen, then runs IAForm with the first command-line argument or an empty
 * string.
 */
using System;
using System.Windows.Forms;

namespace Compact
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Splasher.Show();
            Application.Run(new IAForm(args.Length > 0 ? args[0] : ""));
        }
    }
}
