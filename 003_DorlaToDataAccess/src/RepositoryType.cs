namespace DorlaTo.DataAccess
{
    /// <summary>
    /// Storage backend choice: EF, ADO.NET, or a binary file format.
    /// </summary>
    public enum RepositoryType
    {
        /// <summary>
        /// 使用EF6
        /// </summary>
        EF,
        /// <summary>
        /// 使用ADO.NET
        /// </summary>
        ADO,
        /// <summary>
        /// 使用BIN文件格式存储
        /// </summary>
        Bin,
        /// <summary>
        /// 使用本地数据库
        /// </summary>
        Database
    } 
}
