// Part of the replacement for the imaging SDK: commands on the alpha channel and inversion.
using System;

namespace Atalasoft.Imaging.ImageProcessing
{
    // ModifyExisting scales the alpha a pixel already has.
    public enum AlphaMergeType { ModifyExisting }
}

namespace Atalasoft.Imaging.ImageProcessing.Channels
{
    // Lays the image on a solid background; the result has no alpha.
    public class FlattenAlphaCommand : ImageCommand
    {
        private readonly System.Drawing.Color background;

        public FlattenAlphaCommand(System.Drawing.Color background)
        {
            this.background = background;
        }

        internal override PixelFormat ResultFormat(PixelFormat f)
        {
            return f == PixelFormat.Pixel16bppGrayscaleAlpha ? PixelFormat.Pixel8bppGrayscale
                : f == PixelFormat.Pixel32bppBgra || f == PixelFormat.Pixel64bppBgra ? PixelFormat.Pixel24bppBgr : f;
        }

        internal override void Process(int[] px, int w, int h)
        {
            int br = background.R, bg = background.G, bb = background.B;
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i], a = (c >> 24) & 255;
                px[i] = PixelBuffer.Pack(255, br + (((c >> 16) & 255) - br) * a / 255.0,
                    bg + (((c >> 8) & 255) - bg) * a / 255.0, bb + ((c & 255) - bb) * a / 255.0);
            }
        }
    }

    // Makes the pixels of one colour transparent: transparency 1.0 clears them fully; pixels
    // within tolerance (largest channel difference) count as that colour, and within a further
    // softness band they fade partly.
    public class SetAlphaColorCommand : ImageCommand
    {
        private readonly System.Drawing.Color color;
        private readonly double transparency;
        private readonly int tolerance, softness;

        public SetAlphaColorCommand(System.Drawing.Color color) : this(color, 1.0, AlphaMergeType.ModifyExisting, 0, 0) { }

        public SetAlphaColorCommand(System.Drawing.Color color, double transparency, AlphaMergeType merge, int tolerance, int softness)
        {
            this.color = color;
            this.transparency = Math.Max(0, Math.Min(1, transparency));
            this.tolerance = tolerance;
            this.softness = softness;
        }

        internal override PixelFormat ResultFormat(PixelFormat f)
        {
            return f == PixelFormat.Pixel16bppGrayscaleAlpha || f == PixelFormat.Pixel64bppBgra ? f : PixelFormat.Pixel32bppBgra;
        }

        internal override void Process(int[] px, int w, int h)
        {
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i];
                int d = Math.Max(Math.Abs(((c >> 16) & 255) - color.R), Math.Max(Math.Abs(((c >> 8) & 255) - color.G), Math.Abs((c & 255) - color.B)));
                if (d > tolerance + softness)
                    continue;
                double part = d <= tolerance ? 1 : 1 - (d - tolerance) / (softness + 1.0);
                int a = PixelBuffer.Clamp(((c >> 24) & 255) * (1 - transparency * part));
                px[i] = (c & 0xFFFFFF) | (a << 24);
            }
        }
    }

    public class InvertCommand : ImageRegionCommand
    {
        public InvertCommand() { }

        internal override void Process(int[] px, int w, int h)
        {
            for (int i = 0; i < px.Length; i++)
                px[i] ^= 0xFFFFFF;
        }
    }
}
