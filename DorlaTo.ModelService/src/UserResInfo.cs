/*
 * Exchanges a login ticket for the user's id. Getorgacount posts the ticket and the product keys
 * from the app settings as an "authentication" request through the WebClient registered as
 * "PlatformWebClient", then reads userid from the response body.
 */
using RestSharp;
using DorlaTo.Common.CharHelper;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Parameters;
using DorlaTo.Common.Global;
using DorlaTo.Common;
using Microsoft.Practices.Unity;
namespace DorlaTo.ModelService
{
    public class UserResInfo 
    {

        public string Getorgacount(string ticket)
        {
            // Missing settings fall back to empty strings, which are still sent.
            string _productKey = ConfigAppSettingsHelper.GetStringValue("productkey", "");
            string _productOwnerkey = ConfigAppSettingsHelper.GetStringValue("productownerkey", "");
            string userorgAccount = "";
            WebClient _webclient = MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>().Resolve<WebClient>("PlatformWebClient");
            WebRequest _webRequest = WebRequest.Create("authentication", "appRequest", RestSharp.Method.POST);
            _webRequest.AddWebParam("ticket", ticket);
            _webRequest.AddWebParam("pkey", _productOwnerkey);
            _webRequest.AddWebParam("appkey", _productKey);

            WebResponse<object> _webResponse = _webclient.Execute<object>(_webRequest);
            if (_webResponse.AccessSccuessed)
            {
                userorgAccount = _webResponse.GetPropertieFromBody<string>("userid");
            }
            // An empty string means the request failed; on success this is whatever userid held.
            return userorgAccount;
        }
    }
}
