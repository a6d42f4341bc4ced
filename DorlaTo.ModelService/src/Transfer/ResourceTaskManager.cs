/*
 * Starts resource uploads and downloads over HTTP or FTP and maps each transfer's outcome onto
 * caller callbacks. Every public start method turns its input into an ordered list of sources and
 * goes through Start. Start registers the transfer info in TransferTasks and starts a fresh worker
 * at once. On success the shared completion event fires before the completed callback; any other
 * final state, failure included, goes to the canceled callback. Cancelling leaves the task
 * registered, while DeleResByLoading also removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.ITransfer.Args;
using DorlaTo.ICore.ITransfer.Enum;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 资源文件传输（以"ResourceTaskManager"登记）
    /// </summary>
    public class ResourceTaskManager : IResourceFileManager
    {
        /// <summary>
        /// 建任务、登记并开始；结束时按状态调回调
        /// </summary>
        private ResourceFileTaskInf Start(string id, string title, string remote, string localFileName, TransferDirection direction, IList<TransferSource> sources,
            ResourceFileTaskComHandler completed, object param, ResourceFileTaskComHandler progress, ResourceFileTaskComHandler canceled)
        {
            // An empty or null ID is replaced by a new GUID.
            var inf = new FileTransferInf
            {
                ID = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id,
                Title = title,
                RemoteFileName = remote,
                LocalFileName = localFileName,
                Direction = direction
            };
            var task = new ResourceFileTaskInf { FileTransferInf = inf, Param = param };
            var transfer = new FileTransfer(inf, sources);
            // Runs on the worker thread after every copied block. The byte counts from the event
            // are not passed on, only the task.
            if (progress != null)
            {
                transfer.TransferProgress += (s, e) => progress(task);
            }
            transfer.TransferComplete += (s, e) => Completed(task, e, completed, canceled);
            TransferTasks.Add(inf);
            transfer.Start();
            return task;
        }

        private static void Completed(ResourceFileTaskInf task, TransferCompleteEventArgs e, ResourceFileTaskComHandler completed, ResourceFileTaskComHandler canceled)
        {
            // Failed and Canceled both reach the canceled callback, which is the only way callers
            // learn of a failure. A pause raises no completion event, so neither callback runs.
            if (e.State == FileTransferState.Completed)
            {
                TransferTasks.OnCompleted(task.FileTransferInf);
                if (completed != null)
                {
                    completed(task);
                }
            }
            else if (canceled != null)
            {
                canceled(task);
            }
        }

        public ResourceFileTaskInf StarthttpTask(string url, string localFileName, string title, ResourceFileTaskComHandler completed, object param = null, ResourceFileTaskComHandler canceled = null)
        {
            var sources = url.Split(new[] { "$" }, StringSplitOptions.RemoveEmptyEntries).Select(u => new TransferSource { Url = u }).ToList();
            return Start(null, title, url, localFileName, TransferDirection.Download, sources, completed, param, null, canceled);
        }

        public ResourceFileTaskInf StartftpDownload(FtpServerInf ftpServer, string remoteFileName, string localFileName, string title, ResourceFileTaskComHandler completed = null, object param = null, ResourceFileTaskComHandler progress = null, ResourceFileTaskComHandler canceled = null)
        {
            // FromServer turns a server that has only a bucket into an HTTP source.
            var sources = new List<TransferSource> { TransferSource.FromServer(ftpServer, remoteFileName) };
            return Start(null, title, remoteFileName, localFileName, TransferDirection.Download, sources, completed, param, progress, canceled);
        }

        public ResourceFileTaskInf StartftpDownload(List<object> ftpServers, string localFileName, string title, string taskId, ResourceFileTaskComHandler completed, object param, ResourceFileTaskComHandler progress, ResourceFileTaskComHandler canceled)
        {
            // Entries that are not FtpServerInf are skipped, and each server's own remote file
            // name is used.
            var sources = ftpServers.OfType<FtpServerInf>().Select(s => TransferSource.FromServer(s, s.Remotefilename)).ToList();
            string remote = sources.Count > 0 ? sources[0].ToString() : null;
            return Start(taskId, title, remote, localFileName, TransferDirection.Download, sources, completed, param, progress, canceled);
        }

        public ResourceFileTaskInf StartftpUpload(FtpServerInf ftpServer, string remoteFileName, string localFileName, string title, ResourceFileTaskComHandler completed = null, object param = null, ResourceFileTaskComHandler progress = null, ResourceFileTaskComHandler canceled = null)
        {
            // Built directly rather than through FromServer, so an upload always targets FTP, even
            // when the server has a bucket.
            var sources = new List<TransferSource> { new TransferSource { Server = ftpServer, RemoteFileName = remoteFileName } };
            return Start(null, title, remoteFileName, localFileName, TransferDirection.Upload, sources, completed, param, progress, canceled);
        }

        public void CancelBookTask(ResourceFileTaskInf task)
        {
            if (task != null && task.FileTransferInf != null)
            {
                // Cancels the transfer but keeps it in TransferTasks. The canceled callback runs
                // once the transfer finishes.
                task.FileTransferInf.Transfer.Cancel();
            }
        }

        public void DeleResByLoading(string id)
        {
            // Removes the task from the registry and cancels it if it is still unfinished.
            TransferTasks.Delete(id);
        }
    }
}
