/*
 * Logs a user in against an external account service and mirrors the account onto the platform
 * server. CaldarioAuthlogin runs a chain of HTTP posts (code, token, uid, user info), each feeding
 * the next. It then hands the profile to BranchCheckUser, which calls CheckUserIsExist and, when
 * the account is absent, AsyncUser. Both of those go through GetWebClientResult, which builds a
 * POST on a container-resolved WebClient and always appends the platform and app keys. MD5Encrypt
 * is a standalone hashing helper.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using RestSharp;
using DorlaTo.Common;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Global;
using DorlaTo.Common.Json;
using DorlaTo.Core.Models;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;


namespace DorlaTo.Core.OAuth
{
    public class BranchServerAuth
    {
        /// <summary>
        /// Hashes the UTF-8 bytes of the input with MD5 and writes each of the 16 digest bytes as
        /// two lowercase hex digits, so the result is always 32 characters.
        /// </summary>
        public string MD5Encrypt(string pToEncrypt)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] inputBye;
            byte[] OutByte;
            inputBye = System.Text.Encoding.UTF8.GetBytes(pToEncrypt);
            OutByte = md5.ComputeHash(inputBye);
            StringBuilder stb = new StringBuilder();
            for (int i = 0; i < OutByte.Length; i++)
            {
                stb.AppendFormat("{0:x2}", OutByte[i]);

            }
            return stb.ToString();

        }

        //结果用于有天津用户状态下同步账号
        private bool BranchCheckUser(string userID, string name, ref string ErrorMessage, string city = null, string county = null, string school = null)
        {
            // Returns false when the account already exists or AsyncUser reports success. It stays
            // true only when the account was missing and the sync failed, which is also the only
            // path that sets ErrorMessage.
            var result = true;
            if (!CheckUserIsExist(userID))
            {
                if (!AsyncUser(userID, name, city, county, school))
                {
                    ErrorMessage = "账号同步失败";

                }
                else
                {
                    result = false;

                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Caller parameters are added first, then platformKey and appKey, and the response's
        /// deserialized Entity is returned as T. A non-null baseurl replaces the resolved client's
        /// BaseUrl before the request is built.
        /// </summary>
        public T GetWebClientResult<T>(string interfaceID, Dictionary<string, object> parameters, string baseurl = null)
        {
            var webClient = SetWebClient();

            if (baseurl != null)
            {
                webClient.BaseUrl = new Uri(baseurl);
            }
            var webRequest = WebRequest.Create(interfaceID, "appRequest", Method.POST);
            foreach (var p in parameters)
            {
                webRequest.AddWebParam(p.Key, p.Value);
            }
            // The keys come from the product project's resources and are added to every request,
            // so callers never pass them.
            var platformKey = GlobalVariant.Instance.ProductProject.Resource.platformKey;
            var appKey = GlobalVariant.Instance.ProductProject.Resource.appKey;

            webRequest.AddWebParam("platformKey", platformKey);
            webRequest.AddWebParam("appKey", appKey);

            var webres = webClient.Execute<T>(webRequest);
            return webres.Entity;

        }

        public static WebClient SetWebClient()
        {

            // Resolves through the app-wide service locator's Unity container, so the WebClient's
            // setup and lifetime are whatever that container registers.
            return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
        }
        /// <summary>
        /// Posts the account to checkAccountSync and returns the server's result flag; a true value
        /// makes BranchCheckUser skip the sync.
        /// </summary>
        public bool CheckUserIsExist(string userID)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("account", userID);
            var webres = GetWebClientResult<ResutlCheckUser>("checkAccountSync", parameters);

            return webres.result;


        }
        public bool AsyncUser(string id, string name, string city = null, string county = null, string school = null)
        {
            // Trimming happens before anything is sent, so a null id or name throws
            // NullReferenceException here.
            id = id.Trim();
            name = name.Trim();
            var parameters = new Dictionary<string, object>();
            parameters.Add("account", id);
            parameters.Add("name", name);
            parameters.Add("userType", "26");
            parameters.Add("role", "0");  //学生数据
            // City, county and school are added only when non-null; empty strings are still
            // posted.
            if (city != null)
            {
                parameters.Add("city", city);
            }
            if (county != null)
            {
                parameters.Add("county", county);
            }
            if (school != null)
            {
                parameters.Add("school", school);
            }
            var webres = GetWebClientResult<ResutlAnsyUser>("userSync", parameters);
            // Only a result code of exactly 5 counts as success; any other code returns false.
            if (webres.result == 5)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //天津账号登录
        public bool CaldarioAuthlogin(string account, string password, ref string ErrorMessage)
        {
            // Starts true, and only a completed BranchCheckUser call can change it. A status other
            // than "0" or "1" therefore returns true with no ErrorMessage set.
            var result = true;
            var codeid = "YOUR_CODE_ID";
            var redirect_uri = "www.edu-vendor.example";
            //1.********************************获取code开始
            var caldariocode = ConfigAppSettingsHelper.GetStringValue("caldariocode", "");
            var postdata = new Dictionary<string, string>();
            postdata.Add("username", account);
            postdata.Add("password", password);
            postdata.Add("codeid", codeid);
            postdata.Add("redirect_uri", redirect_uri);
            // Only this first post carries the password; later steps send the code, then the
            // access token, then the uid. All four posts use the same 30000 timeout argument and
            // UTF-8 encoding.
            var responcestring = CommonHttpHelper.GetResponseString(CommonHttpHelper.CreatePostHttpResponse(caldariocode, postdata, 30000, null, System.Text.Encoding.UTF8, null));

            var caldariocodecick = JsonHelper.GetObjectByJson<CaldarioCode>(responcestring);


            // Status "0" copies the server's msg into ErrorMessage; only status "1" continues the
            // chain.
            if (caldariocodecick.status == "0")
            {
                ErrorMessage = caldariocodecick.msg;
            }
            else if (caldariocodecick.status == "1")
            {

                //2.*********************************获取code结束
                //3.*********************************获取token开始
                var caldariotoken = ConfigAppSettingsHelper.GetStringValue("caldariotoken", "");
                var postdatatoken = new Dictionary<string, string>();
                postdatatoken.Add("code", caldariocodecick.code);
                postdatatoken.Add("codeid", codeid);
                postdatatoken.Add("redirect_uri", redirect_uri);

                var responcestringtoken = CommonHttpHelper.GetResponseString(CommonHttpHelper.CreatePostHttpResponse(caldariotoken, postdatatoken, 30000, null, System.Text.Encoding.UTF8, null));

                // These posts and parses sit outside the try block, so any exception raised here
                // propagates to the caller instead of becoming an ErrorMessage.
                var caldariotokenclick = JsonHelper.GetObjectByJson<CaldarioToken>(responcestringtoken);
                //3.*********************************获取token结束
                //4.*********************************获取uid开始
                var caldarioUid = ConfigAppSettingsHelper.GetStringValue("caldariouid", "");
                var postdatauid = new Dictionary<string, string>();
                postdatauid.Add("access_token", caldariotokenclick.access_token);
                postdatauid.Add("codeid", codeid);

                var responcestringUid = CommonHttpHelper.GetResponseString(CommonHttpHelper.CreatePostHttpResponse(caldarioUid, postdatauid, 30000, null, System.Text.Encoding.UTF8, null));

                var caldariouidclick = JsonHelper.GetObjectByJson<CaldarioUid>(responcestringUid);
                //4.*********************************获取uid结束
                //5.*********************************jia载用户信息开始
                var getinfo = ConfigAppSettingsHelper.GetStringValue("caldariouserinfo", "");
                var uid = caldariouidclick.uid;
                var postinfo = new Dictionary<string, string>();
                postinfo.Add("uid", uid);

                var userinfo = CommonHttpHelper.GetResponseString(CommonHttpHelper.CreatePostHttpResponse(getinfo, postinfo, 30000, null, System.Text.Encoding.UTF8, null));

                //5.*********************************jia载用户信息结束

                try
                {
                    var userinfoc = JsonHelper.GetObjectByJson<CaldarioModel>(userinfo);
                    // Only a roleId of "3" proceeds. The profile then fills BranchCheckUser's
                    // optional arguments by position: userOrgName as city, secondLevel as county
                    // and schoolname as school.
                    if (userinfoc.UserInfo.roleId == "3")
                    {
                        result = BranchCheckUser(account, userinfoc.UserInfo.name, ref ErrorMessage, userinfoc.UserInfo.userOrgName, userinfoc.UserInfo.secondLevel, userinfoc.UserInfo.schoolname);
                    }
                    else
                    {
                        ErrorMessage = "用户角色错误";
                    }

                }
                catch (Exception e)
                {
                    // Any exception from parsing the profile or from the sync calls becomes the
                    // error message, and result keeps its initial true.
                    ErrorMessage = e.Message;
                }
            }

            return result;

        }

    }
}
