// Stand-in for Microsoft.Samples.CurvedPanel (from the "shaped Windows Forms" sample code, not
// available as a package): a panel drawn as a rounded rectangle, filled with a colour or an image,
// that can move its window and give its shape to a RegionBuilder. Only the members the project uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.Samples
{
    /// <summary>
    /// A panel drawn as a rounded rectangle (each corner its own radius) inside its margins.
    /// </summary>
    public class CurvedPanel : Panel
    {
        private int _upperLeft, _upperRight, _lowerLeft, _lowerRight;
        private int _topMargin, _bottomMargin, _rightMargin;
        private Color _fillColor = SystemColors.Control;
        private double _fillTransparency = 1d;
        private Image _fillImage;
        private Point _dragStart;
        private Point _formStart;
        private bool _dragging;

        /// <summary>Raised when the shape (radii, margins, size) changes, so a RegionBuilder can rebuild.</summary>
        internal event EventHandler ShapeChanged;

        public CurvedPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [DefaultValue(false)]
        public bool AddToFormRegion { get; set; }

        [DefaultValue(FormBehaviors.None)]
        public FormBehaviors FormBehavior { get; set; }

        public int UpperLeftCornerRadius { get { return _upperLeft; } set { _upperLeft = Math.Max(0, value); OnShapeChanged(); } }
        public int UpperRightCornerRadius { get { return _upperRight; } set { _upperRight = Math.Max(0, value); OnShapeChanged(); } }
        public int LowerLeftCornerRadius { get { return _lowerLeft; } set { _lowerLeft = Math.Max(0, value); OnShapeChanged(); } }
        public int LowerRightCornerRadius { get { return _lowerRight; } set { _lowerRight = Math.Max(0, value); OnShapeChanged(); } }

        public int TopMargin { get { return _topMargin; } set { _topMargin = Math.Max(0, value); OnShapeChanged(); } }
        public int BottomMargin { get { return _bottomMargin; } set { _bottomMargin = Math.Max(0, value); OnShapeChanged(); } }
        public int RightMargin { get { return _rightMargin; } set { _rightMargin = Math.Max(0, value); OnShapeChanged(); } }

        /// <summary>Colour the shape is filled with when there is no FillImage.</summary>
        public Color FillColor { get { return _fillColor; } set { _fillColor = value; Invalidate(); } }

        /// <summary>Opacity of the fill colour, 0 (clear) to 1 (solid).</summary>
        [DefaultValue(1d)]
        public double FillTransparency
        {
            get { return _fillTransparency; }
            set { _fillTransparency = Math.Max(0d, Math.Min(1d, value)); Invalidate(); }
        }

        /// <summary>Image stretched over the shape (replaces the fill colour).</summary>
        [DefaultValue(null)]
        public Image FillImage { get { return _fillImage; } set { _fillImage = value; Invalidate(); } }

        /// <summary>The shape's bounds inside the margins, in this panel's coordinates.</summary>
        internal Rectangle ShapeBounds
        {
            get { return new Rectangle(0, _topMargin, Math.Max(1, Width - _rightMargin), Math.Max(1, Height - _topMargin - _bottomMargin)); }
        }

        /// <summary>The rounded outline in this panel's coordinates; the caller disposes it.</summary>
        internal GraphicsPath CreateShapePath()
        {
            Rectangle r = ShapeBounds;
            GraphicsPath path = new GraphicsPath();
            int max = Math.Min(r.Width, r.Height) / 2;
            int ul = Math.Min(_upperLeft, max), ur = Math.Min(_upperRight, max), ll = Math.Min(_lowerLeft, max), lr = Math.Min(_lowerRight, max);

            if (ul > 0) path.AddArc(r.Left, r.Top, ul * 2, ul * 2, 180, 90); else path.AddLine(r.Left, r.Top, r.Left, r.Top);
            if (ur > 0) path.AddArc(r.Right - ur * 2, r.Top, ur * 2, ur * 2, 270, 90); else path.AddLine(r.Right, r.Top, r.Right, r.Top);
            if (lr > 0) path.AddArc(r.Right - lr * 2, r.Bottom - lr * 2, lr * 2, lr * 2, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if (ll > 0) path.AddArc(r.Left, r.Bottom - ll * 2, ll * 2, ll * 2, 90, 90); else path.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = CreateShapePath())
            {
                if (_fillImage != null)
                {
                    Region clip = g.Clip;
                    g.SetClip(path, CombineMode.Intersect);
                    g.DrawImage(_fillImage, ShapeBounds);
                    g.Clip = clip;
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)Math.Round(255 * _fillTransparency), _fillColor)))
                        g.FillPath(brush, path);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            OnShapeChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Form form = FindForm();
            if (FormBehavior == FormBehaviors.FormMove && e.Button == MouseButtons.Left && form != null)
            {
                _dragging = true;
                _dragStart = Control.MousePosition;
                _formStart = form.Location;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form form = FindForm();
            if (_dragging && form != null)
            {
                Point now = Control.MousePosition;
                form.Location = new Point(_formStart.X + now.X - _dragStart.X, _formStart.Y + now.Y - _dragStart.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
            Capture = false;
        }

        private void OnShapeChanged()
        {
            Invalidate();
            EventHandler handler = ShapeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
