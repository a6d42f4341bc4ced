using System;
using DorlaTo.ICore.ITransfer.Args;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 一次文件传输：进度和结束事件在传输线程上触发
    /// </summary>
    public interface IFileTransfer
    {
        event EventHandler<TransferProgressEventArgs> TransferProgress;

        event EventHandler<TransferCompleteEventArgs> TransferComplete;

        /// <summary>
        /// 暂停（已传的部分保留）
        /// </summary>
        void Pause();

        /// <summary>
        /// 从暂停或失败处继续
        /// </summary>
        void Resume();

        /// <summary>
        /// 取消，删除未传完的本地文件
        /// </summary>
        void Cancel();
    }
}
