/*
 * Player window for local media files that records a start position in seconds.
 */
namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 媒体播放器窗口（avi、wmv等格式），从给定的秒数开始
    /// </summary>
    public class FrmVidoMediaPlayer : FrmMediaPlayerBase
    {
        /// <summary>
        /// 播放到的秒数
        /// </summary>
        public int CurrentTimePlay { get; private set; }

        public void Play(string url, string title, int startTime)
        {
            // Play never opens by itself; the base Shown handler or the Play button starts
            // playback, and CurrentTimePlay just holds startTime.
            MediaUrl = url;
            Text = title;
            lblTitle.Text = title;
            CurrentTimePlay = startTime;
        }
    }
}
