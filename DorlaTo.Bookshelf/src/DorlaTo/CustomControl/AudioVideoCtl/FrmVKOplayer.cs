/*
 * Shared player window for online micro-lesson videos. Play builds the video page address from the
 * host setting and the resource, chapter and key values, and starts at once when the window is
 * visible.
 */
using DorlaTo.Common.CharHelper;

namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 在线微课播放窗口（共用一个）：按视频资源ID打开平台的微课视频页 weike/getVideoView.anys
    /// </summary>
    public class FrmVKOplayer : FrmMediaPlayerBase
    {
        private static FrmVKOplayer _instance;

        public static FrmVKOplayer Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new FrmVKOplayer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 播放：name标题，key播放记录的键（"uc_"+用户ID），uid章节ID，cid视频资源ID；窗口已显示时立即播放
        /// </summary>
        public void Play(string name, string key, string uid, string cid)
        {
            Text = name;
            lblTitle.Text = name;
            // The host setting is used as a prefix with no separator added, so it must end with a
            // slash for the path to follow. The values are inserted as given.
            MediaUrl = string.Format("{0}weike/getVideoView.anys?resId={1}&uid={2}&key={3}", ConfigAppSettingsHelper.GetStringValue("host"), cid, uid, key);
            if (Visible)
            {
                Open();
            }
        }
    }
}
