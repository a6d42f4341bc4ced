namespace DorlaTo.ICore.IReader
{
    /// <summary>
    /// 阅读记录服务
    /// </summary>
    public interface IRecBook
    {
    }
}
