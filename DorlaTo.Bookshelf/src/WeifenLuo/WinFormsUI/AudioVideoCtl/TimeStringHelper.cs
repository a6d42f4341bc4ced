/*
 * Turns a duration in whole seconds into zero-padded minutes and seconds, and adds an hours field
 * only from one hour up.
 */
namespace WeifenLuo.WinFormsUI.AudioVideoCtl
{
    /// <summary>
    /// 播放时长的显示文字
    /// </summary>
    public static class TimeStringHelper
    {
        /// <summary>
        /// 秒数显示为"分:秒"，满一小时为"时:分:秒"（如75为"01:15"，3725为"01:02:05"）
        /// </summary>
        public static string GetTimeString(int seconds)
        {
            if (seconds < 0)
            {
                // Negative input is shown as 00:00.
                seconds = 0;
            }
            int hours = seconds / 3600;
            int minutes = seconds % 3600 / 60;
            int rest = seconds % 60;
            // 3599 gives 59:59 and 3600 gives 01:00:00. Hours above 99 print all their digits.
            return hours > 0 ? string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, rest) : string.Format("{0:00}:{1:00}", minutes, rest);
        }
    }
}
