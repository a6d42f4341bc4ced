/*
 * Two wrappers that run an action and log any exception instead of letting it propagate; the
 * business variant adds error and cleanup callbacks.
 */
using System;
using log4net;

namespace DorlaTo.Platform.Error
{
    /// <summary>
    /// 业务层统一异常处理：记录日志，不向上抛出
    /// </summary>
    public static class ExcepionHandler
    {
        private static readonly ILog _logger = LogManager.GetLogger("ExcepionHandler");

        /// <summary>
        /// 执行action；异常记日志后执行errorAction；finallyAction总是执行
        /// </summary>
        public static void TryCatchBussinessLayer(Action action, ErrorCode code, Action errorAction = null, Action finallyAction = null)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The enum value is the log message, so the code appears in the log by name.
                _logger.Error(code, ex);
                if (errorAction != null)
                {
                    // An exception thrown by errorAction is not caught here and does propagate,
                    // after finallyAction runs.
                    errorAction();
                }
            }
            finally
            {
                if (finallyAction != null)
                {
                    finallyAction();
                }
            }
        }

        /// <summary>
        /// 界面层：异常记日志，不打断界面
        /// </summary>
        public static void TryCatchUILayer(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                _logger.Error("UILayer", ex);
            }
        }
    }
}
