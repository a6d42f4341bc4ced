// Stand-in for the Xilium.CefGlue browser engine (CEF): download callbacks. The stand-in page
// side starts a download through CefWebBrowser.StartDownload.
namespace Xilium.CefGlue
{
    public sealed class CefDownloadItem
    {
        internal CefDownloadItem(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public long CurrentSpeed { get; internal set; }
    }

    public sealed class CefBeforeDownloadCallback
    {
        internal CefBeforeDownloadCallback()
        {
        }

        /// <summary>Where the handler asked CEF to save the file (null if it did not continue).</summary>
        public string DownloadPath { get; private set; }

        public void Continue(string downloadPath, bool showDialog)
        {
            // This stub only records the path: showDialog is ignored and nothing is downloaded,
            // whereas CEF goes on to save the file.
            DownloadPath = downloadPath;
        }
    }

    public sealed class CefDownloadItemCallback
    {
        internal CefDownloadItemCallback()
        {
        }

        public bool IsCancelled { get; private set; }

        public void Cancel()
        {
            // This stub only sets the flag, whereas CEF stops the running download.
            IsCancelled = true;
        }
    }

    public abstract class CefDownloadHandler
    {
        protected virtual void OnBeforeDownload(CefBrowser browser, CefDownloadItem downloadItem, string suggestedName, CefBeforeDownloadCallback callback)
        {
        }

        protected virtual void OnDownloadUpdated(CefBrowser browser, CefDownloadItem downloadItem, CefDownloadItemCallback callback)
        {
        }

        internal void BeforeDownload(CefBrowser browser, CefDownloadItem downloadItem, string suggestedName, CefBeforeDownloadCallback callback)
        {
            OnBeforeDownload(browser, downloadItem, suggestedName, callback);
        }

        internal void DownloadUpdated(CefBrowser browser, CefDownloadItem downloadItem, CefDownloadItemCallback callback)
        {
            OnDownloadUpdated(browser, downloadItem, callback);
        }
    }
}
