/*
 * A transfer's states; Completed, Canceled and Failed are the ending states.
 */
namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 文件传输状态
    /// </summary>
    public enum FileTransferState
    {
        Waiting,
        Transferring,
        Paused,
        Completed,
        Canceled,
        Failed
    }
}
