/*
 * Progress counts fixed at construction. A percentage is BytesTransferred * 100 /
 * BytesTotalNeedTransferred (512 of 2048 gives 25), which needs a guard for a zero total.
 */
using System;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 传输进度：已传字节数与总字节数
    /// </summary>
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(long bytesTransferred, long bytesTotalNeedTransferred)
        {
            BytesTransferred = bytesTransferred;
            BytesTotalNeedTransferred = bytesTotalNeedTransferred;
        }

        public long BytesTransferred { get; private set; }

        public long BytesTotalNeedTransferred { get; private set; }
    }
}
