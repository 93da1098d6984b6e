// Part of the imaging SDK replacement (see AtalaImage.cs): reads every page of an image file,
// through System.Drawing or, for PCX, TGA, WBMP and the metafiles the encoders write, own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Atalasoft.Imaging.Codec
{
    internal static class Decoder
    {
        internal static List<AtalaImage> ReadFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return Read(fs, Path.GetExtension(fileName));
        }

        internal static List<AtalaImage> Read(Stream stream)
        {
            return Read(stream, null);
        }

        private static List<AtalaImage> Read(Stream stream, string extension)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            byte[] d = ms.ToArray();
            string ext = (extension ?? "").TrimStart('.').ToLowerInvariant();
            AtalaImage own;
            try
            {
                if (d.Length > 128 && d[0] == 10 && d[1] <= 5 && d[2] == 1) own = RawDecoder.Pcx(d);
                else if (ext == "tga") own = RawDecoder.Tga(d);
                else if (ext == "wbmp" || ext == "wbm") own = RawDecoder.Wbmp(d);
                else own = RawDecoder.Metafile(d);
            }
            catch (Exception err)
            {
                throw new ImageReadException("Damaged image: " + err.Message);
            }
            if (own != null) return new List<AtalaImage> { own };

            List<AtalaImage> pages = new List<AtalaImage>();
            ms.Position = 0;
            try
            {
                using (Image image = Image.FromStream(ms))
                {
                    List<PixelFormat> tiff = image.RawFormat.Guid == ImageFormat.Tiff.Guid ? Tiff.PageFormats(d) : null;
                    PixelFormat format = FormatOf(image);
                    int count = 1;
                    try { count = image.GetFrameCount(FrameDimension.Page); } catch { }
                    for (int i = 0; i < count; i++)
                    {
                        if (count > 1) image.SelectActiveFrame(FrameDimension.Page, i);
                        pages.Add(new AtalaImage(image, tiff != null && i < tiff.Count ? tiff[i] : format));
                    }
                }
            }
            catch (Exception err) when (err is ArgumentException || err is OutOfMemoryException || err is System.Runtime.InteropServices.ExternalException)
            {
                try { own = RawDecoder.Wbmp(d) ?? RawDecoder.Tga(d); } catch { }
                if (own == null) throw new ImageReadException("Unreadable image: " + err.Message);
                pages.Add(own);
            }
            return pages;
        }

        // A 1 or 8 bit palette of greys only counts as grey, of black and white only as 1 bit; a
        // 1 bit palette with colours counts as 4 bit indexed.
        private static PixelFormat FormatOf(Image image)
        {
            PixelFormat format = AtalaImage.FormatOf(image.PixelFormat);
            bool one = format == PixelFormat.Pixel1bppIndexed;
            if (format != PixelFormat.Pixel8bppIndexed && !one) return format;
            try
            {
                bool bilevel = true;
                foreach (Color c in image.Palette.Entries)
                {
                    if (c.R != c.G || c.G != c.B) return one ? PixelFormat.Pixel4bppIndexed : format;
                    bilevel &= c.R == 0 || c.R == 255;
                }
                return bilevel ? PixelFormat.Pixel1bppIndexed : PixelFormat.Pixel8bppGrayscale;
            }
            catch (Exception) { return format; }
        }
    }

    public class ImageReadException : System.Exception
    {
        public ImageReadException(string message) : base(message) { }
    }
}
