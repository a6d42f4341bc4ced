/*
 * Downloads learning-bag files by handing each one to the shared resource transfer service and
 * tracking it in process-wide lists. StartftpTask checks the target path, records the task, starts
 * the transfer to a .temp file and hooks progress. The service then calls Completed, which renames
 * the file and moves the task to the finished list, or Stopped, which drops cancelled tasks and
 * reports errors. Raise sends events to every live manager, so any instance sees tasks started by
 * another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.ITransfer.Model;
using DorlaTo.Platform.Core.App;
using log4net;
using Microsoft.Practices.Unity;

namespace DorlaTo.LearningBags.Transfer
{
    /// <summary>
    /// 学习袋文件下载（以"LearningBagManager"登记，每次取得一个新的）：由资源传输（"ResourceTaskManager"）下载到
    /// 学习袋目录\作业id\文件名.temp，完成后改为文件名。任务列表为全部实例共用，事件转发给未Dispose的实例
    /// </summary>
    public class LearningBagManager : ILearningBagManager
    {
        private const string TempExtension = ".temp";
        private static readonly ILog _logger = LogManager.GetLogger("LearningBagManager");
        /// <summary>
        /// _tasks and _completed are static, shared by all instances and locked on themselves.
        /// </summary>
        private static readonly List<LearningBagTaskInf> _tasks = new List<LearningBagTaskInf>();
        private static readonly List<LearningBagTaskInf> _completed = new List<LearningBagTaskInf>();
        /// <summary>
        /// Holds every constructed manager until its Dispose; Raise walks this list, so an
        /// undisposed manager keeps receiving events.
        /// </summary>
        private static readonly List<LearningBagManager> _managers = new List<LearningBagManager>();

        public LearningBagManager()
        {
            lock (_managers)
            {
                _managers.Add(this);
            }
        }

        public event Action<LearningBagTaskInf> TaskCompeleted;

        public event Action<LearningBagTaskInf> TaskCancel;

        public event Action<LearningBagTaskInf> TaskStarted;

        public List<LearningBagTaskInf> FileCompletedList
        {
            // Hands out the live list itself, unlike FileTaskInfList, so callers lock it while
            // changing it.
            get { return _completed; }
        }

        public List<LearningBagTaskInf> FileTaskInfList
        {
            get
            {
                lock (_tasks)
                {
                    // A snapshot copy; adding to it or removing from it does not change the shared
                    // task list.
                    return _tasks.ToList();
                }
            }
        }

        private static IResourceFileManager ResourceTasks
        {
            get { return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager"); }
        }

        public void StartftpTask(string remoteFile, List<object> ftpServers, string homeworkID, string fileID, long size, string title,
            Action<string, long, long> progress, string scope, out string msg)
        {
            msg = "";
            // Entries that are not FtpServerInf are ignored here, while the full list is still
            // passed on to StartftpDownload.
            var servers = ftpServers.OfType<FtpServerInf>().ToList();
            if (servers.Count == 0)
            {
                msg = "没有可用的文件服务器";
                return;
            }
            // 与页面打开、删除文件时的路径相同；文件须在学习袋目录内
            string fileName = remoteFile.Substring(remoteFile.LastIndexOf('/') + 1);
            // E.g. remoteFile "a/b/x.doc" with homeworkID "h1" gives UserLearningPath\h1\x.doc; a
            // null homeworkID puts the file directly in the learning path.
            string localFile = Path.Combine(GlobalVariant.Instance.UserLearningPath, homeworkID ?? "", fileName);
            // root ends with exactly one separator, so a sibling folder whose name only starts
            // with the learning path's name fails the prefix test.
            string root = Path.GetFullPath(GlobalVariant.Instance.UserLearningPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // An empty name (a remoteFile ending in '/') or a homeworkID with ".." that leaves the
            // folder is rejected before anything is recorded.
            if (string.IsNullOrEmpty(fileName) || !Path.GetFullPath(localFile).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                msg = "文件名无效";
                return;
            }
            // Servers that already carry a remote file name keep it; only blank ones get
            // remoteFile.
            foreach (FtpServerInf server in servers.Where(s => string.IsNullOrEmpty(s.Remotefilename)))
            {
                server.Remotefilename = remoteFile;
            }
            var task = new LearningBagTaskInf { FileId = fileID, HomeworkId = homeworkID, Scope = scope, LocalFullFileName = localFile };
            lock (_tasks)
            {
                // Added before starting so that Completed or Stopped can remove it; until
                // FileTransferInf is set below, Find skips it.
                _tasks.Add(task);
            }
            // Each transfer is named with a fresh GUID. The download lands on localFile plus .temp
            // and is renamed only in Completed.
            ResourceFileTaskInf started = ResourceTasks.StartftpDownload(ftpServers, localFile + TempExtension, title, Guid.NewGuid().ToString(),
                rt => Completed(task, rt), task, null, rt => Stopped(task, rt, progress));
            task.FileTransferInf = started.FileTransferInf;
            // When the service reports a size of 0, the caller's size is used instead.
            if (task.FileTransferInf.RemoteFileSize == 0)
            {
                task.FileTransferInf.RemoteFileSize = size;
            }
            ReportProgress(task, progress);
            Raise(m => m.TaskStarted, task);
        }

        /// <summary>
        /// 每半秒报告一次进度（已下载字节数、这段时间的每秒字节数），下载完的最后一块也报告
        /// </summary>
        private static void ReportProgress(LearningBagTaskInf task, Action<string, long, long> progress)
        {
            if (progress == null)
            {
                return;
            }
            var watch = Stopwatch.StartNew();
            long lastMs = 0, lastBytes = 0;
            task.FileTransferInf.Transfer.TransferProgress += (s, e) =>
            {
                long ms = watch.ElapsedMilliseconds;
                // Updates less than 500 ms apart are dropped unless the file is complete, so the
                // last block is always reported.
                if (ms - lastMs < 500 && e.BytesTransferred < e.BytesTotalNeedTransferred)
                {
                    return;
                }
                // 重新下载时已下载字节数从0开始
                long bytes = e.BytesTransferred >= lastBytes ? e.BytesTransferred - lastBytes : e.BytesTransferred;
                // Bytes since the last report, scaled to per second: e.g. 256000 bytes over 500 ms
                // gives 512000. Max(1, …) avoids dividing by zero when two reports fall in the
                // same millisecond.
                long speed = bytes * 1000 / Math.Max(1, ms - lastMs);
                lastMs = ms;
                lastBytes = e.BytesTransferred;
                progress(task.FileTransferInf.ID, e.BytesTransferred, speed);
            };
        }

        private static void Completed(LearningBagTaskInf task, ResourceFileTaskInf rt)
        {
            task.FileTransferInf = rt.FileTransferInf;
            try
            {
                // Any older copy is deleted first, because File.Move fails when the destination
                // exists.
                if (File.Exists(task.LocalFullFileName))
                {
                    File.Delete(task.LocalFullFileName);
                }
                File.Move(rt.LocalFullFileName, task.LocalFullFileName);
            }
            catch (Exception ex)
            {
                // A failed rename is only logged; the task still counts as completed.
                _logger.Error("学习袋文件改名失败：" + task.LocalFullFileName, ex);
            }
            lock (_tasks)
            {
                _tasks.Remove(task);
            }
            lock (_completed)
            {
                // A re-download of the same local file replaces its earlier entry, so each path
                // appears once.
                _completed.RemoveAll(d => d.LocalFullFileName == task.LocalFullFileName);
                _completed.Add(task);
            }
            Raise(m => m.TaskCompeleted, task);
        }

        /// <summary>
        /// 取消的任务去掉；出错的任务留在列表（可以继续），以每秒0字节报告
        /// </summary>
        private static void Stopped(LearningBagTaskInf task, ResourceFileTaskInf rt, Action<string, long, long> progress)
        {
            task.FileTransferInf = rt.FileTransferInf;
            // Cancelled tasks leave the list; any other stop keeps the task so ResumeTransfer can
            // still find it.
            if (rt.FileTransferInf.FileTransferState == FileTransferState.Canceled)
            {
                lock (_tasks)
                {
                    _tasks.Remove(task);
                }
                Raise(m => m.TaskCancel, task);
            }
            else if (progress != null)
            {
                // Reports the size of the partial .temp file (0 if absent) with speed 0.
                progress(rt.ID, File.Exists(rt.LocalFullFileName) ? new FileInfo(rt.LocalFullFileName).Length : 0, 0);
            }
        }

        private static void Raise(Func<LearningBagManager, Action<LearningBagTaskInf>> handler, LearningBagTaskInf task)
        {
            LearningBagManager[] managers;
            lock (_managers)
            {
                // The snapshot is taken under the lock, so handlers can create or dispose managers
                // while the loop runs.
                managers = _managers.ToArray();
            }
            foreach (LearningBagManager manager in managers)
            {
                Action<LearningBagTaskInf> h = handler(manager);
                try
                {
                    if (h != null)
                    {
                        h(task);
                    }
                }
                catch (Exception ex)
                {
                    // 在传输线程上触发，异常不能传出去
                    _logger.Error("学习袋任务事件处理出错", ex);
                }
            }
        }

        private static LearningBagTaskInf Find(string transferID)
        {
            lock (_tasks)
            {
                // Tasks without a FileTransferInf yet are never matched.
                return _tasks.FirstOrDefault(t => t.FileTransferInf != null && t.FileTransferInf.ID == transferID);
            }
        }

        public void CancelTask(string transferID)
        {
            if (Find(transferID) != null)
            {
                // Only ids of tracked tasks are passed on; the task leaves the list in Stopped,
                // not here.
                ResourceTasks.DeleResByLoading(transferID);
            }
        }

        public void PauseTransfer(string transferID)
        {
            var task = Find(transferID);
            if (task != null)
            {
                task.FileTransferInf.Transfer.Pause();
            }
        }

        public void ResumeTransfer(string transferID)
        {
            var task = Find(transferID);
            if (task != null)
            {
                task.FileTransferInf.Transfer.Resume();
            }
        }

        public void DelComTransfer(string fileID)
        {
            List<LearningBagTaskInf> removed;
            lock (_completed)
            {
                removed = _completed.Where(d => d.FileId == fileID).ToList();
                _completed.RemoveAll(d => d.FileId == fileID);
            }
            foreach (LearningBagTaskInf task in removed)
            {
                // Each removed entry's transfer is also passed to DeleResByLoading by its transfer
                // id.
                ResourceTasks.DeleResByLoading(task.FileTransferInf.ID);
            }
        }

        public void Dispose()
        {
            lock (_managers)
            {
                // After this the instance receives no more events, while the shared lists remain.
                _managers.Remove(this);
            }
        }
    }
}
