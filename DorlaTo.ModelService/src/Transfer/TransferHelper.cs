/*
 * Gives one consumer a view of the shared transfer registry. It lists tasks, pauses or resumes
 * them by ID, and re-raises the registry's static completion and deletion events with itself as
 * sender. It subscribes in the constructor and unsubscribes in Dispose; until Dispose runs, the
 * static events keep the instance reachable and its handlers keep firing.
 */
using System;
using System.Collections.Generic;
using DorlaTo.ICore.ITransfer;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 传输任务列表的视图（以"TransferHelper"登记，每次取得一个新的）：
    /// 转发全部任务的完成、删除事件，Dispose后不再转发
    /// </summary>
    public class TransferHelper : ITransferHelper
    {
        public TransferHelper()
        {
            TransferTasks.Completed += OnCompleted;
            TransferTasks.Deleted += OnDeleted;
        }

        public IList<FileTransferInf> FileTransferInfList
        {
            // Returns a new copy of the registry on each read.
            get { return TransferTasks.Tasks; }
        }

        public event EventHandler<TransferTaskEventArgs> TransferTaskCompeleted;

        public event EventHandler<TransferTaskEventArgs> TransferTaskDeleted;

        private void OnCompleted(object sender, TransferTaskEventArgs e)
        {
            var handler = TransferTaskCompeleted;
            if (handler != null)
            {
                // The static event is raised with a null sender, so this re-raise supplies the
                // helper instead.
                handler(this, e);
            }
        }

        private void OnDeleted(object sender, TransferTaskEventArgs e)
        {
            var handler = TransferTaskDeleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void PauseTransfer(string id)
        {
            // An unknown ID is ignored. A task found here may belong to either manager.
            var inf = TransferTasks.Find(id);
            if (inf != null)
            {
                inf.Transfer.Pause();
            }
        }

        public void ResumeTransfer(string id)
        {
            var inf = TransferTasks.Find(id);
            if (inf != null)
            {
                inf.Transfer.Resume();
            }
        }

        public void DeleResByLoading(string id)
        {
            TransferTasks.Delete(id);
        }

        public void Dispose()
        {
            TransferTasks.Completed -= OnCompleted;
            TransferTasks.Deleted -= OnDeleted;
        }
    }
}
