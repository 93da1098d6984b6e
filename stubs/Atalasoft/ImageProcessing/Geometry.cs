// Part of the replacement for the imaging SDK: commands that change the size or orientation of
// an image (crop, resample, rotate, flip).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Atalasoft.Imaging.ImageProcessing
{
    public enum ResampleMethod { Default, NearestNeighbor, BiLinear, BiCubic, LanczosFilter }

    public enum FlipDirection { Horizontal, Vertical }

    public class CropCommand : ImageCommand
    {
        private readonly Rectangle rect;

        public CropCommand(Rectangle rect)
        {
            this.rect = rect;
        }

        internal override AtalaImage Apply(AtalaImage source)
        {
            Rectangle r = Rectangle.Intersect(rect, new Rectangle(0, 0, source.Width, source.Height));
            if (r.Width <= 0 || r.Height <= 0)
                throw new ArgumentException("The crop rectangle lies outside the image.");
            int[] px = PixelBuffer.Read(source.Bitmap), sub = new int[r.Width * r.Height];
            for (int y = 0; y < r.Height; y++)
                Array.Copy(px, (r.Y + y) * source.Width + r.X, sub, y * r.Width, r.Width);
            return PixelBuffer.Make(r.Width, r.Height, sub, source.PixelFormat);
        }
    }

    public class ResampleCommand : ImageCommand
    {
        private readonly Size size;
        private readonly ResampleMethod method;

        public ResampleCommand(Size size) : this(size, ResampleMethod.Default) { }

        public ResampleCommand(Size size, ResampleMethod method)
        {
            this.size = size;
            this.method = method;
        }

        internal override AtalaImage Apply(AtalaImage source)
        {
            if (size.Width <= 0 || size.Height <= 0)
                throw new ArgumentException("The new size must be at least one pixel wide and high.");
            int w = source.Width, h = source.Height;
            int[] px = PixelBuffer.Read(source.Bitmap);
            if (method == ResampleMethod.NearestNeighbor)
            {
                int[] dst = new int[size.Width * size.Height];
                for (int y = 0; y < size.Height; y++)
                    for (int x = 0; x < size.Width; x++)
                        dst[y * size.Width + x] = px[(int)((y + 0.5) * h / size.Height) * w + (int)((x + 0.5) * w / size.Width)];
                return PixelBuffer.Make(size.Width, size.Height, dst, source.PixelFormat);
            }
            Func<double, double> kernel = method == ResampleMethod.BiLinear ? (Func<double, double>)Triangle
                : method == ResampleMethod.LanczosFilter ? (Func<double, double>)Lanczos3 : CatmullRom;
            double support = method == ResampleMethod.BiLinear ? 1 : method == ResampleMethod.LanczosFilter ? 3 : 2;
            px = Pass(px, w, h, size.Width, h, true, kernel, support);
            Step(1, 2);
            px = Pass(px, size.Width, h, size.Width, size.Height, false, kernel, support);
            return PixelBuffer.Make(size.Width, size.Height, px, source.PixelFormat);
        }

        private static double Triangle(double x)
        {
            return Math.Max(0, 1 - Math.Abs(x));
        }

        private static double CatmullRom(double x)
        {
            x = Math.Abs(x);
            return x < 1 ? (1.5 * x - 2.5) * x * x + 1 : x < 2 ? ((-0.5 * x + 2.5) * x - 4) * x + 2 : 0;
        }

        private static double Lanczos3(double x)
        {
            x = Math.Abs(x);
            if (x < 1e-9)
                return 1;
            if (x >= 3)
                return 0;
            double p = Math.PI * x;
            return 3 * Math.Sin(p) * Math.Sin(p / 3) / (p * p);
        }

        // One separable pass: along rows to width dw, or along columns to height dh. When
        // shrinking, the kernel widens so that every source pixel counts.
        private static int[] Pass(int[] src, int w, int h, int dw, int dh, bool rows, Func<double, double> kernel, double support)
        {
            int len = rows ? w : h, n = rows ? dw : dh, other = rows ? h : w;
            double scale = (double)n / len, shrink = Math.Min(1, scale), reach = support / shrink;
            int[] dst = new int[dw * dh];
            for (int i = 0; i < n; i++)
            {
                double centre = (i + 0.5) / scale - 0.5;
                int lo = (int)Math.Floor(centre - reach), hi = (int)Math.Ceiling(centre + reach);
                double[] wt = new double[hi - lo + 1];
                double sum = 0;
                for (int j = lo; j <= hi; j++)
                    sum += wt[j - lo] = kernel((j - centre) * shrink);
                for (int o = 0; o < other; o++)
                {
                    double a = 0, r = 0, g = 0, b = 0;
                    for (int j = lo; j <= hi; j++)
                    {
                        double f = wt[j - lo];
                        if (f == 0)
                            continue;
                        int k = Math.Min(len - 1, Math.Max(0, j));
                        int c = rows ? src[o * w + k] : src[k * w + o];
                        a += f * ((c >> 24) & 255); r += f * ((c >> 16) & 255); g += f * ((c >> 8) & 255); b += f * (c & 255);
                    }
                    dst[rows ? o * dw + i : i * dw + o] = PixelBuffer.Pack(PixelBuffer.Clamp(a / sum), r / sum, g / sum, b / sum);
                }
            }
            return dst;
        }
    }

    internal static class Rotation
    {
        // Turns the pixels about the centre, clockwise by degrees, on a canvas of the same size or
        // one that holds the whole turned image; uncovered corners get the fill colour.
        internal static Bitmap Rotate(Bitmap src, double degrees, System.Drawing.Color fill, bool keepSize)
        {
            double rad = degrees * Math.PI / 180, c = Math.Abs(Math.Cos(rad)), s = Math.Abs(Math.Sin(rad));
            int w = src.Width, h = src.Height;
            int nw = keepSize ? w : (int)Math.Round(w * c + h * s), nh = keepSize ? h : (int)Math.Round(w * s + h * c);
            Bitmap dst = new Bitmap(Math.Max(1, nw), Math.Max(1, nh), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(dst))
            {
                g.Clear(fill);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.TranslateTransform(nw / 2f, nh / 2f);
                g.RotateTransform((float)degrees);
                g.DrawImage(src, -w / 2f, -h / 2f, w, h);
            }
            return dst;
        }
    }
}

