/*
 * Whether a transfer downloads or uploads; kept in the Enum sub-namespace.
 */
namespace DorlaTo.ICore.ITransfer.Enum
{
    /// <summary>
    /// 传输方向
    /// </summary>
    public enum TransferDirection
    {
        Download,
        Upload
    }
}
