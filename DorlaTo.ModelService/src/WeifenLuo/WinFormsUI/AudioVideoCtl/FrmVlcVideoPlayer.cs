/*
 * Video player window that hands a URL or file name to the base InitialData; the network path also
 * records total and start seconds, while the local-file path leaves both unchanged.
 */
namespace WeifenLuo.WinFormsUI.AudioVideoCtl
{
    /// <summary>
    /// 视频播放窗口
    /// </summary>
    public class FrmVlcVideoPlayer : FrmVlcPlayerBase
    {
        /// <summary>
        /// 视频总秒数
        /// </summary>
        public int TotalTime { get; private set; }

        /// <summary>
        /// 开始播放的秒数
        /// </summary>
        public int StartTime { get; private set; }

        /// <summary>
        /// 播放网上的视频
        /// </summary>
        public void InitialNetData(string url, int totalTime, int startTime)
        {
            InitialData(url);
            // Set after InitialData and stored as given, with no range check.
            TotalTime = totalTime;
            StartTime = startTime;
        }

        /// <summary>
        /// 播放微课室的本地视频文件
        /// </summary>
        public void InitialDataForWeiKeTang(string fileName)
        {
            InitialData(fileName);
        }
    }
}
