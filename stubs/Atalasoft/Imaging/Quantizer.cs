// Part of the imaging SDK replacement (see AtalaImage.cs): reduces 32 bpp ARGB pixels to what
// a pixel format can hold, in place.
using System;
using System.Drawing;

namespace Atalasoft.Imaging
{
    internal static class Quantizer
    {
        private static readonly int[] Vga16 =
        {
            0x000000, 0x800000, 0x008000, 0x808000, 0x000080, 0x800080, 0x008080, 0xC0C0C0,
            0x808080, 0xFF0000, 0x00FF00, 0xFFFF00, 0x0000FF, 0xFF00FF, 0x00FFFF, 0xFFFFFF
        };

        // Runs f over every pixel as 0xAARRGGBB.
        internal static void ForEach(Bitmap bmp, Func<int, int> f)
        {
            int[] px = ImageProcessing.PixelBuffer.Read(bmp);
            for (int i = 0; i < px.Length; i++)
                px[i] = f(px[i]);
            ImageProcessing.PixelBuffer.Write(bmp, px);
        }

        internal static int Luma(int c)
        {
            return (((c >> 16) & 255) * 299 + ((c >> 8) & 255) * 587 + (c & 255) * 114) / 1000;
        }

        private static int Grey(int a, int v)
        {
            return (a << 24) | (v << 16) | (v << 8) | v;
        }

        private static int Nearest(int c, int[] palette)
        {
            int best = 0, bestDist = int.MaxValue;
            foreach (int p in palette)
            {
                int dr = ((c >> 16) & 255) - ((p >> 16) & 255);
                int dg = ((c >> 8) & 255) - ((p >> 8) & 255);
                int db = (c & 255) - (p & 255);
                int dist = dr * dr + dg * dg + db * db;
                if (dist < bestDist) { bestDist = dist; best = p; }
            }
            return Codec.Raster.Opaque(best);
        }

        internal static void Apply(Bitmap bmp, PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Pixel1bppIndexed:
                    ForEach(bmp, c => Grey(255, Luma(c) >= 128 ? 255 : 0));
                    break;
                case PixelFormat.Pixel4bppIndexed:
                    ForEach(bmp, c => Nearest(c, Vga16));
                    break;
                case PixelFormat.Pixel8bppIndexed:
                    // the 6x6x6 colour cube, and one fully transparent colour
                    ForEach(bmp, c => ((c >> 24) & 255) < 128 ? 0 : unchecked((int)0xFF000000)
                        | ((((c >> 16) & 255) + 25) / 51 * 51 << 16)
                        | ((((c >> 8) & 255) + 25) / 51 * 51 << 8)
                        | (((c & 255) + 25) / 51 * 51));
                    break;
                case PixelFormat.Pixel8bppGrayscale:
                case PixelFormat.Pixel16bppGrayscale:
                    ForEach(bmp, c => Grey(255, Luma(c)));
                    break;
                case PixelFormat.Pixel16bppGrayscaleAlpha:
                    ForEach(bmp, c => Grey((c >> 24) & 255, Luma(c)));
                    break;
                case PixelFormat.Pixel24bppBgr:
                case PixelFormat.Pixel32bppBgr:
                case PixelFormat.Pixel32bppCmyk:
                    ForEach(bmp, Codec.Raster.Opaque);
                    break;
            }
        }
    }
}
