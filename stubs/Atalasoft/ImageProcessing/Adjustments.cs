// Part of the replacement for the imaging SDK: tone and colour adjustments, manual and automatic.
using System;

namespace Atalasoft.Imaging.ImageProcessing
{
    // brightness -100..100 shifts every level by up to 255; contrast -100..100 scales the
    // distance from mid grey, from flat grey (-100) through unchanged (0) to a hard threshold (100).
    public class BrightnessContrastCommand : ImageRegionCommand
    {
        private readonly int brightness, contrast;

        public BrightnessContrastCommand(int brightness, int contrast)
        {
            this.brightness = Math.Max(-100, Math.Min(100, brightness));
            this.contrast = Math.Max(-100, Math.Min(100, contrast));
        }

        internal override void Process(int[] px, int w, int h)
        {
            double f = Math.Tan((contrast + 100) * Math.PI / 400), shift = brightness * 2.55;
            int[] map = new int[256];
            for (int v = 0; v < 256; v++)
                map[v] = PixelBuffer.Clamp((v + shift - 127.5) * f + 127.5);
            PixelBuffer.Map(px, map, map, map);
        }
    }

    // Scales each pixel's distance from its own grey by factor (0 grey, 1 unchanged, 3 vivid).
    public class SaturationCommand : ImageRegionCommand
    {
        private readonly double factor;

        public SaturationCommand(double factor)
        {
            this.factor = Math.Max(0, factor);
        }

        internal override bool Supports(PixelFormat f) { return !IsIndexed(f); }

        internal override void Process(int[] px, int w, int h)
        {
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i], l = Quantizer.Luma(c);
                px[i] = PixelBuffer.Pack((c >> 24) & 255, l + (((c >> 16) & 255) - l) * factor,
                    l + (((c >> 8) & 255) - l) * factor, l + ((c & 255) - l) * factor);
            }
        }
    }

    internal static class Levels
    {
        // The levels below which and above which 0.5 % of the values lie.
        internal static void Ends(int[] hist, long count, out int lo, out int hi)
        {
            long clip = count / 200, n = 0;
            for (lo = 0; lo < 255 && (n += hist[lo]) <= clip; lo++) { }
            n = 0;
            for (hi = 255; hi > 0 && (n += hist[hi]) <= clip; hi--) { }
        }

        // A table stretching lo..hi to 0..255.
        internal static int[] Stretch(int lo, int hi)
        {
            int[] map = new int[256];
            for (int v = 0; v < 256; v++)
                map[v] = hi > lo ? PixelBuffer.Clamp((v - lo) * 255.0 / (hi - lo)) : v;
            return map;
        }

        internal static int[] Histogram(int[] px, int shift)
        {
            int[] hist = new int[256];
            foreach (int c in px)
                hist[shift < 0 ? Quantizer.Luma(c) : (c >> shift) & 255]++;
            return hist;
        }
    }

    // Colour balance: scales red, green and blue so that their averages meet (grey world).
    public class AutoColorCommand : ImageRegionCommand
    {
        public AutoColorCommand() { }

        internal override bool Supports(PixelFormat f)
        {
            return !IsIndexed(f) && f != PixelFormat.Pixel32bppBgra && f != PixelFormat.Pixel8bppGrayscale
                && f != PixelFormat.Pixel16bppGrayscale && f != PixelFormat.Pixel16bppGrayscaleAlpha;
        }

        internal override void Process(int[] px, int w, int h)
        {
            double[] mean = new double[3];
            foreach (int c in px)
            {
                mean[0] += (c >> 16) & 255; mean[1] += (c >> 8) & 255; mean[2] += c & 255;
            }
            double grey = (mean[0] + mean[1] + mean[2]) / 3;
            int[][] map = new int[3][];
            for (int k = 0; k < 3; k++)
            {
                map[k] = new int[256];
                for (int v = 0; v < 256; v++)
                    map[k][v] = mean[k] > 0 ? PixelBuffer.Clamp(v * grey / mean[k]) : v;
            }
            PixelBuffer.Map(px, map[0], map[1], map[2]);
        }
    }

    // Stretches the brightness range to full black and white with one table for all channels, so
    // colours keep their hue.
    public class AutoContrastCommand : ImageRegionCommand
    {
        public AutoContrastCommand() { }

        internal override bool Supports(PixelFormat f) { return !IsIndexed(f) && f != PixelFormat.Pixel32bppBgra; }

        internal override void Process(int[] px, int w, int h)
        {
            int lo, hi;
            Levels.Ends(Levels.Histogram(px, -1), px.Length, out lo, out hi);
            int[] map = Levels.Stretch(lo, hi);
            PixelBuffer.Map(px, map, map, map);
        }
    }

    // Stretches red, green and blue each to the full range on its own.
    public class AutoLevelsCommand : ImageRegionCommand
    {
        public AutoLevelsCommand() { }

        internal override bool Supports(PixelFormat f) { return !IsIndexed(f) && f != PixelFormat.Pixel32bppBgra; }

        internal override void Process(int[] px, int w, int h)
        {
            int[][] map = new int[3][];
            for (int k = 0; k < 3; k++)
            {
                int lo, hi;
                Levels.Ends(Levels.Histogram(px, 16 - 8 * k), px.Length, out lo, out hi);
                map[k] = Levels.Stretch(lo, hi);
            }
            PixelBuffer.Map(px, map[0], map[1], map[2]);
        }
    }
}
