/*
 * Holds every current transfer and lets callers pause, resume or remove one by its
 * FileTransferInf.ID. Completion and removal are announced through the two events.
 */
using System;
using System.Collections.Generic;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 传输任务列表（以"TransferHelper"登记）：全部上传下载任务及其完成、删除通知
    /// </summary>
    public interface ITransferHelper : IDisposable
    {
        /// <summary>
        /// 当前的传输任务（未删除的）
        /// </summary>
        IList<FileTransferInf> FileTransferInfList { get; }

        event EventHandler<TransferTaskEventArgs> TransferTaskCompeleted;

        event EventHandler<TransferTaskEventArgs> TransferTaskDeleted;

        void PauseTransfer(string id);

        void ResumeTransfer(string id);

        /// <summary>
        /// 取消并删除任务
        /// </summary>
        void DeleResByLoading(string id);
    }
}
