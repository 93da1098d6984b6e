// Part of the imaging SDK replacement (see AtalaImage.cs): own writers for the formats
// System.Drawing cannot write here: PCX, TGA, WBMP, WMF and EMF.
using System.Collections.Generic;
using System.IO;

namespace Atalasoft.Imaging.Codec
{
    // RLE, 8 bit with a palette (indexed, grey, black and white) or 24 bit as three planes.
    public class PcxEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            int w = image.Width, h = image.Height, bpl = (w + 1) / 2 * 2;
            int[] px = Raster.Pixels(image.Bitmap);
            Layout layout = Raster.LayoutOf(image.PixelFormat);
            bool rgb = layout == Layout.Rgb || layout == Layout.Rgba;
            int[] palette = null;
            byte[] index = null;
            if (layout == Layout.Bilevel)
            {
                bool[] white = Raster.Bilevel(px);
                palette = new[] { 0, 0xFFFFFF };
                index = new byte[px.Length];
                for (int i = 0; i < px.Length; i++) index[i] = (byte)(white[i] ? 1 : 0);
            }
            else if (layout == Layout.Grey)
            {
                palette = new int[256];
                for (int i = 0; i < 256; i++) palette[i] = i * 0x10101;
                index = Raster.Grey(px);
            }
            else if (!rgb)
            {
                for (int i = 0; i < px.Length; i++) px[i] = Raster.Flatten(px[i]);
                Raster.Index(px, w, h, 256, out palette, out index);
            }
            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write(new byte[] { 10, 5, 1, 8 });
            bw.Write((short)0); bw.Write((short)0); bw.Write((short)(w - 1)); bw.Write((short)(h - 1));
            bw.Write((short)image.Resolution.X); bw.Write((short)image.Resolution.Y);
            bw.Write(new byte[49]);
            bw.Write((byte)(rgb ? 3 : 1));
            bw.Write((short)bpl);
            bw.Write((short)(layout == Layout.Grey ? 2 : 1));
            bw.Write(new byte[58]);
            byte[] line = new byte[bpl];
            for (int y = 0; y < h; y++)
            {
                for (int plane = 0; plane < (rgb ? 3 : 1); plane++)
                {
                    for (int x = 0; x < w; x++)
                        line[x] = rgb ? (byte)(Raster.Flatten(px[y * w + x]) >> (16 - 8 * plane)) : index[y * w + x];
                    for (int i = 0; i < bpl;)
                    {
                        int run = 1;
                        while (i + run < bpl && run < 63 && line[i + run] == line[i]) run++;
                        if (run > 1 || line[i] >= 0xC0) bw.Write((byte)(0xC0 | run));
                        bw.Write(line[i]);
                        i += run;
                    }
                }
            }
            if (palette != null)
            {
                bw.Write((byte)12);
                for (int i = 0; i < 256; i++)
                {
                    int c = i < palette.Length ? palette[i] : 0;
                    bw.Write((byte)(c >> 16)); bw.Write((byte)(c >> 8)); bw.Write((byte)c);
                }
            }
            bw.Flush();
        }
    }

    // Uncompressed: colour-mapped 8 bit, 8 bit grey, 24 bit, or 32 bit with alpha; top row first.
    public class TgaEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            int w = image.Width, h = image.Height;
            int[] px = Raster.Pixels(image.Bitmap);
            Layout layout = Raster.LayoutOf(image.PixelFormat);
            int[] palette = null;
            byte[] index = null;
            if (layout == Layout.Indexed)
            {
                for (int i = 0; i < px.Length; i++) px[i] = Raster.Flatten(px[i]);
                Raster.Index(px, w, h, 256, out palette, out index);
            }
            else if (layout == Layout.Grey || layout == Layout.Bilevel)
            {
                index = Raster.Grey(px);
                if (layout == Layout.Bilevel)
                    for (int i = 0; i < index.Length; i++) index[i] = (byte)(index[i] >= 128 ? 255 : 0);
            }
            int depth = index != null ? 8 : layout == Layout.Rgba ? 32 : 24;
            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write((byte)0);
            bw.Write((byte)(palette != null ? 1 : 0));
            bw.Write((byte)(palette != null ? 1 : index != null ? 3 : 2));
            bw.Write((short)0); bw.Write((short)(palette != null ? palette.Length : 0)); bw.Write((byte)(palette != null ? 24 : 0));
            bw.Write((short)0); bw.Write((short)0); bw.Write((short)w); bw.Write((short)h);
            bw.Write((byte)depth);
            bw.Write((byte)(0x20 | (depth == 32 ? 8 : 0)));
            if (palette != null)
                foreach (int c in palette) { bw.Write((byte)c); bw.Write((byte)(c >> 8)); bw.Write((byte)(c >> 16)); }
            if (index != null) bw.Write(index);
            else
                foreach (int p in px)
                {
                    int c = depth == 24 ? Raster.Flatten(p) : p;
                    bw.Write((byte)c); bw.Write((byte)(c >> 8)); bw.Write((byte)(c >> 16));
                    if (depth == 32) bw.Write((byte)(c >> 24));
                }
            bw.Flush();
        }
    }

    // Wireless bitmap type 0: one bit per pixel, 1 = white.
    public class WbmpEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            int w = image.Width, h = image.Height, stride = (w + 7) / 8;
            bool[] white = Raster.Bilevel(Raster.Pixels(image.Bitmap));
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0); ms.WriteByte(0);
            WriteNumber(ms, w);
            WriteNumber(ms, h);
            byte[] row = new byte[stride];
            for (int y = 0; y < h; y++)
            {
                System.Array.Clear(row, 0, stride);
                for (int x = 0; x < w; x++)
                    if (white[y * w + x]) row[x / 8] |= (byte)(0x80 >> (x % 8));
                ms.Write(row, 0, stride);
            }
            ms.WriteTo(stream);
        }

        private static void WriteNumber(Stream s, int n)
        {
            int shift = 0;
            while ((n >> shift) >= 128) shift += 7;
            for (; shift > 0; shift -= 7) s.WriteByte((byte)(0x80 | ((n >> shift) & 0x7F)));
            s.WriteByte((byte)(n & 0x7F));
        }
    }

    // A placeable Windows metafile that draws the image as one 24 bit DIB (META_STRETCHDIB).
    public class WmfEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            short w = (short)image.Width, h = (short)image.Height;
            byte[] dib = Raster.Dib24(image);
            int stretch = (28 + dib.Length) / 2, total = 9 + 5 + 5 + stretch + 3;
            BinaryWriter bw = new BinaryWriter(stream);
            short[] placeable = { unchecked((short)0xCDD7), unchecked((short)0x9AC6), 0, 0, 0, w, h, (short)image.Resolution.X, 0, 0 };
            short sum = 0;
            foreach (short s in placeable) { bw.Write(s); sum ^= s; }
            bw.Write(sum);
            bw.Write((short)1); bw.Write((short)9); bw.Write((short)0x300); bw.Write(total);
            bw.Write((short)0); bw.Write(stretch); bw.Write((short)0);
            bw.Write(5); bw.Write((short)0x020B); bw.Write((short)0); bw.Write((short)0);
            bw.Write(5); bw.Write((short)0x020C); bw.Write(h); bw.Write(w);
            bw.Write(stretch); bw.Write((short)0x0F43); bw.Write(0x00CC0020); bw.Write((short)0);
            foreach (short s in new short[] { h, w, 0, 0, h, w, 0, 0 }) bw.Write(s);
            bw.Write(dib);
            bw.Write(3); bw.Write((short)0);
            bw.Flush();
        }
    }

    // An enhanced metafile: EMR_HEADER, one EMR_STRETCHDIBITS with a 24 bit DIB, EMR_EOF.
    public class EmfEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            int w = image.Width, h = image.Height;
            double dx = image.Resolution.X, dy = image.Resolution.Y;
            byte[] dib = Raster.Dib24(image);
            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write(1); bw.Write(88);
            bw.Write(0); bw.Write(0); bw.Write(w - 1); bw.Write(h - 1);
            bw.Write(0); bw.Write(0); bw.Write((int)(w * 2540 / dx) - 1); bw.Write((int)(h * 2540 / dy) - 1);
            bw.Write(0x464D4520); bw.Write(0x10000); bw.Write(88 + 80 + dib.Length + 20); bw.Write(3);
            bw.Write((short)1); bw.Write((short)0); bw.Write(0); bw.Write(0); bw.Write(0);
            bw.Write((int)(dx * 10)); bw.Write((int)(dy * 10)); bw.Write(254); bw.Write(254);
            bw.Write(81); bw.Write(80 + dib.Length);
            bw.Write(0); bw.Write(0); bw.Write(w - 1); bw.Write(h - 1);
            foreach (int v in new[] { 0, 0, 0, 0, w, h, 80, 40, 120, dib.Length - 40, 0, 0x00CC0020, w, h }) bw.Write(v);
            bw.Write(dib);
            bw.Write(14); bw.Write(20); bw.Write(0); bw.Write(16); bw.Write(20);
            bw.Flush();
        }
    }
}
