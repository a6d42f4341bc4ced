// Stand-in for the Xilium.CefGlue.WindowsForms client classes (CEF). As in the project's
// CefGlue build, CefWebClient has a parameterless constructor and the life-span / display
// handlers are public and overridable.
namespace Xilium.CefGlue.WindowsForms
{
    public class CefWebClient : CefClient
    {
        private readonly CefLifeSpanHandler _lifeSpanHandler;
        private readonly CefDisplayHandler _displayHandler;

        public CefWebClient()
            : this(null)
        {
        }

        public CefWebClient(CefWebBrowser core)
        {
            _lifeSpanHandler = new CefWebLifeSpanHandler(core);
            _displayHandler = new CefWebDisplayHandler(core);
        }

        protected override CefLifeSpanHandler GetLifeSpanHandler()
        {
            return _lifeSpanHandler;
        }

        protected override CefDisplayHandler GetDisplayHandler()
        {
            return _displayHandler;
        }
    }

    public class CefWebLifeSpanHandler : CefLifeSpanHandler
    {
        public CefWebLifeSpanHandler(CefWebBrowser core)
        {
        }
    }

    public class CefWebDisplayHandler : CefDisplayHandler
    {
        public CefWebDisplayHandler(CefWebBrowser core)
        {
        }
    }
}
