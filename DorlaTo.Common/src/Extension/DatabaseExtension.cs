/*
 * Conversions between .NET values and the text and integer forms stored in the SQLite columns.
 */
using System;
using System.Globalization;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 本地数据库（SQLite）字段值转换：日期存为文本，布尔存为0/1
    /// </summary>
    public static class DatabaseExtension
    {
        /// <summary>
        /// 日期转数据库文本（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string ToDatabaseText(this DateTime value)
        {
            // Invariant culture keeps separators and digits fixed in any locale; milliseconds and
            // Kind are dropped, e.g. 14:05:09.750 becomes 14:05:09.
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 布尔转数据库整数，true为1，false为0
        /// </summary>
        public static long ToDatabaseLong(this bool value)
        {
            return value ? 1L : 0L;
        }

        /// <summary>
        /// 数据库整数转布尔，非0为true
        /// </summary>
        public static bool FromDatabaseLong(this long value)
        {
            // Any non-zero value, e.g. 2 or -1, reads as true.
            return value != 0L;
        }
    }
}
