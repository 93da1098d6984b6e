// Part of the imaging SDK replacement (see Imaging/AtalaImage.cs): the APP markers (JFIF, EXIF,
// XMP, ...) of a JPEG file, so that they survive a re-save or a copy.
using System.Collections.Generic;
using System.IO;

namespace Atalasoft.Imaging.Metadata
{
    public class JpegMarkerCollection
    {
        // Each segment whole: FF, the marker, the length and the data.
        private readonly List<byte[]> segments = new List<byte[]>();

        public JpegMarkerCollection(string jpegFileName)
        {
            byte[] data = File.ReadAllBytes(jpegFileName);
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
                throw new Codec.ImageReadException("Not a JPEG file: " + jpegFileName);
            int pos = 2;
            while (pos + 4 <= data.Length && data[pos] == 0xFF)
            {
                int marker = data[pos + 1];
                if (marker == 0xFF) { pos++; continue; }
                if (marker == 0xDA || marker == 0xD9) break;
                int length = data[pos + 2] << 8 | data[pos + 3];
                if (pos + 2 + length > data.Length) break;
                if (marker >= 0xE0 && marker <= 0xEF)
                {
                    byte[] segment = new byte[2 + length];
                    System.Array.Copy(data, pos, segment, 0, segment.Length);
                    segments.Add(segment);
                }
                pos += 2 + length;
            }
        }

        internal int Count { get { return segments.Count; } }

        internal void WriteTo(Stream stream)
        {
            foreach (byte[] segment in segments)
                stream.Write(segment, 0, segment.Length);
        }
    }
}
