/*
 * Builds a vertical filter bar that pairs each ShortCutBarBotton with a FlowLayoutList and keeps
 * the pairs in _items in the order they were added. AddBotton links the button back to the bar,
 * subscribes to its list and hides the list. Clicking a button sets Selected, which calls
 * OnBottonSelected so the other buttons collapse and Relayout shows only that button's list
 * directly under it. When a list's selection changes, the bar repaints the owning button and
 * raises SelectedChanged. The button does not store its own text; it reads it back from its list
 * through GetBottonText. Clear detaches all pairs so the same ones can be added again later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Shop.View;

namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 筛选栏按钮在栏中的位置
    /// </summary>
    public enum ShortCutBottonStyle
    {
        TOP,
        CENTER,
        BOTTOM
    }

    /// <summary>
    /// 筛选栏：一列按钮（年级、出版社、学科、类型），选中的按钮下展开它的选项列表；
    /// 按钮上显示该列表当前选中的项
    /// </summary>
    public class ShortCutBar : UserControl
    {
        /// <summary>
        /// Every button gets this fixed height; with 4 buttons in a 400-pixel bar, the open list
        /// receives 400 - 4*36 = 256 pixels.
        /// </summary>
        private const int BottonHeight = 36;
        /// <summary>
        /// A list of pairs rather than a dictionary keeps insertion order, and Relayout stacks the
        /// buttons in exactly this order.
        /// </summary>
        private readonly List<KeyValuePair<ShortCutBarBotton, FlowLayoutList>> _items = new List<KeyValuePair<ShortCutBarBotton, FlowLayoutList>>();

        /// <summary>
        /// 某个列表的选项改变
        /// </summary>
        public event EventHandler<ConditionArg> SelectedChanged;

        /// <summary>
        /// 选中（展开）了某个按钮
        /// </summary>
        public event EventHandler<ButtonSelectedArg> ButtonSelected;

        public Image TopImage { get; set; }

        public Image BottomImage { get; set; }

        /// <summary>
        /// 展开的按钮上的箭头
        /// </summary>
        public Image SelectImage { get; set; }

        /// <summary>
        /// 收起的按钮上的箭头
        /// </summary>
        public Image LostImage { get; set; }

        public Color BackgroundColor { get; set; }

        public Color BoardColor { get; set; }

        public Color SelectedTextColor { get; set; }

        public Color LostTextColor { get; set; }

        public ShortCutBar()
        {
            // Re-stacks on every resize so button widths and the open list's height follow the
            // control.
            SizeChanged += (s, e) => Relayout();
        }

        /// <summary>
        /// 去掉全部按钮和列表（不释放，切换页签时再加回来）
        /// </summary>
        public void Clear()
        {
            foreach (var item in _items)
            {
                // Unsubscribing first means a list that is added again later raises
                // list_SelectedChanged once, not twice.
                item.Value.SelectedChanged -= list_SelectedChanged;
                // With Bar null, the button's OnPaint draws nothing and setting Selected no longer
                // calls back into this bar.
                item.Key.Bar = null;
                // Buttons come back collapsed when the pairs are re-added.
                item.Key.ResetSelected();
            }
            _items.Clear();
            Controls.Clear();
        }

        public void AddBotton(ShortCutBarBotton botton, FlowLayoutList list)
        {
            botton.Bar = this;
            list.SelectedChanged += list_SelectedChanged;
            // Lists start hidden; Relayout shows only the list of a selected button.
            list.Visible = false;
            _items.Add(new KeyValuePair<ShortCutBarBotton, FlowLayoutList>(botton, list));
            Controls.Add(botton);
            Controls.Add(list);
            Relayout();
        }

        /// <summary>
        /// 按钮对应列表当前选中的项；不在栏中的按钮为null
        /// </summary>
        public ListLabelVo GetBottonValue(ShortCutBarBotton botton)
        {
            // FirstOrDefault on a KeyValuePair yields a default pair with null Key and Value when
            // the button is absent, so Value is what gets checked.
            var item = _items.FirstOrDefault(i => i.Key == botton);
            return item.Value == null ? null : item.Value.SelectedItem;
        }

        internal string GetBottonText(ShortCutBarBotton botton)
        {
            var vo = GetBottonValue(botton);
            // An unselected list or a button that is not in the bar shows no text.
            return vo == null ? string.Empty : vo.Label;
        }

        /// <summary>
        /// 按钮选中：其余按钮收起，只展开它的列表
        /// </summary>
        internal void OnBottonSelected(ShortCutBarBotton botton)
        {
            // Only the other buttons are reset, so exactly one stays expanded.
            foreach (var item in _items.Where(i => i.Key != botton))
            {
                item.Key.ResetSelected();
            }
            // Runs after the resets so only the newly selected button's list becomes visible
            // before ButtonSelected fires.
            Relayout();
            if (ButtonSelected != null)
            {
                ButtonSelected(this, new ButtonSelectedArg(botton));
            }
        }

        /// <summary>
        /// 按钮自上而下排列，选中按钮的列表占去其余高度
        /// </summary>
        private void Relayout()
        {
            // Clamped at 0, so a bar shorter than its buttons gives the open list zero height
            // rather than a negative one.
            int listHeight = Math.Max(0, Height - BottonHeight * _items.Count);
            int top = 0;
            foreach (var item in _items)
            {
                item.Key.SetBounds(0, top, Width, BottonHeight);
                item.Key.Invalidate();
                top += BottonHeight;
                // Each list's visibility follows its button, so a collapsed button's list is
                // hidden on every pass.
                item.Value.Visible = item.Key.Selected;
                if (item.Key.Selected)
                {
                    item.Value.SetBounds(0, top, Width, listHeight);
                    // Buttons after the open list are pushed down by its height, so the stack
                    // fills the bar: with the second of 4 buttons open, the third starts at 72 +
                    // 256 = 328.
                    top += listHeight;
                }
            }
        }

        private void list_SelectedChanged(object sender, SelectedChangedArg e)
        {
            // The pair is found by the list that raised the event; a list that is no longer in the
            // bar is ignored.
            var item = _items.FirstOrDefault(i => i.Value == sender);
            if (item.Key == null)
            {
                return;
            }
            // Repaint so the button shows the newly selected label, which it reads back through
            // GetBottonText.
            item.Key.Invalidate();
            if (SelectedChanged != null)
            {
                SelectedChanged(this, new ConditionArg(item.Key, e.Data));
            }
        }
    }

    /// <summary>
    /// 筛选栏的一个按钮：显示所选的项，点击时展开
    /// </summary>
    public class ShortCutBarBotton : System.Windows.Forms.Control
    {
        private bool _selected;

        public ShortCutBarBotton()
        {
            // Double-buffered user painting; all drawing happens in OnPaint, which avoids flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            Cursor = Cursors.Hand;
        }

        internal ShortCutBar Bar { get; set; }

        public ShortCutBottonStyle Style { get; set; }

        /// <summary>
        /// 设为true时展开（栏内其余按钮收起）并发ButtonSelected
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Repeating the same value does nothing, so clicking an already open button does
                // not raise ButtonSelected again.
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                Invalidate();
                // Only a change to true reaches the bar; setting false just repaints this button.
                if (_selected && Bar != null)
                {
                    Bar.OnBottonSelected(this);
                }
            }
        }

        internal void ResetSelected()
        {
            _selected = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left mouse button expands the button.
            if (e.Button == MouseButtons.Left)
            {
                Selected = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Colours and images all come from the bar, so a detached button paints nothing.
            ShortCutBar bar = Bar;
            if (bar == null)
            {
                return;
            }
            using (var back = new SolidBrush(bar.BackgroundColor))
            {
                e.Graphics.FillRectangle(back, ClientRectangle);
            }
            // A TOP button always gets TopImage; a BOTTOM button gets BottomImage only while
            // collapsed; a CENTER button has no edge image.
            Image edge = Style == ShortCutBottonStyle.TOP ? bar.TopImage : Style == ShortCutBottonStyle.BOTTOM && !_selected ? bar.BottomImage : null;
            if (edge != null)
            {
                // The edge image is pinned to the top (y = 0) or to the bottom (y = Height - image
                // height, for example 36 - 4 = 32), stretched to the full width.
                e.Graphics.DrawImage(edge, new Rectangle(0, Style == ShortCutBottonStyle.TOP ? 0 : Height - edge.Height, Width, edge.Height));
            }
            using (var pen = new Pen(bar.BoardColor))
            {
                // Width - 1 and Height - 1 keep the right and bottom border lines inside the
                // client area.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            // Text starts 10 pixels in and leaves 30 pixels free on the right for the arrow; long
            // labels end in an ellipsis.
            TextRenderer.DrawText(e.Graphics, bar.GetBottonText(this), Font, new Rectangle(10, 0, Width - 40, Height),
                _selected ? bar.SelectedTextColor : bar.LostTextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            Image arrow = _selected ? bar.SelectImage : bar.LostImage;
            if (arrow != null)
            {
                // The arrow sits 10 pixels from the right edge and is centred vertically: a
                // 16-pixel arrow in a 36-pixel button is drawn at y = 10.
                e.Graphics.DrawImage(arrow, new Rectangle(Width - 10 - arrow.Width, (Height - arrow.Height) / 2, arrow.Width, arrow.Height));
            }
        }
    }

    /// <summary>
    /// 筛选条件改变：哪个按钮的列表，选中了哪一项
    /// </summary>
    public class ConditionArg : EventArgs
    {
        public ConditionArg(ShortCutBarBotton botton, ListLabelVo data)
        {
            Botton = botton;
            Data = data;
        }

        public ShortCutBarBotton Botton { get; private set; }

        public ListLabelVo Data { get; private set; }
    }

    /// <summary>
    /// 选中（展开）的按钮
    /// </summary>
    public class ButtonSelectedArg : EventArgs
    {
        public ButtonSelectedArg(ShortCutBarBotton button)
        {
            Button = button;
        }

        public ShortCutBarBotton Button { get; private set; }
    }
}
