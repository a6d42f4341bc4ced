/*
 * Keyword box that wraps a TextBox and re-raises the inner box's MouseEnter and MouseLeave as its
 * own, so hover handlers on the control also fire over the text area.
 */
using System;
using System.Windows.Forms;

namespace DorlaTo.Read.Controls
{
    /// <summary>
    /// 搜索关键字输入框；鼠标进出内部输入框也算进出本控件
    /// </summary>
    public class CustomTextBox : UserControl
    {
        private readonly TextBox _box = new TextBox { Dock = DockStyle.Fill };

        public CustomTextBox()
        {
            _box.MouseEnter += (s, e) => OnMouseEnter(e);
            _box.MouseLeave += (s, e) => OnMouseLeave(e);
            Controls.Add(_box);
        }

        /// <summary>
        /// 去掉首尾空白的关键字
        /// </summary>
        public string Keywrod
        {
            // Because the getter trims, a stored "  a " reads back as "a".
            get { return _box.Text.Trim(); }
            set { _box.Text = value ?? string.Empty; }
        }
    }
}
