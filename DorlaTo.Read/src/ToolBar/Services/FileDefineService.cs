namespace DorlaTo.Read.ToolBar.Services
{
    /// <summary>
    /// 阅读器登记的服务名：与登记时的接口名相同（BookReaderManager按接口名登记）
    /// </summary>
    public static class FileDefineService
    {
        /// <summary>
        /// 阅读器数据(IReaderData)
        /// </summary>
        public const string ReaderDataSvr = "IReaderData";

        /// <summary>
        /// 本地资源管理器(ILocalResourceManager)
        /// </summary>
        public const string ReaderResSvr = "ILocalResourceManager";

        /// <summary>
        /// 网络资源管理器(INetworkResourceManager)
        /// </summary>
        public const string ReaderNetResSvr = "INetworkResourceManager";
    }
}
