/*
 * A label bound to one ListLabelVo that shows its Label text and switches between an unselected
 * and a selected look. Becoming selected, by setting Selected or by a mouse press, restyles the
 * label and raises SelectedEvent; becoming unselected only restyles it, so owners hear only of new
 * selections.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Shop.View;
using System.Drawing;

namespace DorlaTo.Shop.Control
{
    public partial class ListLabel : Label
    {
        private ListLabelVo item;
        public ListLabelVo Data
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                FillUi(item);
            }
        }
        private bool selected = false;
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Assigning the current value does nothing, so there is no repaint and no repeated
                // event.
                if (selected == value)
                    return;
                selected = value;
                SelectUi();
                if (selected)
                {
                    OnSelected();
                }
            }
        }
        /// <summary>
        /// Selected labels use this dark grey as background with white text; unselected ones get a
        /// white background with the same grey as text colour.
        /// </summary>
        private System.Drawing.Color backgourndclr = System.Drawing.Color.FromArgb(85,85,85);
        private System.Drawing.Color forceclr = System.Drawing.Color.FromArgb(85, 85, 85);
        public event EventHandler<SelectedLabelEventArg> SelectedEvent;
        public ListLabel()
        {
            InitializeComponent();
            this.ForeColor = forceclr;
            this.MouseDown += new MouseEventHandler(ListLabel_MouseDown);
        }
        private void FillUi(ListLabelVo item)
        {
            this.Text = item.Label;
        }
        private void SelectUi()
        {
            if (selected)
            {
                this.BackColor = backgourndclr;
                this.ForeColor = Color.White;
            }
            else
            {
                this.BackColor = Color.White;
                this.ForeColor = forceclr;
            }
            // Refresh repaints at once, so the new colours show before any SelectedEvent handler
            // runs.
            this.Refresh();
        }
        private void OnSelected()
        {
            if (SelectedEvent != null)
            {
                SelectedEvent(this, new SelectedLabelEventArg(item));
            }
        }

        private void ListLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on a label that is already selected is ignored; otherwise it takes the same
            // steps as setting Selected to true.
            if (selected)
                return;
            selected = true;
            SelectUi();
            if (selected)
            {
                OnSelected();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    /// <summary>
    /// Carries the item of the label that became selected.
    /// </summary>
    public class SelectedLabelEventArg : EventArgs
    {
        private ListLabelVo vo;
        public ListLabelVo Data
        {
            get
            {
                return vo;
            }
        }
        public SelectedLabelEventArg(ListLabelVo vo)
        {
            this.vo = vo;
        }
    }
}
