// Part of the replacement for the imaging SDK: annotations drawn over a page in image
// coordinates (text boxes, freehand strokes, pasted images) and the layers holding them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Atalasoft.Imaging.Annotate
{
    // Both modes let the user select, move and edit the annotations of the current page.
    public enum AnnotateInteractMode { Author, AddAnnotation }

    public abstract class Annotation
    {
        internal AnnotationCollection Layer;
        internal ContextMenu Menu;
        internal bool IsVisible = true, IsSelected;

        public ContextMenu ContextMenu { set { Menu = value; } }
        public bool Visible { set { IsVisible = value; Changed(); } }
        public bool Selected { set { IsSelected = value; Changed(); } }

        internal abstract RectangleF Bounds { get; }
        internal abstract void Draw(Graphics g);
        internal abstract void MoveBy(float dx, float dy);

        // Interactive creation: the first point pressed, then each point dragged through.
        internal virtual void CreateStart(PointF p) { MoveBy(p.X - Bounds.X, p.Y - Bounds.Y); }
        internal virtual void CreateMove(PointF p) { }

        internal virtual void Added(AnnotateViewer viewer) { }

        internal void Changed()
        {
            if (Layer != null && Layer.Viewer != null) Layer.Viewer.Invalidate();
        }
    }

    public class AnnotationCollection : IEnumerable
    {
        private readonly List<Annotation> items = new List<Annotation>();
        internal readonly AnnotateViewer Viewer;

        // A layer of the viewer owns its annotations; a collection without viewer is a plain list.
        internal AnnotationCollection(AnnotateViewer viewer) { Viewer = viewer; }

        public int Count { get { return items.Count; } }

        internal Annotation this[int index] { get { return items[index]; } }

        public void Add(Annotation annotation)
        {
            items.Add(annotation);
            if (Viewer == null) return;
            if (annotation.Layer != null && annotation.Layer != this) annotation.Layer.Remove(annotation);
            annotation.Layer = this;
            annotation.Added(Viewer);
            Viewer.Invalidate();
        }

        public void Remove(Annotation annotation)
        {
            if (!items.Remove(annotation) || Viewer == null) return;
            annotation.Layer = null;
            Viewer.Forget(annotation);
            Viewer.Invalidate();
        }

        public void Clear()
        {
            foreach (Annotation a in items.ToArray()) Remove(a);
            items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }

    public class TextAnnotation : Annotation
    {
        internal string Text;
        private readonly Font font;
        private readonly Brush brush;
        private PointF location;
        private SizeF size = new SizeF(200, 50);
        private bool canRotate, shadow;
        internal bool Editable;

        public TextAnnotation(string text, Font font, Brush brush)
        {
            Text = text ?? "";
            this.font = font;
            this.brush = brush;
        }

        // Kept for the caller; this viewer offers no rotation handle.
        public bool CanRotate { set { canRotate = value; } }
        public bool AllowEditing { set { Editable = value; } }
        public bool Shadow { set { shadow = value; Changed(); } }
        public PointF Location { set { location = value; Changed(); } }
        public SizeF Size { set { size = value; Changed(); } }

        internal override RectangleF Bounds { get { return new RectangleF(location, size); } }

        internal override void MoveBy(float dx, float dy)
        {
            location = new PointF(location.X + dx, location.Y + dy);
        }

        internal override void Draw(Graphics g)
        {
            RectangleF r = Bounds;
            if (shadow)
            {
                float d = Math.Max(1, font.SizeInPoints / 12);
                using (SolidBrush b = new SolidBrush(Color.FromArgb(128, Color.Gray)))
                    g.DrawString(Text, font, b, new RectangleF(r.X + d, r.Y + d, r.Width, r.Height));
            }
            g.DrawString(Text, font, brush, r);
        }
    }

    public class FreehandAnnotation : Annotation
    {
        private readonly Pen pen;
        private readonly List<PointF> points = new List<PointF>();
        private bool translucent;

        public FreehandAnnotation(Pen pen)
        {
            this.pen = pen;
        }

        public bool Translucent { set { translucent = value; Changed(); } }

        internal override RectangleF Bounds
        {
            get
            {
                if (points.Count == 0) return RectangleF.Empty;
                float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
                foreach (PointF p in points)
                {
                    l = Math.Min(l, p.X); t = Math.Min(t, p.Y); r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
                }
                RectangleF box = RectangleF.FromLTRB(l, t, r, b);
                box.Inflate(pen.Width / 2 + 1, pen.Width / 2 + 1);
                return box;
            }
        }

        internal override void MoveBy(float dx, float dy)
        {
            for (int i = 0; i < points.Count; i++) points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
        }

        internal override void CreateStart(PointF p)
        {
            points.Clear();
            points.Add(p);
        }

        internal override void CreateMove(PointF p)
        {
            if (points.Count == 0 || points[points.Count - 1] != p) points.Add(p);
        }

        internal override void Draw(Graphics g)
        {
            if (points.Count == 0) return;
            using (Pen p = (Pen)pen.Clone())
            {
                if (translucent) p.Color = Color.FromArgb(128, pen.Color);
                p.LineJoin = LineJoin.Round;
                p.StartCap = pen.EndCap;
                if (points.Count == 1)
                    using (SolidBrush b = new SolidBrush(p.Color))
                        g.FillEllipse(b, points[0].X - p.Width / 2, points[0].Y - p.Width / 2, p.Width, p.Width);
                else
                    g.DrawLines(p, points.ToArray());
            }
        }
    }

    public class EmbeddedImageAnnotation : Annotation
    {
        private readonly Bitmap image;
        private PointF location;
        private bool placed;

        public EmbeddedImageAnnotation(Bitmap image)
        {
            this.image = image;
        }

        internal override RectangleF Bounds { get { return new RectangleF(location, image.Size); } }

        internal override void MoveBy(float dx, float dy)
        {
            location = new PointF(location.X + dx, location.Y + dy);
            placed = true;
        }

        // A pasted image first appears at the top-left of what the viewer shows.
        internal override void Added(AnnotateViewer viewer)
        {
            if (!placed) location = viewer.VisibleOrigin;
            placed = true;
        }

        internal override void Draw(Graphics g)
        {
            g.DrawImage(image, Bounds);
        }
    }
}
