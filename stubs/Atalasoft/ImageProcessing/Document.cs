// Part of the replacement for the imaging SDK: commands for scanned black-and-white pages
// (deskew, median despeckle).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Atalasoft.Imaging.ImageProcessing.Document
{
    // CropImage keeps the page size: the turned page is cut to it and uncovered corners filled.
    public enum AutoDeskewCropMode { CropImage }

    // Finds the skew (within 15 degrees either way) of the text lines in detectArea from the
    // dark pixels on every sampling-th row and column: the angle whose row projection is the most
    // peaked, searched by whole degrees then in steps of 1/precision degree. The page is then
    // turned straight.
    public class AutoDeskewCommand : ImageCommand
    {
        private readonly int sampling, precision;
        private readonly System.Drawing.Color fill;
        private readonly Rectangle detectArea;

        public AutoDeskewCommand(int sampling, int precision, AutoDeskewCropMode mode, System.Drawing.Color fill, Rectangle detectArea)
        {
            this.sampling = Math.Max(1, sampling);
            this.precision = Math.Max(1, precision);
            this.fill = fill;
            this.detectArea = detectArea;
        }

        internal override AtalaImage Apply(AtalaImage source)
        {
            double angle = Measure(PixelBuffer.Read(source.Bitmap), source.Width, source.Height);
            if (angle == 0)
                return (AtalaImage)source.Clone();
            using (Bitmap b = Rotation.Rotate(source.Bitmap, -angle, fill, true))
                return PixelBuffer.Make(b, source.PixelFormat);
        }

        // The skew in degrees, positive when lines fall to the right.
        internal double Measure(int[] px, int w, int h)
        {
            Rectangle r = Rectangle.Intersect(detectArea, new Rectangle(0, 0, w, h));
            List<int> xs = new List<int>(), ys = new List<int>();
            for (int y = r.Top; y < r.Bottom; y += sampling)
                for (int x = r.Left; x < r.Right; x += sampling)
                    if (Quantizer.Luma(px[y * w + x]) < 128)
                    {
                        xs.Add(x - r.Left);
                        ys.Add(y - r.Top);
                    }
            if (xs.Count < 10)
                return 0;
            int diag = (int)Math.Sqrt((double)r.Width * r.Width + (double)r.Height * r.Height) / sampling + 2;
            long[] bins = new long[2 * diag + 1];
            Func<double, double> score = deg =>
            {
                double a = deg * Math.PI / 180, s = Math.Sin(a), c = Math.Cos(a);
                Array.Clear(bins, 0, bins.Length);
                for (int i = 0; i < xs.Count; i++)
                    bins[diag + (int)Math.Round((ys[i] * c - xs[i] * s) / sampling)]++;
                double total = 0;
                foreach (long n in bins)
                    total += (double)n * n;
                return total;
            };
            double best = 0, bestScore = score(0);
            for (int d = -15; d <= 15; d++)
            {
                Step(d + 15, 40);
                double v = score(d);
                if (v > bestScore) { bestScore = v; best = d; }
            }
            double step = 1.0 / precision, centre = best;
            for (double d = centre - 1 + step; d < centre + 1 - step / 2; d += step)
            {
                double v = score(d);
                if (v > bestScore) { bestScore = v; best = d; }
            }
            double lo = score(best - step), hi = score(best + step), bend = lo - 2 * bestScore + hi;
            if (bend < 0)
                best += step * Math.Max(-0.5, Math.Min(0.5, (lo - hi) / (2 * bend)));
            return Math.Abs(best) < 0.05 ? 0 : best;
        }
    }

    // Median over a size x size window; on a black-and-white page each pixel takes the majority
    // colour around it, which removes specks and fills pinholes.
    public class DocumentMedianCommand : ImageRegionCommand
    {
        private readonly int size;

        public DocumentMedianCommand(int size)
        {
            this.size = Math.Max(1, size);
        }

        internal override int Margin { get { return size / 2; } }

        internal override void Process(int[] px, int w, int h)
        {
            for (int shift = 16, n = 0; shift >= 0; shift -= 8, n++)
            {
                Step(n, 3);
                PixelBuffer.SetChannel(px, shift, Neighbourhood.Median(PixelBuffer.Channel(px, shift), w, h, Margin));
            }
        }
    }
}
