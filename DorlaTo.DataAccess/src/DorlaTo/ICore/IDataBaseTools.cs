namespace DorlaTo.ICore
{
    /// <summary>
    /// 本地数据库工具：生成主键（以"DBTools"登记）
    /// </summary>
    public interface IDataBaseTools
    {
        /// <summary>
        /// 取表的一个新数字主键
        /// </summary>
        string GetPid(string tableName);

        /// <summary>
        /// 取表的 count 个连续的新数字主键
        /// </summary>
        string[] GetPids(string tableName, int count);

        /// <summary>
        /// 生成一个随机的文本主键（32位十六进制）
        /// </summary>
        string GenerateEncKey();
    }
}
