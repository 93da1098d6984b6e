// Part of the imaging SDK replacement (see Imaging/AtalaImage.cs): writes images as the pages
// of a PDF, one image a page, through PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Atalasoft.Imaging.Codec.Pdf
{
    public enum PdfPageSizeMode { AutoSizePage, CustomSize }

    public enum PdfCompressionType { Auto, None, CcittGroup4, Jpeg, Deflate }

    // The document information: title, author, subject, keywords, creator, producer and dates.
    public class PdfMetadata
    {
        internal readonly string[] Texts;
        internal readonly DateTime Created, Modified;

        public PdfMetadata(string title, string author, string subject, string keywords, string creator, string producer, DateTime creationDate, DateTime modifiedDate)
        {
            Texts = new[] { title, author, subject, keywords, creator, producer };
            Created = creationDate;
            Modified = modifiedDate;
        }
    }

    // One frame of an image file (frameIndex -1: every frame) and how it is stored in the PDF.
    public class PdfImage
    {
        internal readonly string FileName;
        internal readonly int FrameIndex;
        internal readonly PdfCompressionType Compression;

        public PdfImage(string fileName, int frameIndex, PdfCompressionType compression)
        {
            FileName = fileName;
            FrameIndex = frameIndex;
            Compression = compression;
        }
    }

    public class PdfImageCollection
    {
        internal readonly List<PdfImage> Items = new List<PdfImage>();

        public void Add(PdfImage image)
        {
            Items.Add(image);
        }
    }

    public class PdfEncoder : ImageEncoder
    {
        private readonly int quality;
        private readonly PdfPageSizeMode sizeMode;
        private readonly Size pageSize;
        private readonly int margin;
        private readonly PdfMetadata metadata;

        // quality: the JPEG quality (1-100) of the pages; pageSize: in pixels at each image's
        // resolution (CustomSize); margin: in points around the image.
        public PdfEncoder(int quality, PdfPageSizeMode sizeMode, Size pageSize, int margin, PdfMetadata metadata)
        {
            this.quality = Math.Max(1, Math.Min(100, quality));
            this.sizeMode = sizeMode;
            this.pageSize = pageSize;
            this.margin = margin;
            this.metadata = metadata;
        }

        internal override bool MultiPage { get { return true; } }

        internal override void Write(Stream stream, IList<AtalaImage> pages)
        {
            List<KeyValuePair<AtalaImage, PdfCompressionType>> list = new List<KeyValuePair<AtalaImage, PdfCompressionType>>();
            foreach (AtalaImage page in pages) list.Add(new KeyValuePair<AtalaImage, PdfCompressionType>(page, PdfCompressionType.Auto));
            Write(stream, list, null);
        }

        public void Save(Stream stream, PdfImageCollection images, ProgressEventHandler progress)
        {
            List<KeyValuePair<AtalaImage, PdfCompressionType>> list = new List<KeyValuePair<AtalaImage, PdfCompressionType>>();
            foreach (PdfImage item in images.Items)
            {
                List<AtalaImage> frames = Decoder.ReadFile(item.FileName);
                for (int i = 0; i < frames.Count; i++)
                {
                    if (item.FrameIndex < 0 || item.FrameIndex == i) list.Add(new KeyValuePair<AtalaImage, PdfCompressionType>(frames[i], item.Compression));
                    else frames[i].Dispose();
                }
            }
            Write(stream, list, progress);
            foreach (KeyValuePair<AtalaImage, PdfCompressionType> p in list) p.Key.Dispose();
        }

        private void Write(Stream stream, List<KeyValuePair<AtalaImage, PdfCompressionType>> pages, ProgressEventHandler progress)
        {
            PdfDocument doc = new PdfDocument();
            if (metadata != null)
            {
                string[] t = metadata.Texts;
                doc.Info.Title = t[0] ?? ""; doc.Info.Author = t[1] ?? ""; doc.Info.Subject = t[2] ?? "";
                doc.Info.Keywords = t[3] ?? ""; doc.Info.Creator = t[4] ?? "";
                if (!string.IsNullOrEmpty(t[5])) doc.Info.Elements.SetString("/Producer", t[5]);
                doc.Info.CreationDate = metadata.Created;
                doc.Info.ModificationDate = metadata.Modified;
            }
            int done = 0;
            foreach (KeyValuePair<AtalaImage, PdfCompressionType> p in pages)
            {
                AtalaImage image = p.Key;
                double dx = image.Resolution.X > 0 ? image.Resolution.X : 96, dy = image.Resolution.Y > 0 ? image.Resolution.Y : 96;
                double iw = image.Width * 72 / dx, ih = image.Height * 72 / dy;
                double pw = iw + 2 * margin, ph = ih + 2 * margin;
                if (sizeMode == PdfPageSizeMode.CustomSize && pageSize.Width > 0 && pageSize.Height > 0)
                {
                    pw = pageSize.Width * 72 / dx;
                    ph = pageSize.Height * 72 / dy;
                    double scale = Math.Min((pw - 2 * margin) / iw, (ph - 2 * margin) / ih);
                    iw *= scale;
                    ih *= scale;
                }
                PdfPage page = doc.AddPage();
                page.Width = XUnit.FromPoint(pw);
                page.Height = XUnit.FromPoint(ph);
                using (MemoryStream data = new MemoryStream(Encode(image, p.Value, doc)))
                using (XImage x = XImage.FromStream(data))
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    g.DrawImage(x, (pw - iw) / 2, (ph - ih) / 2, iw, ih);
                done++;
                if (progress != null) progress(this, new ProgressEventArgs(done, pages.Count));
            }
            if (pages.Count == 0)
            {
                doc.AddPage();
                if (progress != null) progress(this, new ProgressEventArgs(1, 1));
            }
            doc.Save(stream, false);
        }

        // The image as JPEG (lossy, at the quality) or PNG (lossless, PDFsharp deflates it).
        private byte[] Encode(AtalaImage image, PdfCompressionType compression, PdfDocument doc)
        {
            bool bilevel = image.PixelFormat == PixelFormat.Pixel1bppIndexed;
            // Where the SDK writes a CCITT Group 4 stream, this stub only turns the image black
            // and white and then stores it as PNG, the same way as Deflate.
            if (compression == PdfCompressionType.CcittGroup4 && !bilevel)
            {
                image = image.GetChangedPixelFormat(PixelFormat.Pixel1bppIndexed);
                bilevel = true;
            }
            if (compression == PdfCompressionType.Jpeg || (compression == PdfCompressionType.Auto && !bilevel))
                return JpegEncoder.Encode(image, quality);
            // NoCompression is a PDFsharp option for the whole document, so one page asking for
            // None switches compression off for every page, including those already added.
            if (compression == PdfCompressionType.None) doc.Options.NoCompression = true;
            MemoryStream ms = new MemoryStream();
            Raster.SaveGdi(image, ms, System.Drawing.Imaging.ImageFormat.Png, null);
            return ms.ToArray();
        }
    }
}
