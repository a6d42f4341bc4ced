/*
 * Error codes handed to the business-layer handler and written to the log; their values follow
 * declaration order from 0.
 */
namespace DorlaTo.Platform.Error
{
    /// <summary>
    /// 平台错误码，记入日志
    /// </summary>
    public enum ErrorCode
    {
        PlatformNetWorkMonitorConfigUrlError,
        CssLinkerError,
        CssSetterError,
        EC_UPLOAD_ERROR,
        ERROR_SAVE_WRONGANSWER,
        ERROR_DELETE_WRONGANSWER,
        ERROR_SYNCHRONOUS_WRONGANSWER
    }
}
