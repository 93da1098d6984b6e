// Part of the replacement for the imaging SDK: neighbourhood filters (median, blur, sharpen,
// despeckle, dust and scratch removal) and added noise.
using System;

namespace Atalasoft.Imaging.ImageProcessing
{
    internal static class Neighbourhood
    {
        // Median over a (2r+1)x(2r+1) window with a running histogram; edges repeat.
        internal static byte[] Median(byte[] src, int w, int h, int r)
        {
            byte[] dst = new byte[src.Length];
            int[] hist = new int[256];
            int half = (2 * r + 1) * (2 * r + 1) / 2;
            for (int y = 0; y < h; y++)
            {
                Array.Clear(hist, 0, 256);
                for (int dy = -r; dy <= r; dy++)
                {
                    int row = Math.Min(h - 1, Math.Max(0, y + dy)) * w;
                    for (int dx = -r; dx <= r; dx++)
                        hist[src[row + Math.Min(w - 1, Math.Max(0, dx))]]++;
                }
                int m = 0, below = 0;
                while (below + hist[m] <= half)
                    below += hist[m++];
                dst[y * w] = (byte)m;
                for (int x = 1; x < w; x++)
                {
                    int xo = Math.Max(0, x - r - 1), xi = Math.Min(w - 1, x + r);
                    for (int dy = -r; dy <= r; dy++)
                    {
                        int row = Math.Min(h - 1, Math.Max(0, y + dy)) * w;
                        int v = src[row + xo];
                        hist[v]--;
                        if (v < m) below--;
                        v = src[row + xi];
                        hist[v]++;
                        if (v < m) below++;
                    }
                    while (below > half)
                        below -= hist[--m];
                    while (below + hist[m] <= half)
                        below += hist[m++];
                    dst[y * w + x] = (byte)m;
                }
            }
            return dst;
        }

        // Gaussian blur of one channel, as two passes of a 1-D kernel; edges repeat.
        internal static byte[] Gauss(byte[] src, int w, int h, double sigma)
        {
            if (sigma > 2)
                return BoxGauss(src, w, h, sigma);
            int r = Radius(sigma);
            double[] k = new double[2 * r + 1];
            double sum = 0;
            for (int i = -r; i <= r; i++)
                sum += k[i + r] = Math.Exp(-i * i / (2 * sigma * sigma));
            for (int i = 0; i < k.Length; i++)
                k[i] /= sum;
            double[] tmp = new double[src.Length];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double a = 0;
                    for (int i = -r; i <= r; i++)
                        a += k[i + r] * src[y * w + Math.Min(w - 1, Math.Max(0, x + i))];
                    tmp[y * w + x] = a;
                }
            byte[] dst = new byte[src.Length];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double a = 0;
                    for (int i = -r; i <= r; i++)
                        a += k[i + r] * tmp[Math.Min(h - 1, Math.Max(0, y + i)) * w + x];
                    dst[y * w + x] = (byte)PixelBuffer.Clamp(a);
                }
            return dst;
        }

        // For wide blurs: three box blurs whose widths add up to the same spread.
        private static byte[] BoxGauss(byte[] src, int w, int h, double sigma)
        {
            int wl = (int)Math.Sqrt(4 * sigma * sigma + 1);
            if (wl % 2 == 0)
                wl--;
            int m = (int)Math.Round((12 * sigma * sigma - 3 * wl * wl - 12 * wl - 9) / (-4.0 * wl - 4));
            double[] a = new double[src.Length], b = new double[src.Length];
            for (int i = 0; i < src.Length; i++)
                a[i] = src[i];
            for (int pass = 0; pass < 3; pass++)
            {
                int r = ((pass < m ? wl : wl + 2) - 1) / 2;
                Box(a, b, w, h, r, 1, w);
                Box(b, a, h, w, r, w, 1);
            }
            byte[] dst = new byte[src.Length];
            for (int i = 0; i < src.Length; i++)
                dst[i] = (byte)PixelBuffer.Clamp(a[i]);
            return dst;
        }

        // Running-sum mean over 2r+1 values along lines of len values spaced step apart, the
        // lines starting next apart; edges repeat.
        private static void Box(double[] src, double[] dst, int len, int lines, int r, int step, int next)
        {
            for (int l = 0; l < lines; l++)
            {
                int o = l * next;
                double sum = 0;
                for (int i = -r; i <= r; i++)
                    sum += src[o + Math.Min(len - 1, Math.Max(0, i)) * step];
                for (int i = 0; i < len; i++)
                {
                    dst[o + i * step] = sum / (2 * r + 1);
                    sum += src[o + Math.Min(len - 1, i + r + 1) * step] - src[o + Math.Max(0, i - r) * step];
                }
            }
        }

        internal static int Radius(double sigma)
        {
            return Math.Max(1, (int)Math.Ceiling(3 * sigma));
        }

        // Replaces pixels that differ from their neighbourhood median by more than threshold
        // (largest channel difference), mixing in blend (0..1) of the median.
        internal static void Denoise(ImageCommand cmd, int[] px, int w, int h, int r, int threshold, double blend)
        {
            byte[][] med = new byte[3][];
            for (int c = 0; c < 3; c++)
            {
                cmd.Step(c, 3);
                med[c] = Median(PixelBuffer.Channel(px, 16 - 8 * c), w, h, r);
            }
            for (int i = 0; i < px.Length; i++)
            {
                int p = px[i], pr = (p >> 16) & 255, pg = (p >> 8) & 255, pb = p & 255;
                int d = Math.Max(Math.Abs(pr - med[0][i]), Math.Max(Math.Abs(pg - med[1][i]), Math.Abs(pb - med[2][i])));
                if (d > threshold)
                    px[i] = PixelBuffer.Pack((p >> 24) & 255, pr + (med[0][i] - pr) * blend, pg + (med[1][i] - pg) * blend, pb + (med[2][i] - pb) * blend);
            }
        }
    }
}

