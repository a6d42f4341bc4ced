/*
 * A borderless, topmost, steel-blue overlay at 30% opacity, sized to the primary screen's working
 * area less 4 pixels in each dimension. With a manual start position it appears wherever Location
 * is set, by default at the screen origin.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// 拖动窗体到屏幕顶部时显示的半透明遮罩，提示松开后将最大化
    /// </summary>
    public class FrmHood : Form
    {
        public FrmHood()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = Color.SteelBlue;
            Opacity = 0.3;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // For example, a 1920×1040 working area gives a 1916×1036 overlay.
            Size = new Size(area.Width - 4, area.Height - 4);
        }

        /// <summary>
        /// 显示时不抢焦点，拖动继续由原窗体处理
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
