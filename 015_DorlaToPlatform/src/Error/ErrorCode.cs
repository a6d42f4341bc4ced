namespace DorlaTo.Platform.Error
{
    /// <summary>
    /// 平台错误码，记入日志
    /// </summary>
    public enum ErrorCode
    {
        PlatformNetWorkMonitorConfigUrlError,
        CssLinkerError,
        CssSetterError
    }
}
