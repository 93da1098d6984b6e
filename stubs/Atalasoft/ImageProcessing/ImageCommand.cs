// Part of the replacement for the imaging SDK: the base of the image-processing commands, the
// region they can be limited to, and the pixel plumbing they share.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Atalasoft.Imaging.ImageProcessing
{
    public abstract class ImageCommand
    {
        private int lastPercent;

        public ProgressEventHandler Progress { get; set; }

        // Returns a new image; the source is left as it was.
        public AtalaImage ApplyToImage(AtalaImage source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (!Supports(source.PixelFormat))
                throw new IncompatiblePixelFormatException(string.Format("{0} cannot process {1} images.", GetType().Name, source.PixelFormat));
            lastPercent = -100;
            Step(0, 1);
            AtalaImage result = Apply(source);
            result.Resolution = source.Resolution;
            if (Progress != null)
                Progress(this, new ProgressEventArgs(100, 100));
            return result;
        }

        internal virtual bool Supports(PixelFormat f) { return true; }

        internal virtual PixelFormat ResultFormat(PixelFormat f) { return f; }

        // Changes the pixels (0xAARRGGBB, row after row) in place.
        internal virtual void Process(int[] px, int w, int h) { }

        internal virtual AtalaImage Apply(AtalaImage source)
        {
            int[] px = PixelBuffer.Read(source.Bitmap);
            Process(px, source.Width, source.Height);
            return PixelBuffer.Make(source.Width, source.Height, px, ResultFormat(source.PixelFormat));
        }

        // Reports progress in steps of 5 %, below 100 % (ApplyToImage reports the end).
        internal void Step(long done, long total)
        {
            int p = (int)Math.Min(99, done * 100 / Math.Max(1, total));
            if (Progress == null || p < lastPercent + 5)
                return;
            lastPercent = p;
            Progress(this, new ProgressEventArgs(p, 100));
        }

        internal static bool IsIndexed(PixelFormat f)
        {
            return f == PixelFormat.Pixel1bppIndexed || f == PixelFormat.Pixel4bppIndexed || f == PixelFormat.Pixel8bppIndexed;
        }
    }

    public abstract class ImageRegionCommand : ImageCommand
    {
        public RegionOfInterest RegionOfInterest { get; set; }

        // How far outside the region the command reads pixels.
        internal virtual int Margin { get { return 0; } }

        internal override AtalaImage Apply(AtalaImage source)
        {
            if (RegionOfInterest == null)
                return base.Apply(source);
            int w = source.Width, h = source.Height;
            Rectangle bounds;
            bool[] mask = RegionOfInterest.Mask(w, h, out bounds);
            int[] px = PixelBuffer.Read(source.Bitmap);
            if (!bounds.IsEmpty)
            {
                Rectangle area = Rectangle.Intersect(Rectangle.Inflate(bounds, Margin, Margin), new Rectangle(0, 0, w, h));
                int[] sub = new int[area.Width * area.Height];
                for (int y = 0; y < area.Height; y++)
                    Array.Copy(px, (area.Y + y) * w + area.X, sub, y * area.Width, area.Width);
                Process(sub, area.Width, area.Height);
                for (int y = bounds.Top; y < bounds.Bottom; y++)
                    for (int x = bounds.Left; x < bounds.Right; x++)
                        if (mask[y * w + x])
                            px[y * w + x] = sub[(y - area.Y) * area.Width + x - area.X];
            }
            return PixelBuffer.Make(w, h, px, ResultFormat(source.PixelFormat));
        }
    }

    public class RegionOfInterest
    {
        private readonly Region region;

        // The region is in image pixel coordinates.
        public RegionOfInterest(Region region)
        {
            this.region = region.Clone();
        }

        internal bool[] Mask(int w, int h, out Rectangle bounds)
        {
            bool[] mask = new bool[w * h];
            Rectangle image = new Rectangle(0, 0, w, h);
            bounds = Rectangle.Empty;
            using (Matrix m = new Matrix())
                foreach (RectangleF scan in region.GetRegionScans(m))
                {
                    Rectangle r = Rectangle.Intersect(Rectangle.Round(scan), image);
                    if (r.Width <= 0 || r.Height <= 0)
                        continue;
                    bounds = bounds.IsEmpty ? r : Rectangle.Union(bounds, r);
                    for (int y = r.Top; y < r.Bottom; y++)
                        for (int x = r.Left; x < r.Right; x++)
                            mask[y * w + x] = true;
                }
            return mask;
        }
    }

    internal static class PixelBuffer
    {
        internal static int[] Read(Bitmap bmp)
        {
            Rectangle r = new Rectangle(0, 0, bmp.Width, bmp.Height);
            System.Drawing.Imaging.BitmapData d = bmp.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int[] px = new int[d.Width * d.Height];
            for (int y = 0; y < d.Height; y++)
                Marshal.Copy(d.Scan0 + y * d.Stride, px, y * d.Width, d.Width);
            bmp.UnlockBits(d);
            return px;
        }

        internal static void Write(Bitmap bmp, int[] px)
        {
            Rectangle r = new Rectangle(0, 0, bmp.Width, bmp.Height);
            System.Drawing.Imaging.BitmapData d = bmp.LockBits(r, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int y = 0; y < d.Height; y++)
                Marshal.Copy(px, y * d.Width, d.Scan0 + y * d.Stride, d.Width);
            bmp.UnlockBits(d);
        }

        // A new image holding the pixels, reduced to what the format holds (indexed formats keep
        // their colours; their encoder builds the palette).
        internal static AtalaImage Make(int w, int h, int[] px, PixelFormat format)
        {
            AtalaImage image = new AtalaImage(w, h, format, System.Drawing.Color.Transparent);
            Write(image.Bitmap, px);
            if (format != PixelFormat.Pixel4bppIndexed && format != PixelFormat.Pixel8bppIndexed)
                Quantizer.Apply(image.Bitmap, format);
            return image;
        }

        internal static AtalaImage Make(Bitmap bmp, PixelFormat format)
        {
            return Make(bmp.Width, bmp.Height, Read(bmp), format);
        }

        internal static int Clamp(double v)
        {
            return v <= 0 ? 0 : v >= 255 ? 255 : (int)(v + 0.5);
        }

        internal static int Pack(int a, double r, double g, double b)
        {
            return (a << 24) | (Clamp(r) << 16) | (Clamp(g) << 8) | Clamp(b);
        }

        // One channel (shift 24 alpha, 16 red, 8 green, 0 blue) as bytes, and back.
        internal static byte[] Channel(int[] px, int shift)
        {
            byte[] c = new byte[px.Length];
            for (int i = 0; i < px.Length; i++)
                c[i] = (byte)(px[i] >> shift);
            return c;
        }

        internal static void SetChannel(int[] px, int shift, byte[] c)
        {
            int keep = ~(255 << shift);
            for (int i = 0; i < px.Length; i++)
                px[i] = (px[i] & keep) | (c[i] << shift);
        }

        // Maps red, green and blue through a table each, keeping alpha.
        internal static void Map(int[] px, int[] r, int[] g, int[] b)
        {
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i];
                px[i] = (c & unchecked((int)0xFF000000)) | (r[(c >> 16) & 255] << 16) | (g[(c >> 8) & 255] << 8) | b[c & 255];
            }
        }
    }
}
