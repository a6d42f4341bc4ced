// Stand-in for Microsoft.Samples.RegionBuilder (from the "shaped Windows Forms" sample code, not
// available as a package): a component that gives its form the outline of the CurvedPanels on it
// (those with AddToFormRegion). Only the members the project uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.Samples
{
    /// <summary>
    /// Sets ParentForm.Region to the union of the shapes of its CurvedPanels whose AddToFormRegion is
    /// set, and rebuilds it when the form or one of those panels changes size or shape.
    /// </summary>
    public class RegionBuilder : Component
    {
        private Form _parentForm;
        private bool _makeFormRegion;
        private readonly List<CurvedPanel> _panels = new List<CurvedPanel>();

        public RegionBuilder(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Whether the form's region is built at all.</summary>
        [DefaultValue(false)]
        public bool MakeFormRegion
        {
            get { return _makeFormRegion; }
            set { _makeFormRegion = value; BuildRegion(); }
        }

        /// <summary>The form whose region is built.</summary>
        [DefaultValue(null)]
        public Form ParentForm
        {
            get { return _parentForm; }
            set
            {
                if (_parentForm != null)
                {
                    _parentForm.Load -= Form_Changed;
                    _parentForm.Resize -= Form_Changed;
                }
                _parentForm = value;
                if (_parentForm != null)
                {
                    _parentForm.Load += Form_Changed;
                    _parentForm.Resize += Form_Changed;
                }
            }
        }

        private void Form_Changed(object sender, EventArgs e)
        {
            BuildRegion();
        }

        private void BuildRegion()
        {
            Form form = _parentForm;
            if (!_makeFormRegion || form == null || !form.IsHandleCreated || form.WindowState == FormWindowState.Minimized)
                return;

            List<CurvedPanel> panels = new List<CurvedPanel>();
            Collect(form, panels);
            foreach (CurvedPanel panel in panels)
            {
                if (!_panels.Contains(panel))
                {
                    _panels.Add(panel);
                    panel.ShapeChanged += Form_Changed;
                    panel.LocationChanged += Form_Changed;
                }
            }
            if (panels.Count == 0)
                return;

            // A region is given in window coordinates; the client area may start inside a border.
            Point client = form.PointToScreen(Point.Empty);
            Size border = new Size(client.X - form.Left, client.Y - form.Top);

            Region region = new Region(Rectangle.Empty);
            foreach (CurvedPanel panel in panels)
            {
                Point at = form.PointToClient(panel.PointToScreen(Point.Empty)) + border;
                using (GraphicsPath path = panel.CreateShapePath())
                using (Matrix move = new Matrix())
                {
                    move.Translate(at.X, at.Y);
                    path.Transform(move);
                    region.Union(path);
                }
            }
            Region old = form.Region;
            form.Region = region;
            if (old != null)
                old.Dispose();
        }

        private static void Collect(Control parent, List<CurvedPanel> panels)
        {
            foreach (Control child in parent.Controls)
            {
                CurvedPanel panel = child as CurvedPanel;
                if (panel != null && panel.AddToFormRegion)
                    panels.Add(panel);
                Collect(child, panels);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (CurvedPanel panel in _panels)
                {
                    panel.ShapeChanged -= Form_Changed;
                    panel.LocationChanged -= Form_Changed;
                }
                _panels.Clear();
                ParentForm = null;
            }
            base.Dispose(disposing);
        }
    }
}
