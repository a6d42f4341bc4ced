/*
 * A 1024×700 form centered on its parent that fills its client area with a CEF browser opened at
 * the given URL, and exposes that browser so callers can reach it after construction.
 */
using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// 在浏览器中显示一个网页的窗体
    /// </summary>
    public class FrmWebPage : Form
    {
        public FrmWebPage(string url)
        {
            Size = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterParent;
            WebBrowser = new CefWebBrowser { Dock = DockStyle.Fill, StartUrl = url };
            Controls.Add(WebBrowser);
        }

        /// <summary>
        /// 显示网页的浏览器
        /// </summary>
        public CefWebBrowser WebBrowser { get; private set; }
    }
}
