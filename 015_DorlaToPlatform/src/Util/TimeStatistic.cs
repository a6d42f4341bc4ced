namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// 耗时统计
    /// </summary>
    public static class TimeStatistic
    {
        public static bool Enable { get; set; }
    }
}
