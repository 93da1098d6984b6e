// Part of the replacement for the imaging SDK: an open-file dialog set up for image files.
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls
{
    public class OpenImageFileDialog
    {
        private readonly OpenFileDialog dialog = new OpenFileDialog();

        public string Filter { set { dialog.Filter = value; } }
        public string Title { set { dialog.Title = value; } }
    }
}
