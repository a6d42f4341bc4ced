/*
 * Writes timing marks through the log4net logger named PerformanceCounter at Debug level, so
 * nothing is written unless that logger is enabled for Debug.
 */
using System;
using log4net;

namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// 性能测试记录：把某一步的时刻（或从开始时刻起的耗时）写进日志
    /// </summary>
    public static class DebugHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger("PerformanceCounter");

        /// <summary>
        /// 记录这一步发生的时刻
        /// </summary>
        /// <param name="message">步骤说明</param>
        public static void PerformanceCounter(string message)
        {
            // Records the wall-clock time of day with milliseconds, such as 09:15:02.347.
            _logger.Debug(string.Format("{0}：{1:HH:mm:ss.fff}", message, DateTime.Now));
        }

        /// <summary>
        /// 记录从startTime到现在的耗时（毫秒）
        /// </summary>
        /// <param name="message">步骤说明</param>
        /// <param name="startTime">开始时刻</param>
        public static void PerformanceCounter(string message, DateTime startTime)
        {
            // The elapsed time is a wall-clock difference in fractional milliseconds, such as
            // 12.5, so a change to the system clock in between distorts it.
            _logger.Debug(string.Format("{0}：{1}毫秒", message, (DateTime.Now - startTime).TotalMilliseconds));
        }
    }
}
