/*
 * CefGlue browser client that exchanges string messages between the program and the page's
 * renderer process, using two message names with the body always in argument 0. Incoming web page
 * messages go to an overridable hook, function messages go to a settable callback, and all other
 * messages fall through to the base client. Outgoing messages of both kinds are built and sent by
 * the shared Post helper.
 */
using System;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// 页面与程序之间的消息客户端：
    /// 页面发来的"dorlato_webPageMessage"交给OnWebPageMessageReceived，
    /// "dorlato_functionMessage"交给FunctionMessageReceived；
    /// PostWebPageMessage / PostFunctionMessage 把消息（第0个参数）发给页面。
    /// </summary>
    public class UcCefClient : CefWebClient
    {
        public const string WebPageMessageName = "dorlato_webPageMessage";
        public const string FunctionMessageName = "dorlato_functionMessage";

        public UcCefClient(CefWebBrowser core)
            : base(core)
        {
        }

        /// <summary>
        /// 页面调用程序函数的消息（JSON）
        /// </summary>
        public Action<string> FunctionMessageReceived { get; set; }

        protected override bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message)
        {
            switch (message.Name)
            {
                case WebPageMessageName:
                    return OnWebPageMessageReceived(browser, message.Arguments.GetString(0));
                case FunctionMessageName:
                    // Copying the callback first means a concurrent reset cannot null it between
                    // the check and the call.
                    Action<string> handler = FunctionMessageReceived;
                    if (handler == null)
                    {
                        // With no callback set the message is reported as unhandled, and the base
                        // client is not consulted.
                        return false;
                    }
                    handler(message.Arguments.GetString(0));
                    return true;
            }
            return base.OnProcessMessageReceived(browser, sourceProcess, message);
        }

        /// <summary>
        /// 页面消息，子类处理后返回true
        /// </summary>
        protected virtual bool OnWebPageMessageReceived(CefBrowser browser, string messageBody)
        {
            return false;
        }

        /// <summary>
        /// 向页面发送消息；浏览器尚未创建时返回false
        /// </summary>
        public static bool PostWebPageMessage(CefBrowser browser, string messageBody)
        {
            return Post(browser, WebPageMessageName, messageBody);
        }

        /// <summary>
        /// 让页面执行一段脚本
        /// </summary>
        public bool PostFunctionMessage(CefBrowser browser, string script)
        {
            return Post(browser, FunctionMessageName, script);
        }

        private static bool Post(CefBrowser browser, string name, string body)
        {
            if (browser == null)
            {
                return false;
            }
            // Each call creates a new process message named for its kind and sends it to the
            // renderer; the result is whatever SendProcessMessage reports.
            CefProcessMessage message = CefProcessMessage.Create(name);
            message.Arguments.SetString(0, body);
            return browser.SendProcessMessage(CefProcessId.Renderer, message);
        }
    }
}
