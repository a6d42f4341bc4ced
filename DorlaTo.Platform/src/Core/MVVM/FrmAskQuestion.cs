/*
 * A fixed 800×600 dialog, centered on its parent and kept off the taskbar, whose whole client area
 * is a CEF browser opened at the given URL.
 */
using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// 提问窗体：在浏览器中显示网页给出的提问页面
    /// </summary>
    public class FrmAskQuestion : Form
    {
        public FrmAskQuestion(string url)
        {
            Text = "提问";
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Controls.Add(new CefWebBrowser { Dock = DockStyle.Fill, StartUrl = url });
        }
    }
}
