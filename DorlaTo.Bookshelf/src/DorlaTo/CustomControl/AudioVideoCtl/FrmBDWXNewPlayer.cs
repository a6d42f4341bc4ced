/*
 * Shared player window for the new read-along videos. LoadUrl builds the video page address from
 * the BDWXUrl setting and the escaped video, user and school values, and records the network
 * state. Playback goes through the base Open, which calls CanOpen first. CanOpen raises
 * RefreshEvent so the opener can update _netstatus, then allows playback only when _netstatus
 * equals Online.
 */
using System;
using DorlaTo.Common.CharHelper;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 新版伴读视频播放窗口（共用一个）：按视频ID打开伴读视频页（配置BDWXUrl），离线时不播放；
    /// "播放"前发出RefreshEvent，由打开方更新网络状态
    /// </summary>
    public class FrmBDWXNewPlayer : FrmMediaPlayerBase
    {
        /// <summary>
        /// A disposed window is replaced by a new one on the next access.
        /// </summary>
        private static FrmBDWXNewPlayer _instance;

        public static FrmBDWXNewPlayer Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new FrmBDWXNewPlayer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 网络状态（NetworkStatFlag的值）
        /// </summary>
        public int _netstatus;

        public event EventHandler RefreshEvent;

        /// <summary>
        /// 载入视频：cid视频ID，name标题，以及观看的用户、学校和当前网络状态；窗口已显示时立即播放
        /// </summary>
        public void LoadUrl(string cid, string name, string userName, string userId, string orgName, int netstatus)
        {
            Text = name;
            lblTitle.Text = name;
            _netstatus = netstatus;
            // Each value is escaped and null becomes empty, so a cid of "a b" is sent as
            // cid=a%20b. The parameters follow the configured base address in a fixed order.
            MediaUrl = string.Format("{0}?cid={1}&userId={2}&userName={3}&orgName={4}", ConfigAppSettingsHelper.GetStringValue("BDWXUrl", "http://video-partner.example"),
                Uri.EscapeDataString(cid ?? ""), Uri.EscapeDataString(userId ?? ""), Uri.EscapeDataString(userName ?? ""), Uri.EscapeDataString(orgName ?? ""));
            // When the window is hidden, playback waits for the base Shown handler instead.
            if (Visible)
            {
                Open();
            }
        }

        protected override bool CanOpen(out string message)
        {
            // Handlers run before the check, so a handler that writes _netstatus decides this
            // call's outcome.
            if (RefreshEvent != null)
            {
                RefreshEvent(this, EventArgs.Empty);
            }
            // The message is set on every call but shown only when the check fails.
            message = "网络未连接，无法播放";
            return _netstatus == (int)NetworkStatFlag.Online;
        }
    }
}
