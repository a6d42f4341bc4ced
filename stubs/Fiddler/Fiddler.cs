// Stand-in for FiddlerCore (namespace Fiddler), an HTTP capture proxy library that no registry
// here serves. It has only the members DorlaTo.Platform.Util.HttpMonitor and DorlaToProgram call.
// No proxy is opened: Startup and Shutdown only switch IsStarted, so BeforeRequest is raised only
// by code that calls RaiseBeforeRequest itself.
using System.Collections.Generic;

namespace Fiddler
{
    public delegate void SessionStateHandler(Session oSession);

    public static class FiddlerApplication
    {
        public static event SessionStateHandler BeforeRequest;

        public static bool IsStarted { get; private set; }

        public static void Startup(int iListenPort, bool bRegisterAsSystemProxy, bool bDecryptSSL)
        {
            IsStarted = true;
        }

        public static void Shutdown()
        {
            IsStarted = false;
        }

        /// <summary>
        /// Hands a request to the BeforeRequest handlers while started, as the proxy would.
        /// </summary>
        public static void RaiseBeforeRequest(Session oSession)
        {
            var handler = BeforeRequest;
            if (IsStarted && handler != null)
            {
                handler(oSession);
            }
        }
    }

    public class Session
    {
        public Session(string host, int localProcessID)
        {
            this.host = host;
            LocalProcessID = localProcessID;
            oRequest = new ClientChatter();
        }

        public string host { get; set; }

        public int LocalProcessID { get; private set; }

        public ClientChatter oRequest { get; private set; }
    }

    public class ClientChatter
    {
        public HTTPRequestHeaders headers = new HTTPRequestHeaders();
    }

    public class HTTPHeaders
    {
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A missing header reads as "", as in FiddlerCore.
        /// </summary>
        public string this[string sHeaderName]
        {
            get
            {
                string value;
                return _headers.TryGetValue(sHeaderName, out value) ? value : "";
            }
            set
            {
                _headers[sHeaderName] = value;
            }
        }
    }

    public class HTTPRequestHeaders : HTTPHeaders
    {
    }
}
