// Part of the replacement for the imaging SDK: a control that shows the current page of an
// ImageCollection with zoom, scroll bars, fit modes, mouse tools, a rectangle selection and undo.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;

namespace Atalasoft.Imaging.WinControls
{
    public enum AutoZoomMode { None, BestFitShrinkOnly, BestFit, FitToWidth, FitToHeight }

    public enum AntialiasDisplayMode { None, ScaleToGray, Full }

    public enum MouseToolType { None, Magnifier, Zoom, Pan, ZoomArea }

    // A colour-management profile; the viewers only accept none.
    public sealed class ColorProfile
    {
        private ColorProfile() { }
    }

    public class Magnifier
    {
        internal Color backColor = Color.White, borderColor = Color.Black;
        internal Size size = new Size(100, 100);
        internal double zoom = 2;
        private readonly Control owner;

        internal Magnifier(Control owner) { this.owner = owner; }

        public Color BackColor { set { backColor = value; owner.Invalidate(); } }
        public Color BorderColor { set { borderColor = value; owner.Invalidate(); } }
        public Size Size { set { size = value; owner.Invalidate(); } }
        public double Zoom { set { if (value > 0) zoom = value; owner.Invalidate(); } }
    }

    // Keeps copies of the image from before each change, so changes can be undone and redone.
    public class UndoManager
    {
        private class Step
        {
            public string Description;
            public AtalaImage Image;
            public int Page;
        }

        private readonly WorkspaceViewer viewer;
        private readonly List<Step> undo = new List<Step>(), redo = new List<Step>();
        private int levels = 5;

        internal UndoManager(WorkspaceViewer viewer) { this.viewer = viewer; }

        public int Levels
        {
            set
            {
                levels = Math.Max(0, value);
                while (undo.Count > levels) undo.RemoveAt(0);
            }
        }

        // Records the current page as it is now; copyImage=false keeps a reference only, for
        // callers that replace the image instead of changing its pixels.
        public void Add(string description, bool copyImage)
        {
            AtalaImage image = viewer.Image;
            if (image == null || levels == 0) return;
            undo.Add(new Step { Description = description, Image = copyImage ? (AtalaImage)image.Clone() : image, Page = viewer.Images.CurrentIndex });
            while (undo.Count > levels) undo.RemoveAt(0);
            redo.Clear();
        }

        public void Undo() { Swap(undo, redo); }

        public void Redo() { Swap(redo, undo); }

        private void Swap(List<Step> from, List<Step> to)
        {
            if (from.Count == 0) return;
            Step s = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            ImageCollection pages = viewer.Images;
            int page = Math.Min(s.Page, pages.Count - 1);
            if (page >= 0)
            {
                to.Add(new Step { Description = s.Description, Image = pages[page], Page = page });
                pages[page] = s.Image;
                pages.Current = s.Image;
            }
            else
                pages.Add(s.Image);
            viewer.RaiseNewImage();
            viewer.RaiseImageChanged();
        }

        internal void Clear()
        {
            undo.Clear();
            redo.Clear();
        }
    }

    public class WorkspaceViewer : Control
    {
        protected const int WM_CONTEXTMENU = 0x7B;
        private readonly ImageCollection images = new ImageCollection();
        private readonly HScrollBar hBar = new HScrollBar();
        private readonly VScrollBar vBar = new VScrollBar();
        private readonly Magnifier magnifier;
        private readonly UndoManager undos;
        private double zoom = 1;
        private AutoZoomMode autoZoom = AutoZoomMode.None;
        private AntialiasDisplayMode antialias = AntialiasDisplayMode.None;
        private MouseToolType mouseTool = MouseToolType.None;
        private RectangleSelection selection;
        private bool centered, layingOut;
        private Point offset, dragStart, dragNow;
        private bool dragging, suppressMenu;
        private Point? loupe;
        private Size view;
        internal Cursor ToolCursor = Cursors.Default;

        public event EventHandler ImageChanged;
        public event EventHandler ZoomChanged;
        public event ImageEventHandler NewImage;
        public event ImageFileIOEventHandler ImageStreamCompleted;
        public event ProgressEventHandler Progress;

        public WorkspaceViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            magnifier = new Magnifier(this);
            undos = new UndoManager(this);
            AllowDrop = true;
            hBar.Visible = vBar.Visible = false;
            hBar.Scroll += delegate { offset.X = hBar.Value; Invalidate(); };
            vBar.Scroll += delegate { offset.Y = vBar.Value; Invalidate(); };
            Controls.Add(hBar);
            Controls.Add(vBar);
            images.Changed += delegate
            {
                OnPagesChanged();
                if (images.Count == 0) RaiseNewImage();
            };
        }

