// Stand-in for the Xilium.CefGlue browser engine (CEF): display callbacks (the stand-in has
// no page, so nothing writes to the console).
namespace Xilium.CefGlue
{
    public abstract class CefDisplayHandler
    {
        protected virtual bool OnConsoleMessage(CefBrowser browser, string message, string source, int line)
        {
            return false;
        }
    }
}
