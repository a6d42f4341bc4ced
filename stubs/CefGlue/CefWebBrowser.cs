// Stand-in for the Xilium.CefGlue.WindowsForms browser control (CEF); no package registry here
// serves it. The control renders nothing: it records the URL / POST it is told to load
// (LastRequest, Address), raises BrowserCreated, LoadStarted and LoadEnd, and hands process
// messages between the page side (SendProcessMessageFromPage / RendererMessage) and the
// client, the way the renderer would.
using System;
using System.Windows.Forms;

namespace Xilium.CefGlue.WindowsForms
{
    public class CefWebBrowser : Control
    {
        private string _startUrl = "about:blank";

        public CefWebBrowser()
        {
            BrowserSettings = new CefBrowserSettings();
        }

        public CefBrowserSettings BrowserSettings { get; set; }

        public CefWebClient Client { get; set; }

        /// <summary>Null until the control's handle is created.</summary>
        public CefBrowser Browser { get; private set; }

        /// <summary>URL of the last load.</summary>
        public string Address { get; private set; }

        /// <summary>The last request loaded (URL, method, POST data).</summary>
        public CefRequest LastRequest { get; private set; }

        /// <summary>Loaded when the browser is created; setting it afterwards loads it at once.</summary>
        public string StartUrl
        {
            get { return _startUrl; }
            set
            {
                _startUrl = value;
                if (Browser != null)
                {
                    Browser.GetMainFrame().LoadUrl(value);
                }
            }
        }

        public event EventHandler BrowserCreated;

        public event EventHandler LoadStarted;

        public event EventHandler LoadEnd;

        /// <summary>Messages the client sent to the renderer (page side).</summary>
        public event Action<CefProcessMessage> RendererMessage;

        public static CefWebBrowser FromCefBrowser(CefBrowser browser)
        {
            return browser == null ? null : browser.Owner;
        }

        public void InvokeIfRequired(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Browser != null)
            {
                return;
            }
            Browser = new CefBrowser(this);
            CefLifeSpanHandler lifeSpan = Client == null ? null : Client.LifeSpanHandler;
            if (lifeSpan != null)
            {
                lifeSpan.AfterCreated(Browser);
            }
            // As in CEF, the browser starts on StartUrl; a load asked for in BrowserCreated follows it.
            if (!string.IsNullOrEmpty(_startUrl))
            {
                Browser.GetMainFrame().LoadUrl(_startUrl);
            }
            if (BrowserCreated != null)
            {
                BrowserCreated(this, EventArgs.Empty);
            }
        }

        internal void Load(CefRequest request)
        {
            LastRequest = request;
            Address = request.Url;
            if (LoadStarted != null)
            {
                LoadStarted(this, EventArgs.Empty);
            }
            Browser.HasDocument = true;
            if (LoadEnd != null)
            {
                LoadEnd(this, EventArgs.Empty);
            }
        }

        internal void DeliverToPage(CefProcessMessage message)
        {
            Action<CefProcessMessage> handler = RendererMessage;
            if (handler != null)
            {
                handler(message);
            }
        }

        /// <summary>Page side: sends a process message to the client, as the renderer does.</summary>
        public bool SendProcessMessageFromPage(CefProcessMessage message)
        {
            if (Browser == null || Client == null)
            {
                return false;
            }
            return Client.ReceiveProcessMessage(Browser, CefProcessId.Renderer, message);
        }

        /// <summary>Page side: starts a download, which goes to the client's download handler.</summary>
        public CefBeforeDownloadCallback StartDownload(string url, string suggestedName)
        {
            CefBeforeDownloadCallback callback = new CefBeforeDownloadCallback();
            CefDownloadHandler handler = Client == null ? null : Client.DownloadHandler;
            if (Browser != null && handler != null)
            {
                handler.BeforeDownload(Browser, new CefDownloadItem(url), suggestedName, callback);
            }
            return callback;
        }

        internal void CloseBrowser(bool forceClose)
        {
            CefBrowser browser = Browser;
            if (browser == null)
            {
                return;
            }
            CefLifeSpanHandler lifeSpan = Client == null ? null : Client.LifeSpanHandler;
            if (lifeSpan != null)
            {
                if (lifeSpan.Closing(browser) && !forceClose)
                {
                    return;
                }
                lifeSpan.BeforeClose(browser);
            }
            Browser = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseBrowser(true);
            }
            base.Dispose(disposing);
        }
    }
}
