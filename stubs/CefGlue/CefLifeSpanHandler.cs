// Stand-in for the Xilium.CefGlue browser engine (CEF): life-span callbacks, called by the
// stand-in browser when it is created and closed.
namespace Xilium.CefGlue
{
    public enum CefWindowOpenDisposition
    {
        Unknown,
        CurrentTab,
        SingletonTab,
        NewForegroundTab,
        NewBackgroundTab,
        NewPopup,
        NewWindow
    }

    public sealed class CefPopupFeatures
    {
    }

    public sealed class CefWindowInfo
    {
    }

    public abstract class CefLifeSpanHandler
    {
        /// <summary>
        /// No stub code calls this, so popups never reach it, unlike CEF, which calls it before a
        /// popup is opened.
        /// </summary>
        protected virtual bool OnBeforePopup(CefBrowser browser, CefFrame frame, string targetUrl, string targetFrameName, CefWindowOpenDisposition targetDisposition, bool userGesture, CefPopupFeatures popupFeatures, CefWindowInfo windowInfo, ref CefClient client, CefBrowserSettings settings, ref bool noJavascriptAccess)
        {
            return false;
        }

        protected virtual void OnAfterCreated(CefBrowser browser)
        {
        }

        protected virtual bool DoClose(CefBrowser browser)
        {
            return false;
        }

        protected virtual void OnBeforeClose(CefBrowser browser)
        {
        }

        internal void AfterCreated(CefBrowser browser)
        {
            OnAfterCreated(browser);
        }

        internal bool Closing(CefBrowser browser)
        {
            return DoClose(browser);
        }

        internal void BeforeClose(CefBrowser browser)
        {
            OnBeforeClose(browser);
        }
    }
}
