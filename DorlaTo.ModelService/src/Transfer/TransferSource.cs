/*
 * Describes where one transfer reads from or writes to: either an HTTP URL, or an FTP server with
 * a path. FromServer picks the kind, and FileTransfer uses HTTP whenever Url is set.
 */
using DorlaTo.ICore.ITransfer;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 传输的一个来源（或上传的目标）：HTTP地址，或FTP服务器加远程文件名
    /// </summary>
    public class TransferSource
    {
        public string Url { get; set; }

        public FtpServerInf Server { get; set; }

        public string RemoteFileName { get; set; }

        /// <summary>
        /// 服务器只给了HTTP地址时用Bucket加Key
        /// </summary>
        public static TransferSource FromServer(FtpServerInf server, string remoteFileName)
        {
            if (string.IsNullOrEmpty(server.FtpHost) && !string.IsNullOrEmpty(server.Bucket))
            {
                string key = server.Key ?? remoteFileName ?? server.Remotefilename ?? "";
                return new TransferSource { Url = server.Bucket.TrimEnd('/') + "/" + key.TrimStart('/') };
            }
            return new TransferSource { Server = server, RemoteFileName = remoteFileName ?? server.Remotefilename };
        }

        public override string ToString()
        {
            // The port is printed as stored, without the default of 21 that is applied when
            // connecting.
            return Url ?? string.Format("ftp://{0}:{1}/{2}", Server.FtpHost, Server.FtpHostPort, (RemoteFileName ?? "").TrimStart('/'));
        }
    }
}
