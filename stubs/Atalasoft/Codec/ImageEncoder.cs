// Part of the imaging SDK replacement (see AtalaImage.cs): the base of the file writers.
using System.Collections.Generic;
using System.IO;

namespace Atalasoft.Imaging.Codec
{
    public abstract class ImageEncoder
    {
        // Whether Write keeps every page; other encoders write the first one.
        internal virtual bool MultiPage { get { return false; } }

        internal abstract void Write(Stream stream, IList<AtalaImage> pages);

        // How many of a document's pages the encoder writes: all of them, or the current one.
        internal int PageCount(ImageCollection images)
        {
            return MultiPage ? images.Count : 1;
        }

        // Writes a document's pages to a file: all of them for a multi-page encoder, else the
        // current one.
        internal void WriteFile(string fileName, ImageCollection images)
        {
            List<AtalaImage> pages = new List<AtalaImage>();
            if (MultiPage)
                foreach (AtalaImage page in images) pages.Add(page);
            else
                pages.Add(images.Current);
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                Write(fs, pages);
        }

        // The encoder a file type gets when the caller names no encoder.
        internal static ImageEncoder For(ImageType type)
        {
            switch (type)
            {
                case ImageType.Bmp: return new BmpEncoder();
                case ImageType.Emf: return new EmfEncoder();
                case ImageType.Gif: return new GifEncoder(false);
                case ImageType.Pcx: return new PcxEncoder();
                case ImageType.Png: return new PngEncoder();
                case ImageType.Tga: return new TgaEncoder();
                case ImageType.Tiff: return new TiffEncoder(TiffCompression.Auto);
                case ImageType.Wbmp: return new WbmpEncoder();
                case ImageType.Wmf: return new WmfEncoder();
                default: return new JpegEncoder();
            }
        }

        public virtual void Save(Stream stream, AtalaImage image, ProgressEventHandler progress)
        {
            Write(stream, new[] { image });
            if (progress != null) progress(this, new ProgressEventArgs(1, 1));
        }
    }
}
