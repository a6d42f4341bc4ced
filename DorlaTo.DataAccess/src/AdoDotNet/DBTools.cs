/*
 * Issues new numeric text keys for local SQLite tables. Under one static lock, GetPids takes the
 * larger of the table's highest all-digit id and the highest key this process has already issued
 * for that table. It counts up from there and records the new highest key. GetPid is the
 * single-key case.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Text.RegularExpressions;
using DorlaTo.DataAccess.DBHlper;
using DorlaTo.ICore;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 本地数据库工具：为表生成新主键。主键为数字文本，取表中现有最大的数字主键与
    /// 本进程已发出的最大主键中较大者加1，所以已取得但尚未插入的主键不会再次发出。
    /// 程序启动时以"DBTools"登记为 IDataBaseTools。
    /// </summary>
    public class DBTools : IDataBaseTools
    {
        /// <summary>
        /// Static, so every DBTools instance shares one lock and one issued-key record.
        /// </summary>
        private static readonly object _locked = new object();

        /// <summary>
        /// 本进程中各表已发出的最大主键
        /// </summary>
        private static readonly Dictionary<string, long> _issuedPids = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Allows only letters, digits and underscores, not starting with a digit, because the name
        /// is formatted straight into the SQL.
        /// </summary>
        private static readonly Regex _tableNamePattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// 取表的一个新主键
        /// </summary>
        /// <param name="tableName">表名</param>
        public string GetPid(string tableName)
        {
            return GetPids(tableName, 1)[0];
        }

        /// <summary>
        /// 取表的 count 个连续的新主键
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="count">个数</param>
        public string[] GetPids(string tableName, int count)
        {
            // 表名拼进SQL，只接受标识符
            if (tableName == null || !_tableNamePattern.IsMatch(tableName))
            {
                throw new ArgumentException("无效的表名:" + tableName, "tableName");
            }
            // A count of 0 returns an empty array but still records the table's current maximum.
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            lock (_locked)
            {
                // Example: the table maximum is 7 and 9 was already issued. Then last is 9, count
                // 2 gives "10" and "11", and 11 is recorded.
                long last = GetMaxNumericPid(tableName);
                long issued;
                if (_issuedPids.TryGetValue(tableName, out issued) && issued > last)
                {
                    last = issued;
                }
                var pids = new string[count];
                for (int i = 0; i < count; i++)
                {
                    pids[i] = (++last).ToString(CultureInfo.InvariantCulture);
                }
                _issuedPids[tableName] = last;
                return pids;
            }
        }

        /// <summary>
        /// 生成一个随机的文本主键（32位小写十六进制）
        /// </summary>
        public string GenerateEncKey()
        {
            return commidity.GenerateEncKey();
        }

        /// <summary>
        /// 表中全为数字的主键的最大值，没有时为0
        /// </summary>
        private static long GetMaxNumericPid(string tableName)
        {
            // Ids that are empty or contain a non-digit are skipped. Ids are limited to 18 digits
            // so the cast fits in a 64-bit integer. MAX over no rows gives NULL, which is returned
            // as 0.
            string sql = string.Format(
                "SELECT MAX(CAST(id AS INTEGER)) FROM [{0}] WHERE id <> '' AND id NOT GLOB '*[^0-9]*' AND length(id) <= 18;",
                tableName);
            using (SQLiteConnection conn = ConnFactory.CreateConnection())
            using (var command = new SQLiteCommand(sql, conn))
            {
                object result = command.ExecuteScalar();
                return result == null || result == DBNull.Value ? 0L : Convert.ToInt64(result, CultureInfo.InvariantCulture);
            }
        }
    }
}
