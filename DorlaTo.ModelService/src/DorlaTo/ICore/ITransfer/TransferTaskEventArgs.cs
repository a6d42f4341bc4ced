/*
 * Event data naming the FileTransferInf that finished or was removed, set once in the constructor.
 */
using System;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 传输任务完成或被删除
    /// </summary>
    public class TransferTaskEventArgs : EventArgs
    {
        public TransferTaskEventArgs(FileTransferInf fileTransferInf)
        {
            FileTransferInf = fileTransferInf;
        }

        public FileTransferInf FileTransferInf { get; private set; }
    }
}
