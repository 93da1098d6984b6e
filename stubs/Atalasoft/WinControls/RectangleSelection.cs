// Part of the replacement for the imaging SDK: a rubber-band rectangle drawn with the mouse on a
// viewer, kept in image coordinates; it can be moved and resized by its edges.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Atalasoft.Imaging.Drawing;

namespace Atalasoft.Imaging.WinControls
{
    public class SelectionPen
    {
        internal Color color = Color.Black;
        internal int[] dashPattern;
        internal LineStyle? lineStyle;

        internal SelectionPen() { }

        public Color Color { set { color = value; } }
        public int[] CustomDashPattern { set { dashPattern = value; } }
        public LineStyle LineStyle { set { lineStyle = value; } }
    }

    public class RectangleSelection
    {
        private const int Left = 1, Top = 2, Right = 4, Bottom = 8, Move = 16, New = 32;
        private readonly SelectionPen pen = new SelectionPen();
        private readonly Timer timer = new Timer { Interval = 150 };
        private WorkspaceViewer parent;
        private Rectangle bounds;
        private bool active, animated, inverted, persist = true;
        private float aspectRatio, dashOffset;
        private Color background = Color.Transparent;
        private int drag;
        private PointF anchor;
        private Rectangle startBounds;
        private Cursor cursor = Cursors.Cross, moveCursor = Cursors.SizeAll, nesw = Cursors.SizeNESW, ns = Cursors.SizeNS,
            nwse = Cursors.SizeNWSE, we = Cursors.SizeWE;
        internal MouseButtons activeButtons = MouseButtons.Left;

        public RectangleSelection()
        {
            timer.Tick += delegate
            {
                dashOffset = (dashOffset + 1) % 64;
                if (parent == null) return;
                if (parent.IsDisposed) { timer.Stop(); return; }
                Rectangle r = Rectangle.Round(parent.ToScreen(bounds));
                using (Region edge = new Region(Rectangle.Inflate(r, 2, 2)))
                {
                    edge.Exclude(Rectangle.Inflate(r, -2, -2));
                    parent.Invalidate(edge);
                }
            };
        }

        public bool Active
        {
            get { return active; }
            set { active = value; UpdateTimer(); Invalidate(); }
        }

        public Rectangle Bounds { get { return bounds; } }

        public Region GetRegion()
        {
            return new Region(bounds);
        }

        public void Cancel()
        {
            bounds = Rectangle.Empty;
            drag = 0;
            UpdateTimer();
            Invalidate();
        }

        public WorkspaceViewer Parent { set { parent = value; Invalidate(); } }
        public MouseButtons ActiveButtons { set { activeButtons = value; } }
        public bool Animated { set { animated = value; UpdateTimer(); } }
        public float AspectRatio { set { aspectRatio = value; } }
        public Color BackgroundColor { set { background = value; Invalidate(); } }
        public bool Inverted { set { inverted = value; Invalidate(); } }
        public bool Persist { set { persist = value; } }
        public SelectionPen Pen { get { return pen; } }
        public Cursor Cursor { set { cursor = value; } }
        public Cursor MoveCursor { set { moveCursor = value; } }
        public Cursor SelectionNESWCursor { set { nesw = value; } }
        public Cursor SelectionNSCursor { set { ns = value; } }
        public Cursor SelectionNWSECursor { set { nwse = value; } }
        public Cursor SelectionWECursor { set { we = value; } }

        private void UpdateTimer()
        {
            timer.Enabled = animated && active && parent != null && !bounds.IsEmpty;
        }

        private void Invalidate()
        {
            if (parent != null) parent.Invalidate();
        }

        // The page changed: a selection that does not persist goes, one that does stays inside it.
        internal void ImageChanged()
        {
            if (!persist || parent == null || parent.Image == null) { Cancel(); return; }
            bounds = Rectangle.Intersect(bounds, new Rectangle(Point.Empty, parent.Image.Size));
            if (bounds.Width <= 0 || bounds.Height <= 0) Cancel();
        }

        private int HitTest(WorkspaceViewer v, Point p)
        {
            if (bounds.IsEmpty) return 0;
            RectangleF r = v.ToScreen(bounds);
            const float t = 4;
            if (p.X < r.Left - t || p.X > r.Right + t || p.Y < r.Top - t || p.Y > r.Bottom + t) return 0;
            int hit = 0;
            if (Math.Abs(p.X - r.Left) <= t) hit |= Left;
            else if (Math.Abs(p.X - r.Right) <= t) hit |= Right;
            if (Math.Abs(p.Y - r.Top) <= t) hit |= Top;
            else if (Math.Abs(p.Y - r.Bottom) <= t) hit |= Bottom;
            return hit != 0 ? hit : r.Contains(p) ? Move : 0;
        }

