/*
 * Read-only display of one media type: a label filling the control shows the dictionary item's
 * dic_name.
 */
using System.Windows.Forms;
using DorlaTo.Model.Database;

namespace DorlaTo.Read.Controls
{
    /// <summary>
    /// 显示选中的媒体类型（字典项）
    /// </summary>
    public class ComboxEx : UserControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private sys_dic _mediatype;

        public ComboxEx()
        {
            Controls.Add(_label);
        }

        public sys_dic Mediatype
        {
            get { return _mediatype; }
            set
            {
                _mediatype = value;
                // Setting null clears the label rather than failing, and the stored item is what
                // Mediatype returns.
                _label.Text = value == null ? string.Empty : value.dic_name;
            }
        }
    }
}
