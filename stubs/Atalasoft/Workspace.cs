// Part of the imaging SDK replacement (see Imaging/AtalaImage.cs): the non-visual twin of the
// viewer: open a file, change its image, save it with an encoder.
using System.Collections.Generic;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;

namespace Atalasoft.Imaging
{
    public class Workspace
    {
        private readonly ImageCollection images = new ImageCollection();

        public ImageCollection Images { get { return images; } }

        // The current page.
        public AtalaImage Image
        {
            get { return images.Current; }
            set { images.Replace(value); }
        }

        public void Open(string fileName)
        {
            List<AtalaImage> pages = Decoder.ReadFile(fileName);
            images.Clear();
            foreach (AtalaImage page in pages) images.Add(page);
        }

        public void ApplyCommand(ImageCommand command)
        {
            Image = command.ApplyToImage(Image);
        }

        // Multi-page encoders get every page, the others the current one.
        public void Save(string fileName, ImageEncoder encoder)
        {
            encoder.WriteFile(fileName, images);
        }
    }
}
