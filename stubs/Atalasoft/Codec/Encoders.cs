// Part of the imaging SDK replacement (see AtalaImage.cs): the BMP, JPEG, PNG, GIF and TIFF writers.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Atalasoft.Imaging.Metadata;

namespace Atalasoft.Imaging.Codec
{
    public enum ImageType { Bmp, Emf, Gif, Jpeg, Pcx, Png, Tga, Tiff, Wbmp, Wmf }

    public enum TiffCompression
    {
        NoCompression, Group3FaxEncoding, Group4FaxEncoding, ModifiedHuffman, JpegCompression,
        Lzw, PackBits, MacintoshPackBits = PackBits, Deflate, Auto
    }

    public class BmpEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            Raster.SaveGdi(pages[0], stream, ImageFormat.Bmp, null);
        }
    }

    public class PngEncoder : ImageEncoder
    {
        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            Raster.SaveGdi(pages[0], stream, ImageFormat.Png, null);
        }
    }

    public class JpegEncoder : ImageEncoder
    {
        private readonly int quality;

        public JpegEncoder() : this(80) { }

        public JpegEncoder(int quality)
        {
            this.quality = Math.Max(1, Math.Min(100, quality));
        }

        // Written into the file in place of the encoder's own APP markers.
        public JpegMarkerCollection AppMarkers { get; set; }

        internal static byte[] Encode(AtalaImage image, int quality)
        {
            EncoderParameters p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            MemoryStream ms = new MemoryStream();
            Raster.SaveGdi(image, ms, ImageFormat.Jpeg, p);
            return ms.ToArray();
        }

        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            byte[] jpeg = Encode(pages[0], quality);
            if (AppMarkers == null || AppMarkers.Count == 0) stream.Write(jpeg, 0, jpeg.Length);
            else WithMarkers(jpeg, stream);
        }

        // A copy of the file, its entropy-coded data untouched, with AppMarkers as its APP markers.
        public void CopyJpegWithNewMarkers(string sourceFile, string destFile)
        {
            byte[] jpeg = File.ReadAllBytes(sourceFile);
            using (FileStream fs = new FileStream(destFile, FileMode.Create, FileAccess.Write))
            {
                if (AppMarkers == null) fs.Write(jpeg, 0, jpeg.Length);
                else WithMarkers(jpeg, fs);
            }
        }

        // SOI, AppMarkers, then the file's segments but its own APP markers.
        private void WithMarkers(byte[] jpeg, Stream stream)
        {
            int pos = 2;
            stream.Write(jpeg, 0, 2);
            AppMarkers.WriteTo(stream);
            while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF && jpeg[pos + 1] != 0xDA)
            {
                int length = 2 + (jpeg[pos + 2] << 8 | jpeg[pos + 3]);
                if (jpeg[pos + 1] < 0xE0 || jpeg[pos + 1] > 0xEF) stream.Write(jpeg, pos, Math.Min(length, jpeg.Length - pos));
                pos += length;
            }
            if (pos < jpeg.Length) stream.Write(jpeg, pos, jpeg.Length - pos);
        }
    }

    public class GifEncoder : ImageEncoder
    {
        private readonly bool interlaced;

        public GifEncoder(bool interlaced)
        {
            this.interlaced = interlaced;
        }

        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            AtalaImage image = pages[0];
            int w = image.Width, h = image.Height;
            int[] px = Raster.Pixels(image.Bitmap);
            for (int i = 0; i < px.Length; i++)
                px[i] = ((px[i] >> 24) & 255) < 128 ? 0 : Raster.Opaque(px[i]);
            Layout layout = Raster.LayoutOf(image.PixelFormat);
            if (layout == Layout.Bilevel)
            {
                bool[] white = Raster.Bilevel(px);
                for (int i = 0; i < px.Length; i++)
                    if (px[i] != 0) px[i] = white[i] ? -1 : unchecked((int)0xFF000000);
            }
            else if (layout == Layout.Grey || image.PixelFormat == PixelFormat.Pixel16bppGrayscaleAlpha)
            {
                // 255 grey levels leave room for the transparent colour
                for (int i = 0; i < px.Length; i++)
                    if (px[i] != 0) px[i] = Raster.Opaque(Math.Min(254, Quantizer.Luma(px[i])) * 0x10101);
            }
            int[] palette;
            byte[] index;
            Raster.Index(px, w, h, 256, out palette, out index);
            int bits = 1;
            while ((1 << bits) < palette.Length) bits++;
            int transparent = Array.IndexOf(palette, 0);

            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write(new[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' });
            bw.Write((short)w); bw.Write((short)h);
            bw.Write((byte)(0xF0 | (bits - 1))); bw.Write((byte)0); bw.Write((byte)0);
            for (int i = 0; i < 1 << bits; i++)
            {
                int c = i < palette.Length ? palette[i] : 0;
                bw.Write((byte)(c >> 16)); bw.Write((byte)(c >> 8)); bw.Write((byte)c);
            }
            if (transparent >= 0)
                bw.Write(new byte[] { 0x21, 0xF9, 4, 1, 0, 0, (byte)transparent, 0 });
            bw.Write((byte)0x2C); bw.Write(0); bw.Write((short)w); bw.Write((short)h);
            bw.Write((byte)(interlaced ? 0x40 : 0));
            byte[] ordered = index;
            if (interlaced)
            {
                ordered = new byte[index.Length];
                int row = 0;
                foreach (int[] pass in new[] { new[] { 0, 8 }, new[] { 4, 8 }, new[] { 2, 4 }, new[] { 1, 2 } })
                    for (int y = pass[0]; y < h; y += pass[1])
                        Array.Copy(index, y * w, ordered, w * row++, w);
            }
            int root = Math.Max(2, bits);
            bw.Write((byte)root);
            byte[] data = Lzw.Encode(ordered, root, false);
            for (int i = 0; i < data.Length; i += 255)
            {
                int n = Math.Min(255, data.Length - i);
                bw.Write((byte)n);
                bw.Write(data, i, n);
            }
            bw.Write((byte)0); bw.Write((byte)0x3B);
            bw.Flush();
        }
    }

    public class TiffEncoder : ImageEncoder
    {
        private readonly TiffCompression compression;

        public TiffEncoder(TiffCompression compression)
        {
            this.compression = compression;
        }

        // True: the pages are added after those of the TIFF already in the stream.
        public bool Append { get; set; }

        internal override bool MultiPage { get { return true; } }

        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            Tiff.Write(stream, pages, compression, Append);
        }
    }

    // LZW as GIF (codes least significant bit first) and TIFF (most significant first, code
    // width grown one code early) use it.
    internal static class Lzw
    {
        internal static byte[] Encode(byte[] data, int rootBits, bool tiff)
        {
            int clear = 1 << rootBits, eoi = clear + 1, next = eoi + 1, size = rootBits + 1;
            int full = tiff ? 4094 : 4096, early = tiff ? 0 : 1;
            Dictionary<int, int> table = new Dictionary<int, int>();
            MemoryStream ms = new MemoryStream();
            long acc = 0;
            int accBits = 0;
            Action<int> put = code =>
            {
                if (tiff) acc = (acc << size) | (long)code;
                else acc |= (long)code << accBits;
                accBits += size;
                while (accBits >= 8)
                {
                    if (tiff) ms.WriteByte((byte)(acc >> (accBits - 8)));
                    else { ms.WriteByte((byte)acc); acc >>= 8; }
                    accBits -= 8;
                }
            };
            Action grow = () =>
            {
                if (next == full)
                {
                    put(clear);
                    table.Clear();
                    next = eoi + 1;
                    size = rootBits + 1;
                }
                else if (next == (1 << size) + early && size < 12) size++;
            };
            put(clear);
            if (data.Length > 0)
            {
                int w = data[0];
                for (int i = 1; i < data.Length; i++)
                {
                    int key = (w << 8) | data[i], k;
                    if (table.TryGetValue(key, out k)) { w = k; continue; }
                    put(w);
                    if (next < full) table[key] = next++;
                    grow();
                    w = data[i];
                }
                put(w);
                if (tiff) { next++; grow(); }
                else if (next == 1 << size && size < 12) size++;
            }
            put(eoi);
            if (accBits > 0) ms.WriteByte((byte)(tiff ? acc << (8 - accBits) : acc));
            return ms.ToArray();
        }
    }
}
