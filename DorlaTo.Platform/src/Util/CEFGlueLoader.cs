/*
 * Starts and stops the CEF runtime through CefGlue, logging to the moduleAppStart logger; both
 * calls catch every exception, so a failed load leaves the program running without browser pages
 * instead of stopping startup.
 */
using System;
using log4net;
using Xilium.CefGlue;

namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// CEF3运行时的加载与关闭，在所有窗体之前初始化
    /// </summary>
    public static class CEFGlueLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger("moduleAppStart");

        /// <summary>
        /// 加载并初始化CEF；失败只记日志，程序继续运行（浏览器页面不可用）
        /// </summary>
        public static void InitCEF()
        {
            try
            {
                CefRuntime.Load();
                CefMainArgs mainArgs = new CefMainArgs(Environment.GetCommandLineArgs());
                // A multi-threaded message loop lets CEF run its own UI thread, so the WinForms
                // message loop does not have to pump CEF work.
                CefSettings settings = new CefSettings { MultiThreadedMessageLoop = true };
                CefRuntime.Initialize(mainArgs, settings, null, IntPtr.Zero);
                _logger.Info("CEF初始化完成");
            }
            catch (Exception ex)
            {
                _logger.Error("CEF初始化失败", ex);
            }
        }

        /// <summary>
        /// 关闭CEF
        /// </summary>
        public static void ShutDownCEF()
        {
            try
            {
                CefRuntime.Shutdown();
            }
            catch (Exception ex)
            {
                _logger.Error("CEF关闭失败", ex);
            }
        }
    }
}
