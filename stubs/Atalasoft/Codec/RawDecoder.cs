// Part of the imaging SDK replacement (see AtalaImage.cs): own readers for PCX, TGA and WBMP,
// and for metafiles that hold one DIB (as the WMF and EMF writers make them).
using System;

namespace Atalasoft.Imaging.Codec
{
    internal static class RawDecoder
    {
        private static int U16(byte[] d, int p)
        {
            return d[p] | d[p + 1] << 8;
        }

        private static int Argb(int r, int g, int b)
        {
            return Raster.Opaque(r << 16 | g << 8 | b);
        }

        private static bool AllGrey(int[] palette)
        {
            foreach (int c in palette)
                if (((c >> 16) & 255) != (c & 255) || ((c >> 8) & 255) != (c & 255)) return false;
            return true;
        }

        internal static AtalaImage Pcx(byte[] d)
        {
            int bits = d[3], planes = d[65], bpl = U16(d, 66);
            int w = U16(d, 8) - U16(d, 4) + 1, h = U16(d, 10) - U16(d, 6) + 1;
            byte[] raw = new byte[bpl * planes * h];
            for (int pos = 128, o = 0; o < raw.Length && pos < d.Length;)
            {
                int b = d[pos++];
                int n = 1;
                if (b >= 0xC0) { n = b & 0x3F; b = pos < d.Length ? d[pos++] : 0; }
                for (; n > 0 && o < raw.Length; n--) raw[o++] = (byte)b;
            }
            int[] px = new int[w * h];
            PixelFormat format;
            if (bits == 8 && planes == 1)
            {
                int[] palette = new int[256];
                bool tail = d.Length >= 128 + 769 && d[d.Length - 769] == 12;
                for (int i = 0; i < 256; i++)
                {
                    int p = d.Length - 768 + i * 3;
                    palette[i] = tail ? Argb(d[p], d[p + 1], d[p + 2]) : Argb(i, i, i);
                }
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++) px[y * w + x] = palette[raw[y * bpl + x]];
                format = !AllGrey(palette) ? PixelFormat.Pixel8bppIndexed
                    : Array.TrueForAll(palette, c => (c & 0xFFFFFF) == 0 || (c & 0xFFFFFF) == 0xFFFFFF) ? PixelFormat.Pixel1bppIndexed
                    : PixelFormat.Pixel8bppGrayscale;
            }
            else if (bits == 8 && planes >= 3)
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int row = y * bpl * planes + x;
                        px[y * w + x] = Argb(raw[row], raw[row + bpl], raw[row + 2 * bpl]);
                        if (planes == 4) px[y * w + x] = (px[y * w + x] & 0xFFFFFF) | raw[row + 3 * bpl] << 24;
                    }
                format = planes == 4 ? PixelFormat.Pixel32bppBgra : PixelFormat.Pixel24bppBgr;
            }
            else if (bits * planes == 1 || bits * planes == 4)
            {
                int[] palette = new int[16];
                for (int i = 0; i < 16; i++) palette[i] = Argb(d[16 + i * 3], d[17 + i * 3], d[18 + i * 3]);
                if (bits * planes == 1) { palette[0] = Argb(0, 0, 0); palette[1] = -1; }
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int v = 0;
                        for (int p = 0; p < planes; p++)
                        {
                            int bit = x * bits;
                            int s = raw[(y * planes + p) * bpl + bit / 8] >> (8 - bits - bit % 8);
                            v |= (s & ((1 << bits) - 1)) << p;
                        }
                        px[y * w + x] = palette[v];
                    }
                format = bits * planes == 1 ? PixelFormat.Pixel1bppIndexed : PixelFormat.Pixel4bppIndexed;
            }
            else throw new ImageReadException("Unsupported PCX layout: " + bits + " bits, " + planes + " planes");
            AtalaImage image = Raster.Image(w, h, px, format);
            if (U16(d, 12) > 0 && U16(d, 14) > 0) image.Resolution = new Dpi(U16(d, 12), U16(d, 14), ResolutionUnit.DotsPerInch);
            return image;
        }

        // null when the header is no TGA header.
        internal static AtalaImage Tga(byte[] d)
        {
            if (d.Length < 18) return null;
            int mapType = d[1], type = d[2], first = U16(d, 3), mapLength = U16(d, 5), mapBits = d[7];
            int w = U16(d, 12), h = U16(d, 14), depth = d[16], desc = d[17];
            int kind = type & 7;
            if (mapType > 1 || (kind < 1 || kind > 3) || (type & ~11) != 0 || w == 0 || h == 0) return null;
            if (Array.IndexOf(new[] { 8, 15, 16, 24, 32 }, depth) < 0 || (mapType == 1 && Array.IndexOf(new[] { 15, 16, 24, 32 }, mapBits) < 0)) return null;
            if (kind == 1 && mapType != 1) return null;
            bool alpha = (desc & 15) > 0 && (depth == 32 || (kind == 3 && depth == 16));
            int pos = 18 + d[0];
            int[] map = new int[mapType == 1 ? first + mapLength : 0];
            for (int i = 0; i < mapLength && mapType == 1; i++)
            {
                map[first + i] = Colour(d, pos, mapBits, false, true);
                pos += (mapBits + 7) / 8;
            }
            int size = (depth + 7) / 8;
            int[] px = new int[w * h];
            for (int n = 0; n < px.Length;)
            {
                int count = 1;
                bool repeat = false;
                if (type >= 9)
                {
                    count = (d[pos] & 0x7F) + 1;
                    repeat = (d[pos++] & 0x80) != 0;
                }
                for (int i = 0; i < count && n < px.Length; i++)
                {
                    int c = kind == 1 ? map[size == 1 ? d[pos] : U16(d, pos)]
                        : kind == 3 ? (Argb(d[pos], d[pos], d[pos]) & (alpha ? 0xFFFFFF : -1)) | (alpha ? d[pos + 1] << 24 : 0)
                        : Colour(d, pos, depth, alpha, false);
                    int x = n % w, y = n / w;
                    if ((desc & 0x10) != 0) x = w - 1 - x;
                    if ((desc & 0x20) == 0) y = h - 1 - y;
                    px[y * w + x] = c;
                    n++;
                    if (!repeat || i == count - 1) pos += size;
                }
            }
            PixelFormat format = kind == 1 ? PixelFormat.Pixel8bppIndexed
                : kind == 3 ? (alpha ? PixelFormat.Pixel16bppGrayscaleAlpha : PixelFormat.Pixel8bppGrayscale)
                : depth == 32 ? (alpha ? PixelFormat.Pixel32bppBgra : PixelFormat.Pixel32bppBgr) : PixelFormat.Pixel24bppBgr;
            return Raster.Image(w, h, px, format);
        }

        private static int Colour(byte[] d, int p, int bits, bool alpha, bool mapAlpha)
        {
            if (bits <= 16)
            {
                int v = U16(d, p);
                return Argb((v >> 10 & 31) * 255 / 31, (v >> 5 & 31) * 255 / 31, (v & 31) * 255 / 31);
            }
            int c = Argb(d[p + 2], d[p + 1], d[p]);
            if (bits == 32 && (alpha || mapAlpha)) c = (c & 0xFFFFFF) | d[p + 3] << 24;
            return c;
        }

        // null unless the header and the length fit a type 0 WBMP.
        internal static AtalaImage Wbmp(byte[] d)
        {
            if (d.Length < 4 || d[0] != 0 || d[1] != 0) return null;
            int pos = 2, w = Number(d, ref pos), h = Number(d, ref pos), stride = (w + 7) / 8;
            if (w <= 0 || h <= 0 || pos + (long)stride * h != d.Length) return null;
            int[] px = new int[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    px[y * w + x] = (d[pos + y * stride + x / 8] & (0x80 >> (x % 8))) != 0 ? -1 : Argb(0, 0, 0);
            return Raster.Image(w, h, px, PixelFormat.Pixel1bppIndexed);
        }

        private static int Number(byte[] d, ref int pos)
        {
            int n = 0;
            for (int i = 0; i < 5 && pos < d.Length; i++)
            {
                byte b = d[pos++];
                n = n << 7 | (b & 0x7F);
                if ((b & 0x80) == 0) return n;
            }
            return -1;
        }

        // The first DIB of a WMF (META_STRETCHDIB) or EMF (EMR_STRETCHDIBITS); null when the
        // file is no metafile or draws something else.
        internal static AtalaImage Metafile(byte[] d)
        {
            if (d.Length < 100) return null;
            System.Drawing.Bitmap dib = null;
            if (BitConverter.ToInt32(d, 0) == 1 && BitConverter.ToInt32(d, 40) == 0x464D4520)
            {
                for (int p = BitConverter.ToInt32(d, 4); p + 80 <= d.Length;)
                {
                    int type = BitConverter.ToInt32(d, p), size = BitConverter.ToInt32(d, p + 4);
                    if (type == 81)
                    {
                        int offBmi = BitConverter.ToInt32(d, p + 48), cbBmi = BitConverter.ToInt32(d, p + 52);
                        int offBits = BitConverter.ToInt32(d, p + 56), cbBits = BitConverter.ToInt32(d, p + 60);
                        byte[] whole = new byte[cbBmi + cbBits];
                        Array.Copy(d, p + offBmi, whole, 0, cbBmi);
                        Array.Copy(d, p + offBits, whole, cbBmi, cbBits);
                        dib = Raster.FromDib(whole, 0, whole.Length);
                        break;
                    }
                    if (type == 14 || size <= 0) break;
                    p += size;
                }
            }
            else
            {
                int p = BitConverter.ToUInt32(d, 0) == 0x9AC6CDD7 ? 22 : 0;
                if (U16(d, p) > 2 || U16(d, p + 2) != 9) return null;
                for (p += 18; p + 6 <= d.Length;)
                {
                    int size = BitConverter.ToInt32(d, p) * 2, function = U16(d, p + 4);
                    if (function == 0x0F43)
                    {
                        dib = Raster.FromDib(d, p + 28, size - 28);
                        break;
                    }
                    if (function == 0 || size <= 0) break;
                    p += size;
                }
            }
            if (dib == null) return null;
            using (dib)
            {
                return new AtalaImage(dib, PixelFormat.Pixel24bppBgr);
            }
        }
    }
}
