// Replacement for the imaging SDK the program was written against: only the members the
// program calls, built on System.Drawing. An AtalaImage keeps its pixels in a 32 bpp ARGB
// Bitmap and its logical PixelFormat beside it; a change of format quantises the pixels
// (grey, black and white, fewer colours) and encoders write the matching file format.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging
{
    public enum PixelFormat
    {
        Pixel1bppIndexed, Pixel4bppIndexed, Pixel8bppIndexed, Pixel8bppGrayscale,
        Pixel16bppGrayscale, Pixel16bppGrayscaleAlpha, Pixel24bppBgr, Pixel32bppBgr,
        Pixel32bppBgra, Pixel32bppCmyk, Pixel64bppBgra
    }

    public enum ResolutionUnit { Undefined, DotsPerInch }

    public struct Dpi
    {
        private readonly double x, y;
        private readonly ResolutionUnit units;
        public Dpi(double x, double y, ResolutionUnit units) { this.x = x; this.y = y; this.units = units; }
        public double X { get { return x; } }
        public double Y { get { return y; } }
        public ResolutionUnit Units { get { return units; } }
    }

    public static class ImageMemory
    {
        public static bool EnableMemoryFileMapping { get; set; }
        public static int MemoryMapThreshold { get; set; }
    }

    public class AtalaImage : IDisposable
    {
        private Bitmap bitmap;
        private PixelFormat format;

        public AtalaImage() : this(1, 1, PixelFormat.Pixel24bppBgr, Color.White) { }

        public AtalaImage(Stream stream) : this(Decoder.Read(stream)[0]) { }

        public AtalaImage(string fileName) : this(Decoder.ReadFile(fileName)[0]) { }

        public AtalaImage(int width, int height, PixelFormat pixelFormat, Color fill)
        {
            // Unlike the SDK's image, which holds its pixels in the pixel format it is given, this
            // stub always keeps a 32 bpp ARGB bitmap and records pixelFormat only as a label, so
            // the fill colour is drawn unreduced.
            bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // A new bitmap is already transparent; clearing it to transparent would leave the
            // drawing surface marked empty, so pixels written later through LockBits never show.
            if (fill.A != 0)
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(fill);
            format = pixelFormat;
        }

        private AtalaImage(AtalaImage other)
        {
            bitmap = other.bitmap;
            format = other.format;
            Resolution = other.Resolution;
        }

        // Takes over a copy of any GDI+ image, as 32 bpp ARGB, with the format it stands for.
        internal AtalaImage(Image image, PixelFormat pixelFormat)
        {
            bitmap = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.DrawImage(image, 0, 0, image.Width, image.Height);
            format = pixelFormat;
            float dx = image.HorizontalResolution, dy = image.VerticalResolution;
            Resolution = new Dpi(dx > 0 ? dx : 96, dy > 0 ? dy : 96, ResolutionUnit.DotsPerInch);
        }

        // The pixels, always 32 bpp ARGB; commands read and write them.
        internal Bitmap Bitmap { get { return bitmap; } }

        public static AtalaImage FromBitmap(Image image)
        {
            return new AtalaImage(image, FormatOf(image.PixelFormat));
        }

        // Mono's X11 clipboard hands no Bitmap back, so a PNG copy goes beside it.
        private const string ClipboardPng = "PNG";

        public static AtalaImage ImageFromClipboard(IntPtr ownerHandle)
        {
            Image image = Clipboard.GetImage();
            Stream png = image == null ? Clipboard.GetData(ClipboardPng) as Stream : null;
            if (png != null)
            {
                png.Position = 0;
                image = Image.FromStream(png);
            }
            if (image == null)
                throw new InvalidOperationException("The clipboard holds no image.");
            return FromBitmap(image);
        }

        internal static PixelFormat FormatOf(System.Drawing.Imaging.PixelFormat f)
        {
            switch (f)
            {
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed: return PixelFormat.Pixel1bppIndexed;
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed: return PixelFormat.Pixel4bppIndexed;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed: return PixelFormat.Pixel8bppIndexed;
                case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale: return PixelFormat.Pixel16bppGrayscale;
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb: return PixelFormat.Pixel32bppBgra;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb: return PixelFormat.Pixel32bppBgr;
                case System.Drawing.Imaging.PixelFormat.Format64bppArgb: return PixelFormat.Pixel64bppBgra;
                default: return PixelFormat.Pixel24bppBgr;
            }
        }

        public object Clone()
        {
            AtalaImage copy = new AtalaImage(this);
            copy.bitmap = (Bitmap)bitmap.Clone();
            return copy;
        }

        public void Dispose()
        {
            bitmap.Dispose();
        }

        public PixelFormat PixelFormat { get { return format; } }
        public int Width { get { return bitmap.Width; } }
        public int Height { get { return bitmap.Height; } }
        public Size Size { get { return bitmap.Size; } }
        public Dpi Resolution { get; set; } = new Dpi(96, 96, ResolutionUnit.DotsPerInch);
        public int ColorDepth { get { return DepthOf(format); } }
        public int RowStride { get { return (Width * ColorDepth + 31) / 32 * 4; } }

        internal static int DepthOf(PixelFormat f)
        {
            switch (f)
            {
                case PixelFormat.Pixel1bppIndexed: return 1;
                case PixelFormat.Pixel4bppIndexed: return 4;
                case PixelFormat.Pixel8bppIndexed:
                case PixelFormat.Pixel8bppGrayscale: return 8;
                case PixelFormat.Pixel16bppGrayscale: return 16;
                case PixelFormat.Pixel16bppGrayscaleAlpha: return 32;
                case PixelFormat.Pixel24bppBgr: return 24;
                case PixelFormat.Pixel64bppBgra: return 64;
                default: return 32;
            }
        }

        public Color GetPixelColor(int x, int y)
        {
            return bitmap.GetPixel(x, y);
        }

        public void FillRectangle(Rectangle rect, Color color)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (SolidBrush b = new SolidBrush(color))
                g.FillRectangle(b, rect);
        }

        public Bitmap GetBitmap()
        {
            return (Bitmap)bitmap.Clone();
        }

        public void CopyToClipboard(IntPtr ownerHandle)
        {
            DataObject data = new DataObject(DataFormats.Bitmap, GetBitmap());
            MemoryStream png = new MemoryStream();
            bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            data.SetData(ClipboardPng, png);
            Clipboard.SetDataObject(data, true);
        }

        public AtalaImage GetChangedPixelFormat(PixelFormat pixelFormat)
        {
            AtalaImage copy = (AtalaImage)Clone();
            // The copy's pixels stay 32 bpp ARGB; Quantizer only changes their colour values to
            // what the new format can hold, whereas the SDK returns an image actually stored in
            // the new format.
            Quantizer.Apply(copy.bitmap, pixelFormat);
            copy.format = pixelFormat;
            return copy;
        }

        public void Save(string fileName, ImageEncoder encoder, ProgressEventHandler progress)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                encoder.Save(fs, this, progress);
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int current, int total) { Current = current; Total = total; }
        public int Current { get; private set; }
        public int Total { get; private set; }
    }

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    public class ImageEventArgs : EventArgs { }

    public delegate void ImageEventHandler(object sender, ImageEventArgs e);

    public class ImageStreamEventArgs : EventArgs { }

    public delegate void ImageFileIOEventHandler(object sender, ImageStreamEventArgs e);

    public class IncompatiblePixelFormatException : Exception
    {
        public IncompatiblePixelFormatException(string message) : base(message) { }
    }
}
