namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 一个书籍下载任务：商品信息、本地商品id和传输控制块
    /// </summary>
    public class BookFileTaskInf
    {
        /// <summary>
        /// 服务器的商品信息（commidity）
        /// </summary>
        public object commidity { get; set; }

        /// <summary>
        /// 本地商品id（用户id加平台id）
        /// </summary>
        public string CommidityId { get; set; }

        /// <summary>
        /// 实体包id
        /// </summary>
        public string EntityPackageId { get; set; }

        public FileTransferInf FileTransferInf { get; set; }
    }
}
