/*
 * Queues book package downloads, keeps its own list of book tasks next to the shared TransferTasks
 * registry, and imports each finished package into the shelf. StartBookTask refuses an ID that is
 * still active, builds the transfer info and sources, and registers the task in both lists. It
 * then starts fresh or resumes from a partial file. When the transfer completes, the shared
 * completion event is raised and Import runs. A task leaves this manager's list only once its
 * import succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.ITransfer.Enum;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.Service;
using log4net;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 书籍下载（以"BookTaskManager"登记）：书籍包下到用户的book目录，完成后导入书架
    /// </summary>
    public class BookTaskManager : IBookTaskManager
    {
        private static readonly ILog _logger = LogManager.GetLogger("BookTaskManager");
        /// <summary>
        /// Guarded by locking on itself; a task stays here from start until a successful import.
        /// </summary>
        private readonly List<BookFileTaskInf> _tasks = new List<BookFileTaskInf>();

        public List<BookFileTaskInf> BookFileTaskInfList
        {
            get
            {
                lock (_tasks)
                {
                    // Callers get a copy, so they can enumerate it while downloads add or remove
                    // tasks.
                    return _tasks.ToList();
                }
            }
        }

        public event EventHandler<BookTaskEventArgs> BookTaskStarted;

        /// <summary>
        /// localFileName为空时下到 user\用户id\book\平台id.epub；restart为false时接着已有的部分下载
        /// </summary>
        public bool StartBookTask(string localFileName, List<object> ftpServers, string taskId, long size, string title, bool restart, object commidity, string entityPackageId, out string msg)
        {
            var com = commidity as commidity;
            lock (_tasks)
            {
                var running = _tasks.FirstOrDefault(t => t.FileTransferInf.ID == taskId);
                // Only a canceled or failed task with the same ID may be replaced. Any other state
                // blocks a new start, including a task that completed but is not yet imported.
                if (running != null && running.FileTransferInf.FileTransferState != FileTransferState.Canceled
                    && running.FileTransferInf.FileTransferState != FileTransferState.Failed)
                {
                    msg = string.Format("《{0}》已在下载列表中", title);
                    return false;
                }
                if (running != null)
                {
                    _tasks.Remove(running);
                }
            }
            if (string.IsNullOrEmpty(localFileName))
            {
                // Default path: platform id 42 gives 42.epub in the user's book folder. Without a
                // commodity the task ID names the file.
                localFileName = Path.Combine(GlobalVariant.Instance.UserBookDir, (com == null ? taskId : com.platform_id) + ".epub");
            }
            // Only FtpServerInf entries are used. Each becomes an FTP or HTTP source, and the
            // sources are tried in list order.
            var sources = ftpServers.OfType<FtpServerInf>().Select(s => TransferSource.FromServer(s, s.Remotefilename)).ToList();
            // The displayed remote name is the first source's address, or null when no server was
            // usable.
            var inf = new FileTransferInf
            {
                ID = taskId,
                Title = title,
                RemoteFileName = sources.Count > 0 ? sources[0].ToString() : null,
                LocalFileName = localFileName,
                RemoteFileSize = size,
                Direction = TransferDirection.Download
            };
            // Without a commodity, the task ID also serves as the commodity ID.
            var task = new BookFileTaskInf
            {
                commidity = com,
                CommidityId = com == null ? taskId : DorlaTo.Model.Database.commidity.MakeId(GlobalVariant.Instance.User.id, com.platform_id),
                EntityPackageId = entityPackageId,
                FileTransferInf = inf
            };
            var transfer = new FileTransfer(inf, sources);
            // Runs on the transfer's worker thread. Failed or canceled results are not handled
            // here, so such tasks stay in this list until a later start with the same ID replaces
            // them.
            transfer.TransferComplete += (s, e) =>
            {
                if (e.State == FileTransferState.Completed)
                {
                    TransferTasks.OnCompleted(inf);
                    Import(task);
                }
            };
            lock (_tasks)
            {
                _tasks.Add(task);
            }
            TransferTasks.Add(inf);
            // The download continues only when no restart is asked for and a partial file exists.
            // Marking it Paused first lets Resume pass its state check, and the download then
            // appends from the file's current length.
            if (restart || !File.Exists(localFileName))
            {
                transfer.Start();
            }
            else
            {
                inf.FileTransferState = FileTransferState.Paused;
                transfer.Resume();
            }
            // Raised after the transfer has been started.
            var handler = BookTaskStarted;
            if (handler != null)
            {
                handler(this, new BookTaskEventArgs(task));
            }
            msg = string.Format("《{0}》已加入下载列表", title);
            return true;
        }

        /// <summary>
        /// 下载完的书籍包导入书架；导入失败时保留文件，任务留在列表
        /// </summary>
        private void Import(BookFileTaskInf task)
        {
            try
            {
                // A false result and an exception both keep the task in the list and leave the
                // downloaded file at its local path.
                if (CommityService.Instance.ImportFile(task.FileTransferInf.LocalFileName, null))
                {
                    lock (_tasks)
                    {
                        _tasks.Remove(task);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("导入下载的书籍失败：" + task.FileTransferInf.LocalFileName, ex);
            }
        }
    }
}
