/*
 * Shared window that plays an animation page in an embedded browser. LoadUrl records the address
 * and navigates. The Navigated handler then compares each new address with Url; when the page
 * moves somewhere else, it updates Url and raises SXMoveNavPageEvent so the opening page can
 * follow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 尚学动漫播放窗口（共用一个）：在内嵌网页中播放动漫；播放页中换到别的页面时发出SXMoveNavPageEvent，
    /// 打开它的页面随之导航
    /// </summary>
    public class FrmSXMovePlayer : Form
    {
        private static FrmSXMovePlayer _instance;
        private readonly WebBrowserExt _browser = new WebBrowserExt { Dock = DockStyle.Fill };

        public static FrmSXMovePlayer Instance
        {
            get
            {
                // A disposed window is replaced with a new one on the next access.
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new FrmSXMovePlayer();
                }
                return _instance;
            }
        }

        public event EventHandler<SXMoveEventArg> SXMoveNavPageEvent;

        public FrmSXMovePlayer()
        {
            ClientSize = new Size(960, 600);
            StartPosition = FormStartPosition.CenterScreen;
            _browser.Initial();
            // Only real changes raise the event. After LoadUrl("a"), arriving at "a" raises
            // nothing, arriving at "b" raises it with "b", and arriving at "b" again raises
            // nothing, because Url is updated before raising.
            _browser.Navigated += (s, e) =>
            {
                string url = e.Url == null ? null : e.Url.ToString();
                if (!string.IsNullOrEmpty(url) && url != Url)
                {
                    Url = url;
                    if (SXMoveNavPageEvent != null)
                    {
                        SXMoveNavPageEvent(this, new SXMoveEventArg(url));
                    }
                }
            };
            Controls.Add(_browser);
        }

        /// <summary>
        /// 正在播放的页面地址
        /// </summary>
        public string Url { get; private set; }

        public void LoadUrl(string url, string title)
        {
            Text = title;
            // Url is set before navigating so that the first Navigated for this address is not
            // reported as a page change.
            Url = url;
            _browser.Navigate(url);
        }
    }
}
