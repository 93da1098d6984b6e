// Part of the replacement for the imaging SDK: a ListView of large icons whose thumbnails are
// drawn from images by code (Items.Add, then Update(item, image)).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls
{
    public enum ThumbLoadMethod { Custom }

    public class ThumbnailView : ListView
    {
        private readonly ImageList thumbs = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(100, 100) };
        private Color highlightText = SystemColors.HighlightText;
        private string loadErrorMessage = "";
        private ThumbLoadMethod loadMethod;

        public ThumbnailView()
        {
            View = View.LargeIcon;
            LargeImageList = thumbs;
        }

        // Kept only: the list draws selected labels in the system's highlight colours.
        public Color HighlightTextColor { set { highlightText = value; } }
        public string LoadErrorMessage { set { loadErrorMessage = value ?? ""; } }
        public ThumbLoadMethod LoadMethod { set { loadMethod = value; } }

        public Size ThumbnailSize
        {
            set
            {
                thumbs.ImageSize = new Size(Math.Max(1, Math.Min(256, value.Width)), Math.Max(1, Math.Min(256, value.Height)));
                foreach (ListViewItem item in Items) item.ImageIndex = -1;
            }
        }

        // Draws the item's thumbnail from the image, shrunk to fit and centred; a null image
        // shows the load error message instead.
        public void Update(ListViewItem item, AtalaImage image)
        {
            Size size = thumbs.ImageSize;
            Bitmap thumb = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.Clear(Color.Transparent);
                if (image != null)
                {
                    double scale = Math.Min(1, Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height));
                    int w = Math.Max(1, (int)(image.Width * scale)), h = Math.Max(1, (int)(image.Height * scale));
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(image.Bitmap, new Rectangle((size.Width - w) / 2, (size.Height - h) / 2, w, h));
                }
                else
                    using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(loadErrorMessage, Font, Brushes.Red, new RectangleF(0, 0, size.Width, size.Height), f);
            }
            if (item.ImageIndex >= 0 && item.ImageIndex < thumbs.Images.Count)
                thumbs.Images[item.ImageIndex] = thumb;
            else
            {
                thumbs.Images.Add(thumb);
                item.ImageIndex = thumbs.Images.Count - 1;
            }
            Invalidate();
        }

        // Up and Down are the form's next / previous file keys: the list does not move its
        // selection as well.
        public override bool PreProcessMessage(ref Message msg)
        {
            Keys key = (Keys)msg.WParam.ToInt32();
            if (msg.Msg != 0x100 || (key != Keys.Up && key != Keys.Down))
                return base.PreProcessMessage(ref msg);
            ProcessCmdKey(ref msg, key | ModifierKeys);
            return true;
        }

        public new void Clear()
        {
            base.Clear();
            thumbs.Images.Clear();
        }
    }
}
