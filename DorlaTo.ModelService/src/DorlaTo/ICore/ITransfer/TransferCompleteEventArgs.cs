/*
 * Event data for the end of a transfer: the final state and, for failures, the exception. It lives
 * in the Args sub-namespace, so users need that namespace.
 */
using System;

namespace DorlaTo.ICore.ITransfer.Args
{
    /// <summary>
    /// 传输结束（完成、取消或失败）
    /// </summary>
    public class TransferCompleteEventArgs : EventArgs
    {
        public TransferCompleteEventArgs(FileTransferState state, Exception error)
        {
            State = state;
            Error = error;
        }

        public FileTransferState State { get; private set; }

        /// <summary>
        /// 失败的原因（其他状态为null）
        /// </summary>
        public Exception Error { get; private set; }
    }
}
