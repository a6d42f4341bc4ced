/*
 * Formats byte counts for display, scaling by 1024 up to TB.
 */
namespace DorlaTo.ModelService.Read
{
    /// <summary>
    /// 文件大小的显示文字
    /// </summary>
    public static class SizeHelper
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// 按1024进位取最大的单位，保留两位小数（如1536字节为"1.5KB"）
        /// </summary>
        public static string GetText(long size)
        {
            double value = size;
            int unit = 0;
            // Stops at TB, so 2048 TB prints as 2048TB; negative sizes skip the loop and stay in
            // B.
            while (value >= 1024 && unit < Units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return System.Math.Round(value, 2) + Units[unit];
        }
    }
}
