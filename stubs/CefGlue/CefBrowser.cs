// Stand-in for the Xilium.CefGlue browser engine (CEF): a CefBrowser belongs to one
// stand-in CefWebBrowser control and hands loads and renderer-bound messages to it.
using System;
using Xilium.CefGlue.WindowsForms;

namespace Xilium.CefGlue
{
    public sealed class CefBrowser
    {
        private readonly CefBrowserHost _host;
        private readonly CefFrame _mainFrame;

        internal CefBrowser(CefWebBrowser owner)
        {
            Owner = owner;
            _host = new CefBrowserHost(this);
            _mainFrame = new CefFrame(this);
        }

        internal CefWebBrowser Owner { get; private set; }

        public bool IsPopup
        {
            // Always false in this stub, unlike CEF, which reports true for a browser that was
            // opened as a popup.
            get { return false; }
        }

        /// <summary>True once something was loaded.</summary>
        public bool HasDocument { get; internal set; }

        public CefBrowserHost GetHost()
        {
            return _host;
        }

        public CefFrame GetMainFrame()
        {
            return _mainFrame;
        }

        /// <summary>Messages to the renderer go to the control's page side.</summary>
        public bool SendProcessMessage(CefProcessId target, CefProcessMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (target != CefProcessId.Renderer || Owner == null)
            {
                return false;
            }
            // The message goes straight to the control's RendererMessage handlers on the caller's
            // thread, whereas CEF queues it to another process.
            Owner.DeliverToPage(message);
            return true;
        }
    }

    public sealed class CefBrowserHost
    {
        private readonly CefBrowser _browser;

        internal CefBrowserHost(CefBrowser browser)
        {
            _browser = browser;
        }

        /// <summary>The stand-in has no native browser window.</summary>
        public IntPtr GetWindowHandle()
        {
            // Always IntPtr.Zero here, unlike CEF, which returns the browser's native window
            // handle.
            return IntPtr.Zero;
        }

        public void CloseBrowser(bool forceClose)
        {
            if (_browser.Owner != null)
            {
                _browser.Owner.CloseBrowser(forceClose);
            }
        }
    }

    public sealed class CefFrame
    {
        private readonly CefBrowser _browser;

        internal CefFrame(CefBrowser browser)
        {
            _browser = browser;
        }

        public void LoadRequest(CefRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (_browser.Owner != null)
            {
                _browser.Owner.Load(request);
            }
        }

        public void LoadUrl(string url)
        {
            CefRequest request = CefRequest.Create();
            request.Url = url;
            LoadRequest(request);
        }
    }
}