namespace Atalasoft.Imaging.ImageProcessing.Transforms
{
    public class RotateCommand : ImageCommand
    {
        private readonly double degrees;

        // Positive degrees turn clockwise.
        public RotateCommand(double degrees)
        {
            this.degrees = degrees;
        }

        internal override AtalaImage Apply(AtalaImage source)
        {
            double d = ((degrees % 360) + 360) % 360;
            RotateFlipType turn = d == 90 ? RotateFlipType.Rotate90FlipNone : d == 180 ? RotateFlipType.Rotate180FlipNone
                : d == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone;
            if (turn == RotateFlipType.RotateNoneFlipNone && d != 0)
            {
                bool alpha = source.PixelFormat == PixelFormat.Pixel32bppBgra || source.PixelFormat == PixelFormat.Pixel64bppBgra
                    || source.PixelFormat == PixelFormat.Pixel16bppGrayscaleAlpha;
                using (Bitmap b = Rotation.Rotate(source.Bitmap, d, alpha ? System.Drawing.Color.Transparent : System.Drawing.Color.White, false))
                    return PixelBuffer.Make(b, source.PixelFormat);
            }
            using (Bitmap b = source.GetBitmap())
            {
                b.RotateFlip(turn);
                return PixelBuffer.Make(b, source.PixelFormat);
            }
        }
    }

    public class FlipCommand : ImageCommand
    {
        private readonly FlipDirection direction;

        // Horizontal mirrors left and right, Vertical top and bottom.
        public FlipCommand(FlipDirection direction)
        {
            this.direction = direction;
        }

        internal override AtalaImage Apply(AtalaImage source)
        {
            using (Bitmap b = source.GetBitmap())
            {
                b.RotateFlip(direction == FlipDirection.Horizontal ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipY);
                return PixelBuffer.Make(b, source.PixelFormat);
            }
        }
    }
}