namespace Atalasoft.Imaging.ImageProcessing.Filters
{
    public enum AddNoiseFilterType { Gaussian, Negative, Rayleigh, Uniform }

    // Removes isolated specks: a pixel far (over 32 levels) from its 3x3 median takes the median.
    public class DespeckleCommand : ImageRegionCommand
    {
        public DespeckleCommand() { }

        internal override int Margin { get { return 1; } }

        internal override void Process(int[] px, int w, int h)
        {
            Neighbourhood.Denoise(this, px, w, h, 1, 32, 1.0);
        }
    }

    // Unsharp mask: amount 0..100 adds up to 4 times the difference from a slight blur.
    public class SharpenCommand : ImageRegionCommand
    {
        private readonly double amount;

        public SharpenCommand(double amount)
        {
            this.amount = amount;
        }

        internal override int Margin { get { return Neighbourhood.Radius(1); } }

        internal override void Process(int[] px, int w, int h)
        {
            double k = amount / 25;
            for (int shift = 16, n = 0; shift >= 0; shift -= 8, n++)
            {
                Step(n, 3);
                byte[] c = PixelBuffer.Channel(px, shift), soft = Neighbourhood.Gauss(c, w, h, 1);
                for (int i = 0; i < c.Length; i++)
                    c[i] = (byte)PixelBuffer.Clamp(c[i] + k * (c[i] - soft[i]));
                PixelBuffer.SetChannel(px, shift, c);
            }
        }
    }

    // Gaussian blur: amount 0..100 is the spread in tenths of a pixel (100 = sigma 10).
    public class BlurCommand : ImageRegionCommand
    {
        private readonly double amount;

        public BlurCommand(double amount)
        {
            this.amount = amount;
        }

        internal override int Margin { get { return Neighbourhood.Radius(amount / 10); } }

        internal override void Process(int[] px, int w, int h)
        {
            if (amount <= 0)
                return;
            for (int shift = 24, n = 0; shift >= 0; shift -= 8, n++)
            {
                Step(n, 4);
                PixelBuffer.SetChannel(px, shift, Neighbourhood.Gauss(PixelBuffer.Channel(px, shift), w, h, amount / 10));
            }
        }
    }

    // particleSize 0..100 sets the median window (radius 1..5); pixels more than threshold levels
    // from the median are repaired, blending percent of the way towards it.
    public class DustAndScratchRemovalCommand : ImageRegionCommand
    {
        private readonly int particleSize, threshold;
        private readonly double blending;

        public DustAndScratchRemovalCommand(int particleSize, int threshold, double blending)
        {
            this.particleSize = particleSize;
            this.threshold = threshold;
            this.blending = blending;
        }

        internal override int Margin { get { return 1 + Math.Max(0, Math.Min(100, particleSize)) / 25; } }

        internal override void Process(int[] px, int w, int h)
        {
            Neighbourhood.Denoise(this, px, w, h, Margin, threshold, Math.Max(0, Math.Min(100, blending)) / 100);
        }
    }

    // Adds random noise; variance 0..100 gives a spread (standard deviation) of 5*sqrt(variance)
    // levels; perChannel draws red, green and blue separately, otherwise one draw shifts all three.
    public class AddNoiseCommand : ImageRegionCommand
    {
        private readonly AddNoiseFilterType type;
        private readonly double variance;
        private readonly bool perChannel;
        private readonly Random random = new Random();

        public AddNoiseCommand(AddNoiseFilterType type, double variance, bool perChannel)
        {
            this.type = type;
            this.variance = variance;
            this.perChannel = perChannel;
        }

        internal override bool Supports(PixelFormat f) { return !IsIndexed(f); }

        private double Next(double sd)
        {
            double u = 1 - random.NextDouble();
            switch (type)
            {
                case AddNoiseFilterType.Uniform:
                    return (2 * u - 1) * sd * Math.Sqrt(3);
                case AddNoiseFilterType.Rayleigh:
                    double s = sd / Math.Sqrt((4 - Math.PI) / 2);
                    return s * Math.Sqrt(-2 * Math.Log(u)) - s * Math.Sqrt(Math.PI / 2);
                default:
                    double n = Math.Sqrt(-2 * Math.Log(u)) * Math.Cos(2 * Math.PI * random.NextDouble()) * sd;
                    return type == AddNoiseFilterType.Negative ? -Math.Abs(n) : n;
            }
        }

        internal override void Process(int[] px, int w, int h)
        {
            double sd = 5 * Math.Sqrt(Math.Max(0, variance));
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i];
                double nr = Next(sd), ng = perChannel ? Next(sd) : nr, nb = perChannel ? Next(sd) : nr;
                px[i] = PixelBuffer.Pack((c >> 24) & 255, ((c >> 16) & 255) + nr, ((c >> 8) & 255) + ng, (c & 255) + nb);
            }
        }
    }
}
