/*
 * Base for borderless popups that the board shows next to a button. adjust places the form so its
 * bottom-right corner meets the top-right corner of the opening control, in screen coordinates.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.BlackBord.views
{
    /// <summary>
    /// 黑板上弹出的窗口（板书列表、缩略图）：显示在所属黑板的按钮旁
    /// </summary>
    public class FrmBordPopup : Form
    {
        public FrmBordPopup()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(58, 114, 93);
        }

        /// <summary>
        /// 所属的黑板窗体
        /// </summary>
        public Control OwnerControl { get; set; }

        /// <summary>
        /// 打开本窗口的按钮（面板），窗口显示在它的上方
        /// </summary>
        public Control OwnerBtnclick { get; set; }

        /// <summary>
        /// 按打开本窗口的按钮重新定位（黑板移动、改变大小后）
        /// </summary>
        public virtual void adjust()
        {
            // With no opening control, or when the form is hosted as a child control, the position
            // is left as it is.
            if (OwnerBtnclick == null || !TopLevel)
            {
                return;
            }
            Point point = OwnerBtnclick.PointToScreen(Point.Empty);
            // Example: a button at screen (500,700) with width 40 and a 260x320 popup gives
            // (500+40-260, 700-320) = (280,380).
            Location = new Point(point.X + OwnerBtnclick.Width - Width, point.Y - Height);
        }
    }
}
