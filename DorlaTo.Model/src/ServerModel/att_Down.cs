/*
 * Download location for a commodity on one storage device. It uses public fields rather than
 * properties.
 */
namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// 可下载商品的一台存储设备（sh_GetAvailableDeviceOfComByMap的devices）：FTP地址、端口、账号，
    /// 设备类型（"0"为FTP）和文件的相对路径
    /// </summary>
    public class att_Down
    {
        public string ftpHost;
        /// <summary>
        /// Text here, while ResDownVo.ftpPort is an int.
        /// </summary>
        public string ftpPort;
        public string ftpUser;
        public string ftpPWD;
        public string deviceId;
        public string deviceName;
        public string deviceType;
        public string relativeURL;
        /// <summary>
        /// Held alongside relativeURL as a separate path.
        /// </summary>
        public string ftpRelativeURL;
    }
}
