/*
 * Opens connections to the local SQLite file and makes sure its tables exist. Every call returns a
 * new connection that the caller owns. The first successful call in the process also creates the
 * db folder and runs the schema script. The shared _schemaChecked flag, guarded by _locked, makes
 * that setup run once, even when callers on several threads connect at the same time.
 */
using System;
using System.Data.SQLite;
using System.IO;
using log4net;
using DorlaTo.Common;

namespace DorlaTo.DataAccess.DBHlper
{
    /// <summary>
    /// 本地SQLite数据库连接工厂。数据库文件为程序目录下的 db\UClass3.0Client.db3
    /// (CommonStringDefinition.ADOEntitiesConnectionString)，进程内第一次连接时执行
    /// db\schema.sql 建立缺少的表。
    /// </summary>
    public static class ConnFactory
    {
        private static readonly ILog _logger = LogManager.GetLogger("dao");
        private static readonly object _locked = new object();
        /// <summary>
        /// This becomes true after the first CreateSchema call that does not throw. That includes
        /// the case where the script file is missing, so a missing script is logged once and is not
        /// retried later in the process.
        /// </summary>
        private static bool _schemaChecked;

        /// <summary>
        /// 建表脚本文件名（程序目录下的 db\schema.sql）
        /// </summary>
        private static string SchemaFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", "schema.sql"); }
        }

        /// <summary>
        /// 创建并打开一个新连接，调用者负责关闭
        /// </summary>
        /// <returns>已打开的连接</returns>
        public static SQLiteConnection CreateConnection()
        {
            // 连接串中程序目录后直接接 db\，所以程序目录以分隔符结尾（有的运行环境给出的没有）
            string baseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            // The base directory is put into the connection string template; for example "C:\app"
            // and "C:\app\" both become "C:\app\".
            var builder = new SQLiteConnectionStringBuilder(
                string.Format(CommonStringDefinition.ADOEntitiesConnectionString, baseDir));
            // 连接串中的 db\ 在非Windows系统上换成本机的目录分隔符
            builder.DataSource = builder.DataSource.Replace('\\', Path.DirectorySeparatorChar);

            lock (_locked)
            {
                if (!_schemaChecked)
                {
                    // This creates the folder that holds the database file before opening, since
                    // SQLite will not create missing folders. CreateDirectory does nothing if the
                    // folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(builder.DataSource));
                }
            }

            var conn = new SQLiteConnection(builder.ConnectionString);
            conn.Open();

            lock (_locked)
            {
                if (!_schemaChecked)
                {
                    // If the script throws, the flag stays false and the next CreateConnection
                    // runs the script again. In that case the exception leaves this method without
                    // returning conn.
                    CreateSchema(conn);
                    _schemaChecked = true;
                }
            }
            return conn;
        }

        /// <summary>
        /// 执行建表脚本（脚本中均为 CREATE TABLE IF NOT EXISTS，已有的表不变）
        /// </summary>
        private static void CreateSchema(SQLiteConnection conn)
        {
            string file = SchemaFileName;
            if (!File.Exists(file))
            {
                _logger.ErrorFormat("数据库建表脚本不存在-{0}", file);
                return;
            }
            using (var command = new SQLiteCommand(File.ReadAllText(file), conn))
            {
                // The whole file is sent as one command text, so it may contain several
                // statements.
                command.ExecuteNonQuery();
            }
        }
    }
}
