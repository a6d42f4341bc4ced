/*
 * Process-wide singleton, created eagerly behind a private constructor, that runs one SQL text per
 * call on a connection from ConnFactory and disposes it afterwards.
 */
using System.Data.SQLite;
using DorlaTo.DataAccess.DBHlper;

namespace DorlaTo.Common.DBHelper
{
    /// <summary>
    /// 在本地数据库(ConnFactory打开的数据库文件)上直接执行SQL
    /// </summary>
    public class SqliteDBHelper
    {
        private static readonly SqliteDBHelper _instance = new SqliteDBHelper();

        public static SqliteDBHelper GetInstance
        {
            get { return _instance; }
        }

        private SqliteDBHelper()
        {
        }

        /// <summary>
        /// 执行SQL（可以是以;分隔的多条语句），返回受影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            // A new connection is taken for each call and disposed with the command, so nothing,
            // not even a transaction, spans two calls.
            using (SQLiteConnection conn = ConnFactory.CreateConnection())
            using (var command = new SQLiteCommand(sql, conn))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
