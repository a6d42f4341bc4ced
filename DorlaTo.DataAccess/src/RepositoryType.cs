namespace DorlaTo.DataAccess
{
    /// <summary>
    /// Storage backend choice: EF, ADO.NET, or a binary file format. The other names are the ones
    /// the callers use for the local SQLite database (served by the ADO.NET repositories) and for
    /// the user's local or remote copy of a table, which is the same local database here.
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
        Database,
        /// <summary>
        /// 本地SQLite数据库
        /// </summary>
        SQLITE,
        Sqlite,
        SQLiteServer,
        /// <summary>
        /// 直接执行SQL
        /// </summary>
        RawSql,
        /// <summary>
        /// 本地数据
        /// </summary>
        Local,
        /// <summary>
        /// 服务器数据的本地副本
        /// </summary>
        Remote,
        /// <summary>
        /// 程序自己的数据
        /// </summary>
        DorlaTo
    } 
}