        internal void MouseDown(WorkspaceViewer v, Point p)
        {
            parent = v;
            drag = HitTest(v, p);
            PointF ip = Clamp(v, v.ToImage(p));
            if (drag == 0)
            {
                drag = New;
                bounds = new Rectangle(Point.Round(ip), Size.Empty);
            }
            anchor = ip;
            startBounds = bounds;
        }

        internal bool MouseMove(WorkspaceViewer v, Point p, MouseButtons buttons)
        {
            if (drag == 0 || (buttons & activeButtons) == 0)
            {
                drag = 0;
                int hit = HitTest(v, p);
                v.Cursor = hit == Move ? moveCursor : hit == (Left | Top) || hit == (Right | Bottom) ? nwse
                    : hit == (Right | Top) || hit == (Left | Bottom) ? nesw : hit == Left || hit == Right ? we
                    : hit == Top || hit == Bottom ? ns : cursor;
                return true;
            }
            PointF ip = Clamp(v, v.ToImage(p));
            int dx = (int)Math.Round(ip.X - anchor.X), dy = (int)Math.Round(ip.Y - anchor.Y);
            Rectangle b = startBounds;
            if (drag == New)
            {
                float w = ip.X - anchor.X, h = ip.Y - anchor.Y;
                if (aspectRatio > 0) h = Math.Sign(h == 0 ? 1 : h) * Math.Abs(w) / aspectRatio;
                b = Rectangle.Round(RectangleF.FromLTRB(Math.Min(anchor.X, anchor.X + w), Math.Min(anchor.Y, anchor.Y + h),
                    Math.Max(anchor.X, anchor.X + w), Math.Max(anchor.Y, anchor.Y + h)));
            }
            else if (drag == Move)
            {
                Size img = v.Image.Size;
                b.X = Math.Max(0, Math.Min(b.X + dx, img.Width - b.Width));
                b.Y = Math.Max(0, Math.Min(b.Y + dy, img.Height - b.Height));
            }
            else
            {
                int l = b.Left, t = b.Top, r = b.Right, btm = b.Bottom;
                if ((drag & Left) != 0) l += dx;
                if ((drag & Right) != 0) r += dx;
                if ((drag & Top) != 0) t += dy;
                if ((drag & Bottom) != 0) btm += dy;
                b = Rectangle.FromLTRB(Math.Min(l, r), Math.Min(t, btm), Math.Max(l, r), Math.Max(t, btm));
            }
            bounds = Rectangle.Intersect(b, new Rectangle(Point.Empty, v.Image.Size));
            v.Invalidate();
            return true;
        }

        internal bool MouseUp(WorkspaceViewer v)
        {
            if (drag == 0) return false;
            drag = 0;
            if (bounds.Width == 0 || bounds.Height == 0) bounds = Rectangle.Empty;
            UpdateTimer();
            v.Invalidate();
            return true;
        }

        private static PointF Clamp(WorkspaceViewer v, PointF p)
        {
            Size s = v.Image.Size;
            return new PointF(Math.Max(0, Math.Min(p.X, s.Width)), Math.Max(0, Math.Min(p.Y, s.Height)));
        }

        internal void Paint(Graphics g, WorkspaceViewer v, Size image)
        {
            if (!active || bounds.IsEmpty) return;
            RectangleF r = v.ToScreen(bounds);
            if (inverted)
                using (Region outside = new Region(v.ToScreen(new RectangleF(PointF.Empty, image))))
                using (SolidBrush shade = new SolidBrush(Color.FromArgb(96, Color.Black)))
                {
                    outside.Exclude(r);
                    g.FillRegion(shade, outside);
                }
            else if (background.A > 0)
                using (SolidBrush b = new SolidBrush(Color.FromArgb(Math.Min((int)background.A, 96), background)))
                    g.FillRectangle(b, r);
            using (Pen p = new Pen(pen.color))
            {
                if (pen.lineStyle == LineStyle.CustomDash && pen.dashPattern != null && pen.dashPattern.Length > 0)
                {
                    p.DashPattern = Array.ConvertAll(pen.dashPattern, d => (float)Math.Max(1, d));
                    p.DashOffset = dashOffset;
                }
                else if (animated)
                {
                    p.DashStyle = DashStyle.Dash;
                    p.DashOffset = dashOffset;
                }
                g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
            }
        }
    }
}
