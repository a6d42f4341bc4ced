/*
 * A borderless overlay form that stays out of the taskbar and is positioned by its owner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 多媒体阅读器上的透明层：无边框、不进任务栏、随阅读器显示和隐藏，透明部分点击穿透到阅读器
    /// </summary>
    public class FrmOpacity : Form
    {
        public FrmOpacity()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Magenta;
            // Magenta pixels become transparent, and clicks on them pass through.
            TransparencyKey = Color.Magenta;
            Name = "FrmOpacity";
        }
    }
}
