// Stand-in for the Xilium.CefGlue browser engine (CEF): the global cookie manager keeps the
// cookies set for each URL in memory (no page is fetched, so they are never sent anywhere).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xilium.CefGlue
{
    public sealed class CefCookie
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Domain { get; set; }

        public string Path { get; set; }
    }

    public abstract class CefCompletionCallback
    {
        protected abstract void OnComplete();
    }

    public abstract class CefSetCookieCallback
    {
        protected abstract void OnComplete(bool success);

        internal void Complete(bool success)
        {
            OnComplete(success);
        }
    }

    public sealed class CefCookieManager
    {
        private static readonly CefCookieManager _global = new CefCookieManager();
        private readonly List<KeyValuePair<string, CefCookie>> _cookies = new List<KeyValuePair<string, CefCookie>>();

        private CefCookieManager()
        {
        }

        public static CefCookieManager GetGlobal(CefCompletionCallback callback)
        {
            return _global;
        }

        /// <summary>Stores the cookie for the URL, replacing one with the same name.</summary>
        public bool SetCookie(string url, CefCookie cookie, CefSetCookieCallback callback)
        {
            if (string.IsNullOrEmpty(url) || cookie == null || string.IsNullOrEmpty(cookie.Name))
            {
                if (callback != null) callback.Complete(false);
                return false;
            }
            lock (_cookies)
            {
                _cookies.RemoveAll(c => c.Key == url && c.Value.Name == cookie.Name);
                _cookies.Add(new KeyValuePair<string, CefCookie>(url, cookie));
            }
            if (callback != null) callback.Complete(true);
            return true;
        }

        /// <summary>The cookies set for this URL.</summary>
        public IList<CefCookie> GetCookies(string url)
        {
            lock (_cookies)
            {
                return _cookies.Where(c => c.Key == url).Select(c => c.Value).ToList();
            }
        }
    }
}
