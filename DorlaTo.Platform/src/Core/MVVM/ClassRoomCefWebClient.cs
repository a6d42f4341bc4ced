/*
 * Declares a CefWebClient subclass whose behavior comes entirely from its base class.
 */
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using RestSharp;
using Newtonsoft.Json.Linq;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// With no access modifier, this class is internal to its assembly.
    /// </summary>
    class ClassRoomCefWebClient : CefWebClient
    {
        public ClassRoomCefWebClient()
        {

        }
    }
}
