namespace DorlaTo.Read.ResourceManager
{
    /// <summary>
    /// 本地资源管理器的用法
    /// </summary>
    public enum LocalManagerType
    {
        NORMAL
    }
}
