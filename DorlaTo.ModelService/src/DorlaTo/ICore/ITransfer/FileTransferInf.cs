/*
 * Mutable record of one upload or download: ids, remote and local file, size, direction, state and
 * timing, plus the IFileTransfer doing the work. Every setter accepts any value, and nothing here
 * ties State, UserPause and the times together.
 */
using System;
using DorlaTo.ICore.ITransfer.Enum;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 文件传输控制块
    /// </summary>
    public class FileTransferInf
    {
        public string ID { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 远程文件（URL或FTP路径）
        /// </summary>
        public string RemoteFileName { get; set; }

        public string LocalFileName { get; set; }

        /// <summary>
        /// 远程文件大小（开始传输后以服务器为准）
        /// </summary>
        public long RemoteFileSize { get; set; }

        public TransferDirection Direction { get; set; }

        public FileTransferState FileTransferState { get; set; }

        /// <summary>
        /// 用户暂停的
        /// </summary>
        public bool UserPause { get; set; }

        public DateTime TransferStartTime { get; set; }

        public DateTime TransferEndTime { get; set; }

        public IFileTransfer Transfer { get; set; }
    }
}
