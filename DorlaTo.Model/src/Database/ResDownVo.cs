/*
 * One download location for a resource file. It holds an FTP endpoint with account, port and a
 * path relative to the server root, plus a direct HTTP address.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 资源文件的一个下载位置（资源平台返回的JSON字段名）：FTP服务器、相对路径和HTTP地址
    /// </summary>
    public class ResDownVo
    {
        public string resID { get; set; }
        public string ftpHost { get; set; }
        /// <summary>
        /// Numeric here, while att_Down carries the port as text.
        /// </summary>
        public int ftpPort { get; set; }
        public string ftpUser { get; set; }
        public string ftpPWD { get; set; }
        /// <summary>
        /// 文件相对服务器根目录的路径
        /// </summary>
        public string relativeURL { get; set; }
        public string httpURL { get; set; }
        /// <summary>
        /// 存储设备类型
        /// </summary>
        public string deviceType { get; set; }
    }
}
