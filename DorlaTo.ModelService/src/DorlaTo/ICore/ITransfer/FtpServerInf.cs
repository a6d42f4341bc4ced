namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 文件服务器的一个位置：FTP主机、端口、账号和远程文件名；
    /// 没有FtpHost时从Bucket（HTTP地址）加Key取文件
    /// </summary>
    public class FtpServerInf
    {
        public string FtpHost { get; set; }

        public int FtpHostPort { get; set; }

        public string FtpUsername { get; set; }

        public string FtpPassword { get; set; }

        /// <summary>
        /// 远程文件名（相对FTP根目录）
        /// </summary>
        public string Remotefilename { get; set; }

        /// <summary>
        /// 存储设备类型（服务器的deviceType）
        /// </summary>
        public string TransTp { get; set; }

        /// <summary>
        /// HTTP地址
        /// </summary>
        public string Bucket { get; set; }

        /// <summary>
        /// 存储键（去掉前导斜杠的相对路径）
        /// </summary>
        public string Key { get; set; }
    }
}
