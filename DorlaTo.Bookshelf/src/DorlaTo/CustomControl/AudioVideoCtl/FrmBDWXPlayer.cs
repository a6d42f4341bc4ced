/*
 * Shared player window for flv read-along videos. Play stores the title, address and video type,
 * then starts playback at once if the window is visible, or otherwise when it is shown.
 */
namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 伴读视频（flv）播放窗口（共用一个）；窗口已显示时立即播放新的视频
    /// </summary>
    public class FrmBDWXPlayer : FrmMediaPlayerBase
    {
        private static FrmBDWXPlayer _instance;

        public static FrmBDWXPlayer Instance
        {
            get
            {
                // A disposed window is replaced with a fresh one on the next access.
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new FrmBDWXPlayer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 视频类型（flv）
        /// </summary>
        public string VideoType { get; private set; }

        public void Play(string title, string url, string type)
        {
            Text = title;
            lblTitle.Text = title;
            MediaUrl = url;
            VideoType = type;
            if (Visible)
            {
                Open();
            }
        }
    }
}
