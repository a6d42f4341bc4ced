/*
 * Logs elapsed milliseconds between a saved Environment.TickCount and now, tagged with a
 * caller-chosen index, only while the static Enable switch is on.
 */
using System;
using log4net;

namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// 耗时统计
    /// </summary>
    public static class TimeStatistic
    {
        private static readonly ILog _logger = LogManager.GetLogger("TimeStatistic");

        public static bool Enable { get; set; }

        /// <summary>
        /// Enable时记录从startTickCount(Environment.TickCount)到现在的毫秒数，
        /// index区分统计点，message可带格式参数
        /// </summary>
        public static void DumpTimeSpan(int startTickCount, int index, string message = null, params object[] args)
        {
            if (!Enable)
            {
                return;
            }
            // Example: start 1000 and now 1350 give 350 ms; with unchecked int arithmetic the
            // subtraction also stays right across TickCount wrapping.
            int elapsed = Environment.TickCount - startTickCount;
            string text = message == null ? "" : (args == null || args.Length == 0 ? message : string.Format(message, args));
            _logger.InfoFormat("[{0}] {1} 耗时:{2}ms", index, text, elapsed);
        }
    }
}