        public AtalaImage Image
        {
            get { return images.Current; }
            set
            {
                if (value == null) images.Clear();
                else if (IndexOf(value) >= 0) images.Current = value;
                else if (images.Count == 0) images.Add(value);
                else images.Replace(value);
                if (NewImage != null) NewImage(this, new ImageEventArgs());
                RaiseImageChanged();
            }
        }

        public ImageCollection Images { get { return images; } }

        public UndoManager Undos { get { return undos; } }

        public int UndoLevels { set { undos.Levels = value; } }

        public Magnifier Magnifier { get { return magnifier; } }

        /// <summary>
        /// The profile given here is dropped: this stub does no colour management, unlike the SDK's
        /// viewer, which uses a display profile to correct the colours it shows.
        /// </summary>
        public ColorProfile DisplayProfile { set { } }

        /// <summary>
        /// The output profile is ignored in the same way, where the SDK's viewer takes it into its
        /// colour conversion.
        /// </summary>
        public ColorProfile OutputProfile { set { } }

        public bool Centered { set { centered = value; UpdateLayout(); } }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                autoZoom = AutoZoomMode.None;
                SetZoom(value);
            }
        }

        public AutoZoomMode AutoZoom { set { autoZoom = value; UpdateLayout(); } }

        public AntialiasDisplayMode AntialiasDisplay { set { antialias = value; Invalidate(); } }

        public MouseToolType MouseTool
        {
            set
            {
                mouseTool = value;
                dragging = false;
                loupe = null;
                Cursor = ToolCursor = value == MouseToolType.Pan ? Cursors.Hand : value == MouseToolType.None ? Cursors.Default : Cursors.Cross;
                Invalidate();
            }
        }

        // The top-left of the view relative to the image's, in screen pixels: zero or negative.
        public Point ScrollPosition
        {
            get { return new Point(-offset.X, -offset.Y); }
            set
            {
                offset = new Point(-value.X, -value.Y);
                UpdateLayout();
            }
        }

        // The size of the zoomed image; it follows from the image and the zoom.
        public Size ScrollSize
        {
            get { return ScaledSize; }
            set { }
        }

        public RectangleSelection Selection
        {
            get { return selection; }
            set
            {
                selection = value;
                if (value != null) value.Parent = this;
                Invalidate();
            }
        }

        public void Open(string fileName)
        {
            List<AtalaImage> pages = Decoder.ReadFile(fileName);
            undos.Clear();
            images.Clear();
            for (int i = 0; i < pages.Count; i++)
            {
                images.Add(pages[i]);
                OnProgress(i + 1, pages.Count);
            }
            if (NewImage != null) NewImage(this, new ImageEventArgs());
            if (ImageStreamCompleted != null) ImageStreamCompleted(this, new ImageStreamEventArgs());
        }

        public void Save(string fileName, ImageEncoder encoder)
        {
            int count = encoder.PageCount(images);
            OnProgress(0, count);
            encoder.WriteFile(fileName, images);
            OnProgress(count, count);
        }

        public void Save(string fileName, ImageType type)
        {
            Save(fileName, ImageEncoder.For(type));
        }

        public void ApplyCommand(ImageCommand command)
        {
            images.Replace(command.ApplyToImage(Image));
            RaiseImageChanged();
        }

        public void ApplyCommand(ImageCommand command, string undoName)
        {
            undos.Add(undoName, true);
            ApplyCommand(command);
        }

        internal void RaiseNewImage()
        {
            if (NewImage != null) NewImage(this, new ImageEventArgs());
        }

        internal void RaiseImageChanged()
        {
            Invalidate();
            if (ImageChanged != null) ImageChanged(this, EventArgs.Empty);
        }

        private void OnProgress(int current, int total)
        {
            if (Progress != null) Progress(this, new ProgressEventArgs(current, total));
        }

        private int IndexOf(AtalaImage image)
        {
            for (int i = 0; i < images.Count; i++)
                if (images[i] == image) return i;
            return -1;
        }

        internal virtual void OnPagesChanged()
        {
            if (selection != null)
                selection.ImageChanged();
            UpdateLayout();
        }

        private void SetZoom(double value)
        {
            if (value <= 0 || double.IsNaN(value) || double.IsInfinity(value)) return;
            bool changed = value != zoom;
            zoom = value;
            UpdateLayout();
            if (changed && ZoomChanged != null) ZoomChanged(this, EventArgs.Empty);
        }

        private Size ScaledSize
        {
            get
            {
                AtalaImage img = Image;
                return img == null ? Size.Empty : new Size((int)Math.Round(img.Width * zoom), (int)Math.Round(img.Height * zoom));
            }
        }

        // Fits the zoom to the fit mode, then places the scroll bars and keeps the offset in range.
        internal void UpdateLayout()
        {
            if (layingOut) return;
            layingOut = true;
            try
            {
                AtalaImage img = Image;
                Size client = ClientSize;
                if (img != null && autoZoom != AutoZoomMode.None && client.Width > 0 && client.Height > 0)
                {
                    double fw = (double)client.Width / img.Width, fh = (double)client.Height / img.Height;
                    double z = zoom;
                    switch (autoZoom)
                    {
                        case AutoZoomMode.BestFit: z = Math.Min(fw, fh); break;
                        case AutoZoomMode.BestFitShrinkOnly: z = Math.Min(1, Math.Min(fw, fh)); break;
                        case AutoZoomMode.FitToWidth:
                            z = fw;
                            if (img.Height * z > client.Height) z = (double)(client.Width - vBar.Width) / img.Width;
                            break;
                        case AutoZoomMode.FitToHeight:
                            z = fh;
                            if (img.Width * z > client.Width) z = (double)(client.Height - hBar.Height) / img.Height;
                            break;
                    }
                    if (z > 0 && z != zoom)
                    {
                        zoom = z;
                        if (ZoomChanged != null) ZoomChanged(this, EventArgs.Empty);
                    }
                }
                Size s = ScaledSize;
                int w = client.Width, h = client.Height;
                bool hs = s.Width > w, vs = s.Height > h;
                if (hs) h -= hBar.Height;
                if (vs) w -= vBar.Width;
                if (!hs && s.Width > w) { hs = true; h -= hBar.Height; }
                if (!vs && s.Height > h) { vs = true; w -= vBar.Width; }
                view = new Size(Math.Max(w, 0), Math.Max(h, 0));
                offset.X = hs ? Math.Max(0, Math.Min(offset.X, s.Width - view.Width)) : 0;
                offset.Y = vs ? Math.Max(0, Math.Min(offset.Y, s.Height - view.Height)) : 0;
                SetBar(hBar, hs, s.Width, view.Width, offset.X, new Rectangle(0, client.Height - hBar.Height, view.Width, hBar.Height));
                SetBar(vBar, vs, s.Height, view.Height, offset.Y, new Rectangle(client.Width - vBar.Width, 0, vBar.Width, view.Height));
            }
            finally
            {
                layingOut = false;
            }
            Invalidate();
        }

        private static void SetBar(ScrollBar bar, bool show, int total, int page, int value, Rectangle bounds)
        {
            bar.Visible = show;
            if (!show) return;
            bar.Bounds = bounds;
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, total - 1);
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = Math.Max(1, page / 10);
            bar.Value = Math.Min(value, bar.Maximum);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        // Where image pixel (0,0) is drawn in the control.
        private PointF Origin
        {
            get
            {
                Size s = ScaledSize;
                float x = -offset.X, y = -offset.Y;
                if (centered && s.Width < view.Width) x = (view.Width - s.Width) / 2;
                if (centered && s.Height < view.Height) y = (view.Height - s.Height) / 2;
                return new PointF(x, y);
            }
        }

        internal PointF ToImage(Point p)
        {
            PointF o = Origin;
            return new PointF((float)((p.X - o.X) / zoom), (float)((p.Y - o.Y) / zoom));
        }

        internal RectangleF ToScreen(RectangleF r)
        {
            PointF o = Origin;
            return new RectangleF((float)(o.X + r.X * zoom), (float)(o.Y + r.Y * zoom), (float)(r.Width * zoom), (float)(r.Height * zoom));
        }

        // The image point shown at the top-left of the view.
        internal PointF VisibleOrigin
        {
            get
            {
                PointF p = ToImage(Point.Empty);
                return new PointF(Math.Max(0, p.X), Math.Max(0, p.Y));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            AtalaImage img = Image;
            if (img == null) { base.OnPaint(e); return; }
            g.SetClip(new Rectangle(Point.Empty, view));
            GraphicsState state = g.Save();
            PointF o = Origin;
            g.TranslateTransform(o.X, o.Y);
            g.ScaleTransform((float)zoom, (float)zoom);
            g.InterpolationMode = antialias == AntialiasDisplayMode.Full ? InterpolationMode.Bicubic
                : antialias == AntialiasDisplayMode.ScaleToGray && zoom < 1 ? InterpolationMode.Bilinear
                : InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(img.Bitmap, 0, 0, img.Width, img.Height);
            g.PixelOffsetMode = PixelOffsetMode.Default;
            g.InterpolationMode = InterpolationMode.Default;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PaintAnnotations(g);
            g.Restore(state);
            PaintDecorations(g);
            if (selection != null) selection.Paint(g, this, img.Size);
            if (dragging && mouseTool == MouseToolType.ZoomArea)
                using (Pen p = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(p, Rectangle.FromLTRB(Math.Min(dragStart.X, dragNow.X), Math.Min(dragStart.Y, dragNow.Y),
                        Math.Max(dragStart.X, dragNow.X), Math.Max(dragStart.Y, dragNow.Y)));
            if (loupe.HasValue) PaintLoupe(g, img, loupe.Value);
            base.OnPaint(e);
        }

        internal virtual void PaintAnnotations(Graphics g) { }

        internal virtual void PaintDecorations(Graphics g) { }

        private void PaintLoupe(Graphics g, AtalaImage img, Point at)
        {
            Size sz = magnifier.size;
            Rectangle box = new Rectangle(at.X - sz.Width / 2, at.Y - sz.Height / 2, sz.Width, sz.Height);
            PointF c = ToImage(at);
            using (SolidBrush b = new SolidBrush(magnifier.backColor))
                g.FillRectangle(b, box);
            GraphicsState state = g.Save();
            g.SetClip(box);
            g.TranslateTransform(at.X, at.Y);
            g.ScaleTransform((float)magnifier.zoom, (float)magnifier.zoom);
            g.TranslateTransform(-c.X, -c.Y);
            g.InterpolationMode = magnifier.zoom >= 1 ? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(img.Bitmap, 0, 0, img.Width, img.Height);
            g.Restore(state);
            using (Pen p = new Pen(magnifier.borderColor))
                g.DrawRectangle(p, box);
        }

        // Annotation handling of the derived viewer; true when the mouse event was used.
        internal virtual bool AnnotationMouse(MouseEventArgs e, int phase) { return false; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (AnnotationMouse(e, 0) || Image == null) return;
            if (selection != null && selection.Active && (e.Button & selection.activeButtons) != 0)
            {
                selection.MouseDown(this, e.Location);
                return;
            }
            dragStart = dragNow = e.Location;
            switch (mouseTool)
            {
                case MouseToolType.Zoom:
                    if (e.Button == MouseButtons.Right) suppressMenu = true;
                    if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                        ZoomAt(e.Button == MouseButtons.Left ? zoom * 2 : zoom / 2, e.Location);
                    break;
                case MouseToolType.Pan:
                case MouseToolType.ZoomArea:
                    dragging = e.Button == MouseButtons.Left;
                    break;
                case MouseToolType.Magnifier:
                    loupe = e.Location;
                    Invalidate();
                    break;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (AnnotationMouse(e, 1) || Image == null) return;
            if (selection != null && selection.Active && selection.MouseMove(this, e.Location, e.Button))
                return;
            Point last = dragNow;
            dragNow = e.Location;
            if (dragging && mouseTool == MouseToolType.Pan)
            {
                offset.X -= e.X - last.X;
                offset.Y -= e.Y - last.Y;
                UpdateLayout();
            }
            else if (dragging)
                Invalidate();
            else if (mouseTool == MouseToolType.Magnifier)
            {
                loupe = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (AnnotationMouse(e, 2)) return;
            if (selection != null && selection.Active && selection.MouseUp(this))
                return;
            if (dragging && mouseTool == MouseToolType.ZoomArea)
            {
                dragging = false;
                PointF a = ToImage(dragStart), b = ToImage(e.Location);
                RectangleF r = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
                if (r.Width * zoom >= 4 && r.Height * zoom >= 4)
                {
                    ZoomAt(Math.Min(ClientSize.Width / r.Width, ClientSize.Height / r.Height), Point.Empty);
                    offset = new Point((int)((r.X + r.Width / 2) * zoom - view.Width / 2), (int)((r.Y + r.Height / 2) * zoom - view.Height / 2));
                    UpdateLayout();
                }
                Invalidate();
            }
            dragging = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (loupe.HasValue) { loupe = null; Invalidate(); }
        }

        // Zooms so that the image point under the given control point stays there.
        private void ZoomAt(double z, Point at)
        {
            PointF p = ToImage(at);
            autoZoom = AutoZoomMode.None;
            SetZoom(z);
            offset = new Point((int)(p.X * zoom - at.X), (int)(p.Y * zoom - at.Y));
            UpdateLayout();
        }

        // Arrow keys are dialog keys here, as in any plain control: the form's keys use them and
        // they do not come again as KeyDown.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || base.ProcessDialogKey(keyData);
        }

        // Drops the control's own context menu after a right click that was used otherwise.
        internal void SuppressContextMenu() { suppressMenu = true; }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CONTEXTMENU && suppressMenu)
            {
                suppressMenu = false;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
