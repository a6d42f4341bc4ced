/*
 * Copies the cookies that WebClient holds for each of its four service URIs into CEF's global
 * cookie store. Only the name and value of each cookie are carried over, keyed to the URI they
 * were read for. It runs as a CEF task, and any exception is logged and swallowed, so a failure
 * part-way leaves the cookies already copied in place.
 */
using System;
using System.Net;
using log4net;
using Xilium.CefGlue;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 把WebClient登录得到的Cookie（主服务、CAS、资源平台、资源平台CAS）复制到CEF的全局Cookie中，
    /// 页面打开时即为已登录。须投递到CEF的IO线程执行
    /// </summary>
    public class SetCookieTask : CefTask
    {
        private static readonly ILog _logger = LogManager.GetLogger("SetCookieTask");

        protected override void Execute()
        {
            try
            {
                var manager = CefCookieManager.GetGlobal(null);
                foreach (Uri uri in new[] { WebClient.ValtetroUri, WebClient.CasUri, WebClient.ResPlatformUri, WebClient.ResPlatformCasUri })
                {
                    // A null URI is skipped rather than passed to GetCookies.
                    if (uri == null)
                    {
                        continue;
                    }
                    // 只复制名称和值，作用范围由目标URL决定
                    foreach (Cookie c in WebClient.Cookies.GetCookies(uri))
                    {
                        manager.SetCookie(uri.ToString(), new CefCookie { Name = c.Name, Value = c.Value }, null);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SetCookieTask.Execute", ex);
            }
        }
    }
}
