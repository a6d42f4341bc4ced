/*
 * Wraps a FileTransferInf together with the caller's Param so callbacks can find their context. ID
 * and LocalFullFileName read through to the transfer record and are null while it is unset.
 */
namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 一个资源传输任务：传输控制块、本地文件和调用者带的参数
    /// </summary>
    public class ResourceFileTaskInf
    {
        /// <summary>
        /// 任务id（同FileTransferInf.ID）
        /// </summary>
        public string ID
        {
            // Reads live from FileTransferInf, so a change to its ID shows here at once.
            get { return FileTransferInf == null ? null : FileTransferInf.ID; }
        }

        public FileTransferInf FileTransferInf { get; set; }

        /// <summary>
        /// 本地文件全名
        /// </summary>
        public string LocalFullFileName
        {
            get { return FileTransferInf == null ? null : FileTransferInf.LocalFileName; }
        }

        /// <summary>
        /// 调用者的参数，回调时原样带回
        /// </summary>
        public object Param { get; set; }

        /// <summary>
        /// 任务对应的资源（同Param）
        /// </summary>
        public object Resource
        {
            get { return Param; }
        }
    }
}
