/*
 * Calls two account endpoints on the platform through the WebClient registered under the name
 * PlatformWebClient. One fetches user information; the other synchronizes an organisation, then a
 * user account, and returns the key the server hands back. Both return null whenever a request
 * fails, so callers get no error detail.
 */
using RestSharp;
using DorlaTo.Common.CharHelper;
using DorlaTo.Model;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.Core.Parameters;
using DorlaTo.Common.Global;

namespace DorlaTo.ModelService
{
    public class UserInfSvrManager
    {
        /// <summary>
        /// 通过登录账号的orgaccount取得账号信息
        /// </summary>
        /// <param name="orgAccount"></param>
        /// <returns></returns>
        public UserinfoSysResult user_getUserInfoByOrgAccount(string orgAccount)
        {
            WebClient _webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>("PlatformWebClient");
            WebRequest _webRequest = WebRequest.Create("user_getUserInfoByUserId", "appRequest", RestSharp.Method.POST);
            // The argument is sent as the userId parameter of user_getUserInfoByUserId.
            _webRequest.AddWebParam("userId", orgAccount);
            WebResponse<UserinfoSysResult> _webResponse = _webclient.Execute<UserinfoSysResult>(_webRequest);
            if (_webResponse.AccessSccuessed)
            {
                return _webResponse.Entity;
            }
            return null;
        }

        /// <summary>
        /// 帐户同步
        /// </summary>
        /// <returns></returns>
        public string accountSync(string user_id ,string school_org_id)
        {
            WebClient _webclient;
            _webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>("PlatformWebClient");
            WebRequest _webRequest = WebRequest.Create("orgSync", "appRequest", RestSharp.Method.POST);
            _webRequest.AddWebParam("org_id", school_org_id);
            WebResponse<object> _webResponse = _webclient.Execute<object>(_webRequest);
            if (_webResponse.AccessSccuessed)
            {
                // The account step runs only when the org sync body's result is exactly the string
                // true; any other value, including True, ends with null.
                if(_webResponse.GetPropertieFromBody<string>("result") == "true"){
                    _webRequest = WebRequest.Create("accountSync", "appRequest", RestSharp.Method.POST);
                    _webRequest.AddWebParam("user_id", user_id);
                    _webRequest.AddWebParam("school_org_id", school_org_id);
                    WebResponse<object> _webResponse2 = _webclient.Execute<object>(_webRequest);
                    if (_webResponse2.AccessSccuessed)
                    {
                        // The centerUserKey value from the second response body is the result;
                        // user_id is sent only in this second request.
                        return _webResponse2.GetPropertieFromBody<string>("centerUserKey");
                    }
                }
            }
            return null;
        }
    }
}
