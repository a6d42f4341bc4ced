/*
 * Takes a snapshot of the playback settings when constructed, so a new instance is needed to see
 * changed configuration. IsOpenMode is the exception: it is read from ConfigAppSettingsHelper on
 * every access, so it also reflects a value assigned there at run time.
 */
using DorlaTo.Common.CharHelper;

namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    /// <summary>
    /// 微课视频的播放方式（配置项IsOnlinePlay、IsUseMyPlay、playerexepath、localvidePath、IsOpenMode）
    /// </summary>
    public class VideoPlayConfig
    {
        public VideoPlayConfig()
        {
            // Both switches default to true when the key is missing or is not a valid boolean, and
            // both paths default to an empty string.
            IsOnlinePlay = ConfigAppSettingsHelper.GetBooleanValue("IsOnlinePlay", true);
            IsUseMyPlay = ConfigAppSettingsHelper.GetBooleanValue("IsUseMyPlay", true);
            playerexepath = ConfigAppSettingsHelper.GetStringValue("playerexepath");
            localvidePath = ConfigAppSettingsHelper.GetStringValue("localvidePath");
        }

        /// <summary>
        /// 在线播放平台上的视频；否则播放本地视频目录中的文件
        /// </summary>
        public bool IsOnlinePlay { get; set; }

        /// <summary>
        /// 用程序自己的播放窗口；否则交给playerexepath指定的播放器（本地时交给系统）
        /// </summary>
        public bool IsUseMyPlay { get; set; }

        /// <summary>
        /// 本地视频用系统的"打开方式"对话框打开
        /// </summary>
        public bool IsOpenMode
        {
            // Read on each access, not when the object is built.
            get { return ConfigAppSettingsHelper.IsOpenMode; }
        }

        /// <summary>
        /// 外部播放器程序
        /// </summary>
        public string playerexepath { get; set; }

        /// <summary>
        /// 本地视频目录
        /// </summary>
        public string localvidePath { get; set; }
    }
}
