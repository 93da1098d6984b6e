// Part of the imaging SDK replacement (see AtalaImage.cs): an own TIFF writer (System.Drawing
// here writes neither indexed, compressed nor multi-page TIFF) and a reader of the page layouts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Atalasoft.Imaging.Codec
{
    internal static class Tiff
    {
        private class Entry
        {
            internal int Tag, Type;
            internal uint[] Values;
        }

        internal static void Write(Stream stream, IList<AtalaImage> pages, TiffCompression compression, bool append)
        {
            byte[] old = null;
            if (append && stream.Length > 0)
            {
                old = new byte[stream.Length];
                stream.Position = 0;
                int n = 0;
                while (n < old.Length) n += stream.Read(old, n, old.Length - n);
            }
            int link = old == null ? -1 : LastLink(old);
            if (old != null && link < 0)
            {
                // not a little-endian TIFF: written anew with its pages first
                List<AtalaImage> all = Decoder.Read(new MemoryStream(old));
                all.AddRange(pages);
                pages = all;
                old = null;
                stream.SetLength(0);
            }
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            long start = old == null ? 0 : (old.Length + 1) / 2 * 2;
            if (old == null)
            {
                bw.Write((byte)'I'); bw.Write((byte)'I'); bw.Write((short)42);
                link = 4;
                bw.Write(0);
            }
            List<KeyValuePair<int, uint>> links = new List<KeyValuePair<int, uint>>();
            foreach (AtalaImage page in pages)
            {
                uint ifd = WritePage(bw, start, page, compression, out int next);
                links.Add(new KeyValuePair<int, uint>(link, ifd));
                link = next;
            }
            bw.Flush();
            byte[] body = ms.ToArray();
            foreach (KeyValuePair<int, uint> l in links)
            {
                byte[] v = BitConverter.GetBytes(l.Value);
                if (l.Key >= start) Array.Copy(v, 0, body, l.Key - start, 4);
                else { stream.Position = l.Key; stream.Write(v, 0, 4); }
            }
            if (old != null) stream.Position = start;
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        // Writes one page's strip and IFD; returns the IFD offset and, in next, the offset of
        // its link to the following IFD.
        private static uint WritePage(BinaryWriter bw, long start, AtalaImage page, TiffCompression compression, out int next)
        {
            int w = page.Width, h = page.Height;
            int[] px = Raster.Pixels(page.Bitmap);
            Layout layout = Raster.LayoutOf(page.PixelFormat);
            bool fax = compression == TiffCompression.Group3FaxEncoding || compression == TiffCompression.Group4FaxEncoding || compression == TiffCompression.ModifiedHuffman;
            if (compression == TiffCompression.Auto)
                compression = layout == Layout.Bilevel ? TiffCompression.Group4FaxEncoding : TiffCompression.Lzw;
            if (fax) layout = Layout.Bilevel;
            else if (compression == TiffCompression.JpegCompression) layout = Layout.Rgb;

            int bits = 8, spp = 1, photometric = 1;
            int[] palette = null;
            byte[] samples;
            int stride;
            if (layout == Layout.Indexed)
            {
                byte[] index;
                Raster.Index(px, w, h, page.PixelFormat == PixelFormat.Pixel4bppIndexed ? 16 : 256, out palette, out index);
                bool alpha = false;
                foreach (int c in palette) alpha |= (c >> 24) != -1;
                if (alpha) layout = Layout.Rgba;
                else
                {
                    bits = palette.Length <= 16 ? 4 : 8;
                    photometric = 3;
                    stride = (w * bits + 7) / 8;
                    samples = new byte[stride * h];
                    Pack(index, w, h, bits, samples, stride);
                    return Finish(bw, start, page, samples, stride, bits, spp, photometric, palette, compression, out next);
                }
            }
            if (layout == Layout.Bilevel)
            {
                bits = 1;
                photometric = 0;
                bool[] white = Raster.Bilevel(px);
                byte[] index = new byte[px.Length];
                for (int i = 0; i < px.Length; i++) index[i] = (byte)(white[i] ? 0 : 1);
                stride = (w + 7) / 8;
                samples = new byte[stride * h];
                Pack(index, w, h, 1, samples, stride);
            }
            else if (layout == Layout.Grey)
            {
                samples = Raster.Grey(px);
                stride = w;
            }
            else
            {
                spp = layout == Layout.Rgba ? 4 : 3;
                photometric = 2;
                stride = w * spp;
                samples = new byte[stride * h];
                for (int i = 0, o = 0; i < px.Length; i++)
                {
                    int c = spp == 3 ? Raster.Flatten(px[i]) : px[i];
                    samples[o++] = (byte)(c >> 16); samples[o++] = (byte)(c >> 8); samples[o++] = (byte)c;
                    if (spp == 4) samples[o++] = (byte)(c >> 24);
                }
            }
            return Finish(bw, start, page, samples, stride, bits, spp, photometric, palette, compression, out next);
        }

        private static void Pack(byte[] index, int w, int h, int bits, byte[] samples, int stride)
        {
            byte[] row = new byte[stride];
            for (int y = 0; y < h; y++)
            {
                Raster.PackRow(index, y * w, w, bits, row);
                Array.Copy(row, 0, samples, y * stride, stride);
            }
        }

        private static uint Finish(BinaryWriter bw, long start, AtalaImage page, byte[] samples, int stride, int bits, int spp, int photometric, int[] palette, TiffCompression compression, out int next)
        {
            int w = page.Width, h = page.Height, scheme;
            byte[] strip;
            switch (compression)
            {
                case TiffCompression.Group3FaxEncoding: scheme = 3; strip = Fax.Encode(samples, w, h, stride, 3); break;
                case TiffCompression.Group4FaxEncoding: scheme = 4; strip = Fax.Encode(samples, w, h, stride, 4); break;
                case TiffCompression.ModifiedHuffman: scheme = 2; strip = Fax.Encode(samples, w, h, stride, 2); break;
                case TiffCompression.JpegCompression:
                    scheme = 7; photometric = 6;
                    strip = JpegEncoder.Encode(page, 75);
                    break;
                case TiffCompression.Lzw: scheme = 5; strip = Lzw.Encode(samples, 8, true); break;
                case TiffCompression.PackBits: scheme = 32773; strip = PackBits(samples, stride); break;
                case TiffCompression.Deflate: scheme = 8; strip = Zlib(samples); break;
                default: scheme = 1; strip = samples; break;
            }
            uint offset = (uint)(start + bw.BaseStream.Position);
            bw.Write(strip);
            if ((bw.BaseStream.Position & 1) != 0) bw.Write((byte)0);

            List<Entry> entries = new List<Entry>();
            Action<int, int, uint[]> add = (tag, type, values) => entries.Add(new Entry { Tag = tag, Type = type, Values = values });
            uint[] bps = new uint[spp];
            for (int i = 0; i < spp; i++) bps[i] = (uint)bits;
            add(254, 4, new uint[] { 0 });
            add(256, 4, new[] { (uint)w });
            add(257, 4, new[] { (uint)h });
            add(258, 3, bps);
            add(259, 3, new[] { (uint)scheme });
            add(262, 3, new[] { (uint)photometric });
            add(273, 4, new[] { offset });
            add(277, 3, new[] { (uint)spp });
            add(278, 4, new[] { (uint)h });
            add(279, 4, new[] { (uint)strip.Length });
            add(282, 5, new[] { (uint)Math.Round(page.Resolution.X * 100), 100u });
            add(283, 5, new[] { (uint)Math.Round(page.Resolution.Y * 100), 100u });
            add(284, 3, new uint[] { 1 });
            if (scheme == 3) add(292, 4, new uint[] { 0 });
            if (scheme == 4) add(293, 4, new uint[] { 0 });
            add(296, 3, new uint[] { 2 });
            if (palette != null)
            {
                int n = 1 << bits;
                uint[] map = new uint[3 * n];
                for (int i = 0; i < palette.Length; i++)
                {
                    map[i] = (uint)((palette[i] >> 16) & 255) * 257;
                    map[n + i] = (uint)((palette[i] >> 8) & 255) * 257;
                    map[2 * n + i] = (uint)(palette[i] & 255) * 257;
                }
                add(320, 3, map);
            }
            if (spp == 4) add(338, 3, new uint[] { 2 });
            if (scheme == 7) add(530, 3, new uint[] { 2, 2 });

            uint ifd = (uint)(start + bw.BaseStream.Position);
            long extra = bw.BaseStream.Position + 2 + entries.Count * 12 + 4;
            List<byte> data = new List<byte>();
            bw.Write((short)entries.Count);
            foreach (Entry entry in entries)
            {
                int size = entry.Type == 3 ? 2 : entry.Type == 4 ? 4 : 8;
                int count = entry.Type == 5 ? entry.Values.Length / 2 : entry.Values.Length;
                bw.Write((short)entry.Tag); bw.Write((short)entry.Type); bw.Write(count);
                byte[] bytes = new byte[Math.Max(4, size * count)];
                for (int i = 0; i < entry.Values.Length; i++)
                {
                    if (entry.Type == 3) BitConverter.GetBytes((ushort)entry.Values[i]).CopyTo(bytes, i * 2);
                    else BitConverter.GetBytes(entry.Values[i]).CopyTo(bytes, i * 4);
                }
                if (bytes.Length == 4) bw.Write(bytes);
                else
                {
                    bw.Write((uint)(start + extra + data.Count));
                    data.AddRange(bytes);
                }
            }
            next = (int)(start + bw.BaseStream.Position);
            bw.Write(0);
            bw.Write(data.ToArray());
            return ifd;
        }

        private static byte[] PackBits(byte[] samples, int stride)
        {
            MemoryStream ms = new MemoryStream();
            for (int row = 0; row < samples.Length; row += stride)
            {
                int i = row, end = row + stride;
                while (i < end)
                {
                    int j = i + 1;
                    while (j < end && j - i < 128 && samples[j] == samples[i]) j++;
                    if (j - i >= 2)
                    {
                        ms.WriteByte((byte)(1 - (j - i)));
                        ms.WriteByte(samples[i]);
                    }
                    else
                    {
                        j = i + 1;
                        while (j < end && j - i < 128 && !(j + 1 < end && samples[j] == samples[j + 1])) j++;
                        ms.WriteByte((byte)(j - i - 1));
                        ms.Write(samples, i, j - i);
                    }
                    i = j;
                }
            }
            return ms.ToArray();
        }

        private static byte[] Zlib(byte[] samples)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x78); ms.WriteByte(0x9C);
            using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                ds.Write(samples, 0, samples.Length);
            uint a = 1, b = 0;
            foreach (byte s in samples) { a = (a + s) % 65521; b = (b + a) % 65521; }
            uint adler = (b << 16) | a;
            for (int i = 3; i >= 0; i--) ms.WriteByte((byte)(adler >> (8 * i)));
            return ms.ToArray();
        }

        // The offset of the last IFD's link in a little-endian TIFF, or -1.
        private static int LastLink(byte[] d)
        {
            if (d.Length < 8 || d[0] != 'I' || d[1] != 'I' || d[2] != 42) return -1;
            int link = 4;
            for (int guard = 0; guard < 100000; guard++)
            {
                uint ifd = BitConverter.ToUInt32(d, link);
                if (ifd == 0) return link;
                if (ifd + 2 > d.Length) return -1;
                link = (int)ifd + 2 + 12 * BitConverter.ToUInt16(d, (int)ifd);
                if (link + 4 > d.Length) return -1;
            }
            return -1;
        }

        // The logical pixel format of each page of a TIFF (either byte order), or null.
        internal static List<PixelFormat> PageFormats(byte[] d)
        {
            if (d.Length < 8 || !((d[0] == 'I' && d[1] == 'I') || (d[0] == 'M' && d[1] == 'M'))) return null;
            bool le = d[0] == 'I';
            Func<long, int, uint> read = (pos, n) =>
            {
                uint v = 0;
                for (int i = 0; i < n; i++)
                    v |= (uint)d[pos + i] << (8 * (le ? i : n - 1 - i));
                return v;
            };
            List<PixelFormat> formats = new List<PixelFormat>();
            try
            {
                uint ifd = read(4, 4);
                while (ifd != 0 && formats.Count < 100000)
                {
                    int count = (int)read(ifd, 2);
                    uint bits = 1, spp = 1, photometric = 1, extra = 0;
                    for (int i = 0; i < count; i++)
                    {
                        long p = ifd + 2 + 12 * i;
                        uint tag = read(p, 2), type = read(p + 2, 2), n = read(p + 4, 4);
                        uint first = type == 3 ? (n > 2 ? read(read(p + 8, 4), 2) : read(p + 8, 2)) : read(p + 8, 4);
                        if (tag == 258) bits = first;
                        else if (tag == 277) spp = first;
                        else if (tag == 262) photometric = first;
                        else if (tag == 338) extra = n;
                    }
                    formats.Add(FormatOf(bits, spp, photometric, extra));
                    ifd = read(ifd + 2 + 12 * count, 4);
                }
            }
            catch (IndexOutOfRangeException) { }
            return formats;
        }

        private static PixelFormat FormatOf(uint bits, uint spp, uint photometric, uint extra)
        {
            if (photometric == 5) return PixelFormat.Pixel32bppCmyk;
            if (photometric <= 1 && spp - extra <= 1)
            {
                if (bits == 1) return PixelFormat.Pixel1bppIndexed;
                if (extra > 0) return PixelFormat.Pixel16bppGrayscaleAlpha;
                return bits == 16 ? PixelFormat.Pixel16bppGrayscale : PixelFormat.Pixel8bppGrayscale;
            }
            if (photometric == 3) return bits <= 4 ? PixelFormat.Pixel4bppIndexed : PixelFormat.Pixel8bppIndexed;
            if (extra > 0) return bits == 16 ? PixelFormat.Pixel64bppBgra : PixelFormat.Pixel32bppBgra;
            return PixelFormat.Pixel24bppBgr;
        }
    }
}
