/*
 * Opens a window with a docked Flash ActiveX control and loads the given swf into it while the
 * window is being constructed.
 */
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace WeifenLuo.WinFormsUI.FlashCtrl
{
    /// <summary>
    /// Flash视频窗口：把swf地址交给Flash控件播放
    /// </summary>
    public class FrmFlashPlayerEx : Form
    {
        private readonly AxShockwaveFlash _flash = new AxShockwaveFlash { Dock = DockStyle.Fill };

        public FrmFlashPlayerEx(string url, string title)
        {
            Text = title;
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)_flash).BeginInit();
            // Added between BeginInit and EndInit, so the ActiveX control is set up before
            // LoadMovie is called on it.
            Controls.Add(_flash);
            ((System.ComponentModel.ISupportInitialize)_flash).EndInit();
            // Level 0 is the base movie level, so the swf replaces whatever is loaded there.
            _flash.LoadMovie(0, url);
        }

        /// <summary>
        /// 播放中的影片地址
        /// </summary>
        public string Movie
        {
            get { return _flash.Movie; }
        }
    }
}
