/*
 * Keeps one process-wide list of every transfer info, locked on the list itself, and raises static
 * completion and deletion events. Managers add entries as they start transfers and call
 * OnCompleted when one succeeds. Delete removes an entry, cancels it if unfinished, then announces
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.ITransfer;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 程序里全部传输任务：资源和书籍的任务都登记在这里，完成、删除时通知TransferHelper
    /// </summary>
    public static class TransferTasks
    {
        private static readonly List<FileTransferInf> _tasks = new List<FileTransferInf>();

        public static event EventHandler<TransferTaskEventArgs> Completed;

        public static event EventHandler<TransferTaskEventArgs> Deleted;

        public static IList<FileTransferInf> Tasks
        {
            get
            {
                lock (_tasks)
                {
                    // Returns a copy, so callers can enumerate it without holding the lock.
                    return _tasks.ToList();
                }
            }
        }

        public static void Add(FileTransferInf inf)
        {
            lock (_tasks)
            {
                // IDs are not checked; if they repeat, Find and Delete act on the earliest one
                // added.
                _tasks.Add(inf);
            }
        }

        public static FileTransferInf Find(string id)
        {
            lock (_tasks)
            {
                return _tasks.FirstOrDefault(t => t.ID == id);
            }
        }

        internal static void OnCompleted(FileTransferInf inf)
        {
            var handler = Completed;
            if (handler != null)
            {
                // Raised with a null sender, on the thread that raised the transfer's
                // TransferComplete.
                handler(null, new TransferTaskEventArgs(inf));
            }
        }

        /// <summary>
        /// 取消（未结束时）并从列表去掉
        /// </summary>
        public static void Delete(string id)
        {
            FileTransferInf inf;
            lock (_tasks)
            {
                inf = _tasks.FirstOrDefault(t => t.ID == id);
                if (inf == null)
                {
                    // An unknown ID does nothing and raises no event.
                    return;
                }
                _tasks.Remove(inf);
            }
            // Cancel runs after the lock is released, so any completion callbacks it triggers run
            // without the list locked. A paused or failed download is canceled directly here and
            // its partial file is deleted.
            if (inf.FileTransferState != FileTransferState.Completed && inf.FileTransferState != FileTransferState.Canceled)
            {
                inf.Transfer.Cancel();
            }
            var handler = Deleted;
            if (handler != null)
            {
                // Handlers see the task already removed from the list.
                handler(null, new TransferTaskEventArgs(inf));
            }
        }
    }
}
