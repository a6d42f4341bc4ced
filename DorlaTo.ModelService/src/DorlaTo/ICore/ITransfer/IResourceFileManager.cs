/*
 * Runs resource transfers and returns a ResourceFileTaskInf for each. Results come later through
 * the callbacks, each of which receives that same task object with the caller's param in Param. A
 * caller that needs a blocking result has to wait on the callbacks itself.
 */
using System.Collections.Generic;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 资源文件传输（以"ResourceTaskManager"登记）：HTTP下载、FTP上传下载。
    /// 完成时调completed，取消或失败时调canceled，每次进度调progress
    /// </summary>
    public interface IResourceFileManager
    {
        /// <summary>
        /// HTTP下载；url可含以"$"分隔的多个地址，依次尝试
        /// </summary>
        ResourceFileTaskInf StarthttpTask(string url, string localFileName, string title, ResourceFileTaskComHandler completed, object param = null, ResourceFileTaskComHandler canceled = null);

        /// <summary>
        /// Single-server FTP download. Every callback is optional, so a call that passes none gets
        /// no notice of the result.
        /// </summary>
        ResourceFileTaskInf StartftpDownload(FtpServerInf ftpServer, string remoteFileName, string localFileName, string title, ResourceFileTaskComHandler completed = null, object param = null, ResourceFileTaskComHandler progress = null, ResourceFileTaskComHandler canceled = null);

        /// <summary>
        /// 从几个位置之一（FtpServerInf，依次尝试）下载
        /// </summary>
        ResourceFileTaskInf StartftpDownload(List<object> ftpServers, string localFileName, string title, string taskId, ResourceFileTaskComHandler completed, object param, ResourceFileTaskComHandler progress, ResourceFileTaskComHandler canceled);

        /// <summary>
        /// Upload counterpart of the single-server download, with the same optional callbacks.
        /// </summary>
        ResourceFileTaskInf StartftpUpload(FtpServerInf ftpServer, string remoteFileName, string localFileName, string title, ResourceFileTaskComHandler completed = null, object param = null, ResourceFileTaskComHandler progress = null, ResourceFileTaskComHandler canceled = null);

        /// <summary>
        /// 取消任务
        /// </summary>
        void CancelBookTask(ResourceFileTaskInf task);

        /// <summary>
        /// 取消并删除任务
        /// </summary>
        void DeleResByLoading(string id);
    }
}
