// Stand-in for the Xilium.CefGlue browser engine (CEF): browser settings are only stored.
namespace Xilium.CefGlue
{
    public enum CefState
    {
        Default,
        Enabled,
        Disabled
    }

    public sealed class CefBrowserSettings
    {
        public CefState UniversalAccessFromFileUrls { get; set; }

        public CefState WebSecurity { get; set; }
    }
}
