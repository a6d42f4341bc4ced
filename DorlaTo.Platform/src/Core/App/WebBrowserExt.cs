/*
 * A WinForms WebBrowser subclass that keeps a background color of its own without passing it to
 * the underlying control, and offers one call that locks down browser behaviour for pages shown
 * inside the application.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 内嵌网页控件（脚本对象通过ObjectForScripting提供）
    /// </summary>
    public class WebBrowserExt : WebBrowser
    {
        /// <summary>
        /// Starts as the system window color; setting BackColor changes only this field.
        /// </summary>
        private Color _backColor = SystemColors.Window;

        /// <summary>
        /// WebBrowser设置背景色会抛NotSupportedException；这里只保存该值
        /// </summary>
        public override Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// 作为应用内页面使用：不弹脚本错误，不显示浏览器右键菜单和快捷键，不接受拖放
        /// </summary>
        public void Initial()
        {
            ScriptErrorsSuppressed = true;
            IsWebBrowserContextMenuEnabled = false;
            WebBrowserShortcutsEnabled = false;
            AllowWebBrowserDrop = false;
        }
    }
}
