namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 资源传输任务的回调（完成、进度、取消）
    /// </summary>
    public delegate void ResourceFileTaskComHandler(ResourceFileTaskInf taskInf);
}
