/*
 * Asks the platform server whether a newer package exists for the installed version. IsNeedUpdate
 * reads the version from updateconfig/update.xml under the startup folder. It posts that version,
 * the productType app setting and the branch type to getUpdatePackInfo. A failed request, a
 * missing result, or an absent or false isUpdate all count as "no update".
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;
using RestSharp;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.XmlHelper;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Core.VModel
{
    /// <summary>
    /// 检查升级: 与升级程序相同的 getUpdatePackInfo 请求 (版本取自 updateconfig/update.xml)
    /// </summary>
    public class AutoUpdateHelper
    {
        /// <summary>
        /// True when the server offers a newer package; updateContent is then its description.
        /// </summary>
        public bool IsNeedUpdate(out string updateContent)
        {
            // Set first so that every false return leaves updateContent as "" and never unassigned
            // text.
            updateContent = "";
            // A missing file or version element throws here, and this method does not catch it, so
            // the caller gets the exception.
            string version = XElement.Load(Path.Combine(Application.StartupPath, "updateconfig", "update.xml")).Element("version").Value;
            var request = WebRequest.Create("getUpdatePackInfo", "appRequest", Method.POST);
            request.AddWebParam("version", version);
            request.AddWebParam("productType", ConfigAppSettingsHelper.GetStringValue("productType", ""));
            request.AddWebParam("projectType", XMlHelperForVType.Instance.BranchType);
            var client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            var response = client.Execute<JObject>(request);
            JObject result = response.AccessSccuessed ? response.GetPropertieFromBody<JObject>("result") : null;
            // The nullable cast turns a missing isUpdate into null, and ?? then makes that false.
            if (result == null || !((bool?)result["isUpdate"] ?? false))
            {
                return false;
            }
            updateContent = (string)result["description"] ?? "";
            return true;
        }
    }
}
