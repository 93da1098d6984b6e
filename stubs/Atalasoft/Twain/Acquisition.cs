// Stand-in for a TWAIN scanner (part of the imaging SDK replacement): the one "source" hands
// over, as scanned pages, the image files (sorted by name) of the folder named by the
// environment variable COMPACT_SCAN_DIR; with no such folder or no image in it the scan is
// cancelled.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Twain
{
    public enum CountryCode { Usa = 1 }

    public enum LanguageType { Usa = 13 }

    [Flags]
    public enum TwainDataGroupFlags { Control = 1, Image = 2, Audio = 4 }

    // How the application names itself to the source.
    public class ApplicationIdentity
    {
        public CountryCode Country { get; set; }
        public string Info { get; set; }
        public LanguageType Language { get; set; }
        public string Manufacturer { get; set; }
        public string ProductFamily { get; set; }
        public string ProductName { get; set; }
        public ushort ProtocolMajor { get; set; }
        public ushort ProtocolMinor { get; set; }
        public TwainDataGroupFlags SupportedGroups { get; set; }
        public ushort VersionMajor { get; set; }
        public ushort VersionMinor { get; set; }
    }

    public class AcquireEventArgs : EventArgs
    {
        internal AcquireEventArgs(Bitmap image)
        {
            Image = image;
        }

        public Bitmap Image { get; private set; }
    }

    public delegate void ImageAcquiredEventHandler(object sender, AcquireEventArgs e);

    public class Acquisition
    {
        private readonly ApplicationIdentity identity = new ApplicationIdentity();

        public ApplicationIdentity ApplicationIdentity { get { return identity; } }

        // Events of a scan that is not modal are raised on this control's thread, later.
        public Control Parent { get; set; }

        public event EventHandler AcquireCanceled;
        public event EventHandler AcquireFinished;
        public event ImageAcquiredEventHandler ImageAcquired;

        public Device ShowSelectSource()
        {
            return new Device(this);
        }

        internal void Run()
        {
            string dir = Environment.GetEnvironmentVariable("COMPACT_SCAN_DIR");
            List<string> files = new List<string>();
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    if (Array.IndexOf(Extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) files.Add(f);
            files.Sort(StringComparer.Ordinal);
            int pages = 0;
            foreach (string f in files)
            {
                List<AtalaImage> images;
                try { images = Decoder.ReadFile(f); }
                catch (ImageReadException) { continue; }
                foreach (AtalaImage image in images)
                {
                    pages++;
                    if (ImageAcquired != null) ImageAcquired(this, new AcquireEventArgs(image.GetBitmap()));
                    image.Dispose();
                }
            }
            EventHandler done = pages > 0 ? AcquireFinished : AcquireCanceled;
            if (done != null) done(this, EventArgs.Empty);
        }

        private static readonly string[] Extensions =
        {
            ".bmp", ".jpg", ".jpeg", ".png", ".gif", ".tif", ".tiff", ".pcx", ".tga", ".wbmp", ".emf", ".wmf"
        };
    }

    public class Device
    {
        private readonly Acquisition owner;

        internal Device(Acquisition owner)
        {
            this.owner = owner;
        }

        // True: Acquire returns once every page has been delivered.
        public bool ModalAcquire { get; set; }

        public bool HideInterface { get; set; }

        public void Acquire()
        {
            Control parent = owner.Parent;
            if (!ModalAcquire && parent != null && parent.IsHandleCreated)
                parent.BeginInvoke(new MethodInvoker(owner.Run));
            else owner.Run();
        }
    }
}
