// Part of the replacement for the imaging SDK: effects (emboss, red-eye removal, tinting).
using System;

namespace Atalasoft.Imaging.ImageProcessing.Effects
{
    // Grey relief lit from angle (degrees, counter-clockwise from the right): each pixel
    // compares its brightness with the one 1 + height/25 pixels towards the light; depth 1..100
    // scales the relief (50 doubles the difference).
    public class EmbossCommand : ImageRegionCommand
    {
        private readonly int angle, height, depth;

        public EmbossCommand(int angle, int height, int depth)
        {
            this.angle = angle;
            this.height = height;
            this.depth = depth;
        }

        private double Distance { get { return 1 + Math.Max(0, height) / 25.0; } }

        internal override int Margin { get { return (int)Math.Ceiling(Distance); } }

        internal override void Process(int[] px, int w, int h)
        {
            double a = angle * Math.PI / 180, k = Math.Max(1, depth) / 25.0;
            int dx = (int)Math.Round(Math.Cos(a) * Distance), dy = (int)Math.Round(-Math.Sin(a) * Distance);
            int[] luma = new int[px.Length];
            for (int i = 0; i < px.Length; i++)
                luma[i] = Quantizer.Luma(px[i]);
            for (int y = 0; y < h; y++)
            {
                Step(y, h);
                int ly = Math.Min(h - 1, Math.Max(0, y + dy));
                for (int x = 0; x < w; x++)
                {
                    int lx = Math.Min(w - 1, Math.Max(0, x + dx)), i = y * w + x;
                    int v = PixelBuffer.Clamp(128 + (luma[i] - luma[ly * w + lx]) * k);
                    px[i] = (px[i] & unchecked((int)0xFF000000)) | (v << 16) | (v << 8) | v;
                }
            }
        }
    }

    // A pixel whose red exceeds both green and blue by at least threshold levels is a red-eye
    // pixel; its red moves range percent of the way down to the mean of green and blue.
    public class RedEyeRemovalCommand : ImageRegionCommand
    {
        private readonly int threshold, range;

        public RedEyeRemovalCommand(int threshold, int range)
        {
            this.threshold = Math.Max(1, threshold);
            this.range = Math.Max(0, Math.Min(100, range));
        }

        internal override bool Supports(PixelFormat f) { return !IsIndexed(f) && f != PixelFormat.Pixel32bppBgra; }

        internal override void Process(int[] px, int w, int h)
        {
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i], r = (c >> 16) & 255, g = (c >> 8) & 255, b = c & 255;
                if (r - Math.Max(g, b) < threshold)
                    continue;
                int nr = PixelBuffer.Clamp(r + ((g + b) / 2.0 - r) * range / 100);
                px[i] = (c & ~0xFF0000) | (nr << 16);
            }
        }
    }

    // Sepia-style toning: each pixel's grey level is mapped from black through the tint (at the
    // tint's own brightness) to white. Grey images come out as colour (24 bpp).
    public class TintGrayscaleCommand : ImageCommand
    {
        private readonly System.Drawing.Color tint;

        public TintGrayscaleCommand(System.Drawing.Color tint)
        {
            this.tint = tint;
        }

        internal override PixelFormat ResultFormat(PixelFormat f)
        {
            return f == PixelFormat.Pixel8bppGrayscale || f == PixelFormat.Pixel16bppGrayscale || IsIndexed(f) ? PixelFormat.Pixel24bppBgr
                : f == PixelFormat.Pixel16bppGrayscaleAlpha ? PixelFormat.Pixel32bppBgra : f;
        }

        internal override void Process(int[] px, int w, int h)
        {
            int[] r = new int[256], g = new int[256], b = new int[256];
            int mid = Math.Max(1, Math.Min(254, Quantizer.Luma(tint.ToArgb())));
            for (int v = 0; v < 256; v++)
            {
                double t = v <= mid ? v / (double)mid : (v - mid) / (255.0 - mid);
                r[v] = PixelBuffer.Clamp(v <= mid ? tint.R * t : tint.R + (255 - tint.R) * t);
                g[v] = PixelBuffer.Clamp(v <= mid ? tint.G * t : tint.G + (255 - tint.G) * t);
                b[v] = PixelBuffer.Clamp(v <= mid ? tint.B * t : tint.B + (255 - tint.B) * t);
            }
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i], l = Quantizer.Luma(c);
                px[i] = (c & unchecked((int)0xFF000000)) | (r[l] << 16) | (g[l] << 8) | b[l];
            }
        }
    }
}
