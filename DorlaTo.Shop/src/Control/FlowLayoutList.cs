/*
 * A bordered list of selectable labels, one ListLabel per ListLabelVo in DataSource. Assigning
 * DataSource rebuilds the labels and marks the first item selected; a click on a label or a
 * SelectItem call clears the old label, records the new item and index, and raises
 * SelectedChanged. The panel's child order must match the list order, because a list index is used
 * directly as an index into panel.Controls. Items are matched by GetHashCode rather than by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorlaTo.Shop.View;
using System.Drawing;

namespace DorlaTo.Shop.Control
{
    public partial class FlowLayoutList : UserControl
    {

        private List<ListLabelVo> list = new List<ListLabelVo>();
        public List<ListLabelVo> DataSource
        {
            get
            {
                return list;
            }
            set
            {
                list = value;
                this.Refresh();
                // SelectDefault runs after Refresh because it reaches into the rebuilt labels;
                // with an empty list the previous selection fields stay as they were.
                SelectDefault();
            }
        }
        private ListLabelVo selecteditem;
        public ListLabelVo SelectedItem
        {
            get
            {
                return selecteditem;
            }
        }
        private Color boardclr = System.Drawing.Color.Black;
        public System.Drawing.Color BoardColor
        {
            get
            {
                return boardclr;
            }
            set
            {
                boardclr = value;
            }
        }
        private Color backgroundcllr = System.Drawing.Color.Wheat ;
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return backgroundcllr;
            }
            set
            {
                backgroundcllr = value;
            }
        }

        private bool islast = false;
        public bool IsLast
        {
            get
            {
                return islast;
            }
            set
            {
                islast = value;
            }
        }

        private int selecteditemIndex = -1;
        public int SelectedItemIndex
        {
            get
            {
                return selecteditemIndex;
            }
        }
        private Font _font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel);
        public event EventHandler<SelectedChangedArg> SelectedChanged;
        public FlowLayoutList()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Hides Control.Refresh: after the base repaint it drops all labels and adds a fresh one
        /// per item in list order, setting the panel height back to the value read before each add.
        /// </summary>
        public void Refresh()
        {
            base.Refresh();

            panel.SuspendLayout();
            this.panel.Controls.Clear();

            foreach (ListLabelVo item in list)
            {
                int height = this.panel.Height;
                ListLabel label = new ListLabel();
                label.SuspendLayout();
                label.Data = item;
               
                this.panel.Controls.Add(label);
                label.AutoSize = true;
                label.Font = _font;
                this.panel.Height = height;
 
                label.Margin = new Padding(2, 6, 0, 6);
                label.SelectedEvent += new EventHandler<SelectedLabelEventArg>(label_SelectedEvent);
                label.ResumeLayout(false);
            }
            
            panel.ResumeLayout(true);
        }
        public void SelectItem(ListLabelVo item)
        {

            if (list.Contains(item))
            {
                // Choosing the item that is already selected does nothing and raises no event.
                if (selecteditem.GetHashCode() == item.GetHashCode())
                    return;
                int index = list.FindIndex(delegate(ListLabelVo a)
                {
                    return a.GetHashCode() == selecteditem.GetHashCode();
                });
                (this.panel.Controls[index] as ListLabel).Selected = false;
                // selecteditem changes before the new label is marked, so that label's
                // SelectedEvent reaches label_SelectedEvent with the item already recorded and
                // returns early; SelectedChanged is then raised only once, below.
                selecteditem = item;
                selecteditemIndex = list.FindIndex(delegate(ListLabelVo a)
                {
                    return a.GetHashCode() == selecteditem.GetHashCode();
                });
                (this.panel.Controls[selecteditemIndex] as ListLabel).Selected = true;
                OnSelectedChanged();
            }
        }
        private void SelectDefault()
        {
            if (list.Count > 0)
            {
                // Marking the first label raises its SelectedEvent, but label_SelectedEvent finds
                // this item already recorded, so no SelectedChanged is raised for the default
                // choice.
                selecteditem = list[0];
                selecteditemIndex = 0;
                (this.panel.Controls[0] as ListLabel).Selected = true;
            }
        }
        private void OnSelectedChanged()
        {
            if (SelectedChanged != null)
            {
                SelectedChanged(this, new SelectedChangedArg(selecteditem,selecteditemIndex));
            }
        }
        /// <summary>
        /// base.OnPaint raises this control's own Paint handlers with the panel's graphics, so
        /// FlowLayoutList_Paint draws on the panel as well; the two lines here are the left and
        /// right borders.
        /// </summary>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(new System.Drawing.Pen(this.BoardColor, 1), new Point(0, 0), new Point(0, this.Height));
            e.Graphics.DrawLine(new System.Drawing.Pen(this.BoardColor, 1), new Point(this.Width - 1, 0), new Point(this.Width - 1, this.Height));
            // For the last list the panel is undocked and kept 2 pixels short, so the 2-pixel
            // bottom border drawn at Height - 1 is not covered.
            if (islast)
            {
                panel.Dock = DockStyle.None;
                panel.Width = this.Width;
                panel.Height = this.Height-2;
                panel.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                
            }
        }

        private void FlowLayoutList_Paint(object sender, PaintEventArgs e)
        {
            if (islast)
            {
                e.Graphics.DrawLine(new System.Drawing.Pen(this.boardclr, 2), new Point(0, this.Height - 1), new Point(this.Width - 1, this.Height - 1));
            }
        }


        /// <summary>
        /// The clicked label has already marked itself selected, so only the old label is cleared
        /// here before the new item and its index are recorded and SelectedChanged is raised.
        /// </summary>
        void label_SelectedEvent(object sender, SelectedLabelEventArg e)
        {
            if (list.Contains(e.Data))
            {
                if (selecteditem.GetHashCode() == e.Data.GetHashCode())
                    return;
                int index = list.FindIndex(delegate(ListLabelVo a)
                {
                    return a.GetHashCode() == selecteditem.GetHashCode();
                });
                (this.panel.Controls[index] as ListLabel).Selected = false;
                selecteditem = e.Data;
                selecteditemIndex = list.FindIndex(delegate(ListLabelVo a)
                {
                    return a.GetHashCode() == selecteditem.GetHashCode();
                });
                OnSelectedChanged();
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
    /// Carries the newly selected item and its list index to SelectedChanged handlers.
    /// </summary>
    public class SelectedChangedArg : EventArgs
    {
        private ListLabelVo vo;
        public ListLabelVo Data
        {
            get
            {
                return vo;
            }
        }
        private int index = -1;
        public int SelectedItemIndex
        {
            get
            {
                return index;
            }
        }
        public SelectedChangedArg(ListLabelVo vo,int index)
        {
            this.vo = vo;
            this.index = index;
        }
    }
}
