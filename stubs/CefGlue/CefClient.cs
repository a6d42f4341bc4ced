// Stand-in for the Xilium.CefGlue browser engine (CEF): the client supplies handlers and
// receives process messages, as in CefGlue; the stand-in browser calls it.
namespace Xilium.CefGlue
{
    public abstract class CefClient
    {
        protected virtual CefLifeSpanHandler GetLifeSpanHandler()
        {
            return null;
        }

        protected virtual CefDisplayHandler GetDisplayHandler()
        {
            return null;
        }

        protected virtual CefDownloadHandler GetDownloadHandler()
        {
            return null;
        }

        protected virtual bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message)
        {
            return false;
        }

        internal CefLifeSpanHandler LifeSpanHandler
        {
            get { return GetLifeSpanHandler(); }
        }

        internal CefDownloadHandler DownloadHandler
        {
            get { return GetDownloadHandler(); }
        }

        internal bool ReceiveProcessMessage(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message)
        {
            return OnProcessMessageReceived(browser, sourceProcess, message);
        }
    }
}
