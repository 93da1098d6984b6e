// Part of the imaging SDK replacement (see AtalaImage.cs): pixel access shared by the encoders
// and decoders: the image's pixels as a file of its logical format stores them.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Atalasoft.Imaging.Codec
{
    // How a file stores the pixels of a logical pixel format.
    internal enum Layout { Bilevel, Indexed, Grey, Rgb, Rgba }

    internal static class Raster
    {
        internal static Layout LayoutOf(PixelFormat f)
        {
            switch (f)
            {
                case PixelFormat.Pixel1bppIndexed: return Layout.Bilevel;
                case PixelFormat.Pixel4bppIndexed:
                case PixelFormat.Pixel8bppIndexed: return Layout.Indexed;
                case PixelFormat.Pixel8bppGrayscale:
                case PixelFormat.Pixel16bppGrayscale: return Layout.Grey;
                case PixelFormat.Pixel16bppGrayscaleAlpha:
                case PixelFormat.Pixel32bppBgra:
                case PixelFormat.Pixel64bppBgra: return Layout.Rgba;
                default: return Layout.Rgb;
            }
        }

        // Pixels as 0xAARRGGBB, row by row.
        internal static int[] Pixels(Bitmap bmp)
        {
            return ImageProcessing.PixelBuffer.Read(bmp);
        }

        internal static Bitmap FromPixels(int width, int height, int[] px)
        {
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            ImageProcessing.PixelBuffer.Write(bmp, px);
            return bmp;
        }

        internal static AtalaImage Image(int width, int height, int[] px, PixelFormat format)
        {
            using (Bitmap bmp = FromPixels(width, height, px))
                return new AtalaImage(bmp, format);
        }

        internal static int Opaque(int c)
        {
            return c | unchecked((int)0xFF000000);
        }

        // The colours of px as palette indices; false when there are more than max colours.
        // Every fully transparent pixel counts as one colour.
        internal static bool TryIndex(int[] px, int max, out int[] palette, out byte[] index)
        {
            Dictionary<int, int> map = new Dictionary<int, int>();
            index = new byte[px.Length];
            List<int> pal = new List<int>();
            for (int i = 0; i < px.Length; i++)
            {
                int c = (px[i] >> 24) == 0 ? 0 : px[i];
                int k;
                if (!map.TryGetValue(c, out k))
                {
                    if (pal.Count == max) { palette = null; return false; }
                    k = pal.Count;
                    map[c] = k;
                    pal.Add(c);
                }
                index[i] = (byte)k;
            }
            palette = pal.ToArray();
            return true;
        }

        // Palette and indices of an indexed image; reduces the colours as the format does when
        // the image holds more than the format can keep.
        internal static void Index(int[] px, int width, int height, int max, out int[] palette, out byte[] index)
        {
            if (TryIndex(px, max, out palette, out index)) return;
            using (Bitmap copy = FromPixels(width, height, px))
            {
                Quantizer.Apply(copy, max <= 16 ? PixelFormat.Pixel4bppIndexed : PixelFormat.Pixel8bppIndexed);
                TryIndex(Pixels(copy), max, out palette, out index);
            }
        }

        internal static byte[] Grey(int[] px)
        {
            byte[] g = new byte[px.Length];
            for (int i = 0; i < px.Length; i++) g[i] = (byte)Quantizer.Luma(px[i]);
            return g;
        }

        // 1 for each white pixel (luma at least 128).
        internal static bool[] Bilevel(int[] px)
        {
            bool[] w = new bool[px.Length];
            for (int i = 0; i < px.Length; i++) w[i] = Quantizer.Luma(px[i]) >= 128;
            return w;
        }

        // A GDI+ bitmap whose pixel format matches the image's logical format.
        internal static Bitmap ToGdi(AtalaImage image)
        {
            int w = image.Width, h = image.Height;
            int[] px = Pixels(image.Bitmap);
            Layout layout = LayoutOf(image.PixelFormat);
            int[] palette = null;
            byte[] index = null;
            System.Drawing.Imaging.PixelFormat gdi = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
            if (layout == Layout.Bilevel)
            {
                gdi = System.Drawing.Imaging.PixelFormat.Format1bppIndexed;
                palette = new[] { unchecked((int)0xFF000000), -1 };
                bool[] white = Bilevel(px);
                index = new byte[px.Length];
                for (int i = 0; i < px.Length; i++) index[i] = (byte)(white[i] ? 1 : 0);
            }
            else if (layout == Layout.Grey)
            {
                palette = new int[256];
                for (int i = 0; i < 256; i++) palette[i] = Opaque(i * 0x10101);
                index = Grey(px);
            }
            else if (layout == Layout.Indexed)
            {
                int max = image.PixelFormat == PixelFormat.Pixel4bppIndexed ? 16 : 256;
                Index(px, w, h, max, out palette, out index);
                bool alpha = false;
                foreach (int c in palette) alpha |= (c >> 24) != -1;
                if (alpha) layout = Layout.Rgba;
                else if (max == 16) gdi = System.Drawing.Imaging.PixelFormat.Format4bppIndexed;
            }
            if (layout == Layout.Rgba) return FromPixels(w, h, px);
            if (layout == Layout.Rgb) return Rgb24(w, h, px);
            Bitmap bmp = new Bitmap(w, h, gdi);
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < pal.Entries.Length; i++)
                pal.Entries[i] = i < palette.Length ? Color.FromArgb(palette[i]) : Color.Black;
            bmp.Palette = pal;
            int bits = gdi == System.Drawing.Imaging.PixelFormat.Format1bppIndexed ? 1 : gdi == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ? 4 : 8;
            BitmapData d = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, gdi);
            byte[] row = new byte[d.Stride];
            for (int y = 0; y < h; y++)
            {
                PackRow(index, y * w, w, bits, row);
                Marshal.Copy(row, 0, d.Scan0 + y * d.Stride, row.Length);
            }
            bmp.UnlockBits(d);
            return bmp;
        }

        // A 24 bpp bitmap of the pixels over a white background.
        internal static Bitmap Rgb24(int w, int h, int[] px)
        {
            Bitmap rgb = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Bitmap full = FromPixels(w, h, px))
            using (Graphics g = Graphics.FromImage(rgb))
            {
                g.Clear(Color.White);
                g.DrawImage(full, 0, 0, w, h);
            }
            return rgb;
        }

        // Packs w indices of bits each, most significant bits first, into row.
        internal static void PackRow(byte[] index, int start, int w, int bits, byte[] row)
        {
            System.Array.Clear(row, 0, row.Length);
            for (int x = 0; x < w; x++)
                row[x * bits / 8] |= (byte)(index[start + x] << (8 - bits - x * bits % 8));
        }

        internal static void SaveGdi(AtalaImage image, Stream stream, ImageFormat format, EncoderParameters parameters)
        {
            using (Bitmap bmp = format.Guid == ImageFormat.Jpeg.Guid ? Rgb24(image.Width, image.Height, Pixels(image.Bitmap)) : ToGdi(image))
            {
                bmp.SetResolution((float)image.Resolution.X, (float)image.Resolution.Y);
                if (parameters == null) bmp.Save(stream, format);
                else
                {
                    foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                        if (codec.FormatID == format.Guid) bmp.Save(stream, codec, parameters);
                }
            }
        }

        // The image as a bottom-up 24 bit DIB: BITMAPINFOHEADER then the rows.
        internal static byte[] Dib24(AtalaImage image)
        {
            int w = image.Width, h = image.Height, stride = (w * 3 + 3) / 4 * 4;
            int[] px = Pixels(image.Bitmap);
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)24);
            bw.Write(0); bw.Write(stride * h);
            bw.Write((int)(image.Resolution.X / 0.0254)); bw.Write((int)(image.Resolution.Y / 0.0254));
            bw.Write(0); bw.Write(0);
            byte[] row = new byte[stride];
            for (int y = h - 1; y >= 0; y--)
            {
                for (int x = 0; x < w; x++)
                {
                    int c = Flatten(px[y * w + x]);
                    row[x * 3] = (byte)c; row[x * 3 + 1] = (byte)(c >> 8); row[x * 3 + 2] = (byte)(c >> 16);
                }
                bw.Write(row);
            }
            return ms.ToArray();
        }

        // The colour over a white background.
        internal static int Flatten(int c)
        {
            int a = (c >> 24) & 255;
            if (a == 255) return c;
            int r = (((c >> 16) & 255) * a + 255 * (255 - a)) / 255;
            int g = (((c >> 8) & 255) * a + 255 * (255 - a)) / 255;
            int b = ((c & 255) * a + 255 * (255 - a)) / 255;
            return Opaque((r << 16) | (g << 8) | b);
        }

        // Decodes a DIB (BITMAPINFOHEADER, palette and bits) through the BMP reader.
        internal static Bitmap FromDib(byte[] data, int offset, int length)
        {
            int bits = System.BitConverter.ToInt16(data, offset + 14);
            int colors = System.BitConverter.ToInt32(data, offset + 32);
            if (colors == 0 && bits <= 8) colors = 1 << bits;
            int header = System.BitConverter.ToInt32(data, offset);
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((short)0x4D42); bw.Write(14 + length); bw.Write(0); bw.Write(14 + header + colors * 4);
            bw.Write(data, offset, length);
            ms.Position = 0;
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                return new Bitmap(img);
        }
    }
}
