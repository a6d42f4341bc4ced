namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 提供共享的 IStartDapper
    /// </summary>
    public interface IDapperDao
    {
        /// <summary>
        /// 取共享的 IStartDapper，没有时创建
        /// </summary>
        IStartDapper CreateStartDapper();
    }
}
