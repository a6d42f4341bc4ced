// Stand-in for the caldario branch's OAuth sign-in service (BranchServerAuth.CaldarioAuthlogin), which
// can't be had here: form POSTs to caldario/code (username, password: a code, or status 0 and a message
// when they do not match), caldario/token (code: an access token), caldario/uid (access_token: the
// user's uid) and caldario/userinfo (uid: the account's details). Data list "caldarioAccounts"
// [{username, password, uid, name, roleId, schoolname, userOrgName, secondLevel}]; the codes and tokens
// handed out are kept in "caldarioGrants". Also the platform's checkAccountSync: whether the account
// is one of "accounts".
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly bool CaldarioRegistered = RegisterPage("caldario/code", c => CaldarioPage(c, CaldarioCode))
            && RegisterPage("caldario/token", c => CaldarioPage(c, CaldarioToken))
            && RegisterPage("caldario/uid", c => CaldarioPage(c, CaldarioUid))
            && RegisterPage("caldario/userinfo", c => CaldarioPage(c, CaldarioUserInfo))
            && Register("checkAccountSync", (p, r) => new JObject { { "result", FindAccount((string)p["account"]) != null } });

        private static void CaldarioPage(HttpListenerContext context, Func<NameValueCollection, JObject> answer)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                Write(context.Response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(answer(form).ToString(Formatting.None)));
            }
        }

        private static JObject CaldarioCode(NameValueCollection form)
        {
            var account = Find("caldarioAccounts", "username", form["username"]);
            if (account == null || (string)account["password"] != form["password"])
            {
                return new JObject { { "status", "0" }, { "msg", "用户名或密码错误" } };
            }
            var code = Guid.NewGuid().ToString("N");
            List("caldarioGrants").Add(new JObject { { "code", code }, { "username", account["username"] } });
            return new JObject { { "status", "1" }, { "code", code } };
        }

        /// <summary>
        /// A code is good for one token.
        /// </summary>
        private static JObject CaldarioToken(NameValueCollection form)
        {
            var grant = Find("caldarioGrants", "code", form["code"]);
            if (grant == null)
            {
                return new JObject { { "status", "false" } };
            }
            grant.Remove("code");
            grant["access_token"] = Guid.NewGuid().ToString("N");
            return new JObject { { "status", "true" }, { "access_token", grant["access_token"] }, { "expires_in", "86400" } };
        }

        private static JObject CaldarioUid(NameValueCollection form)
        {
            var grant = Find("caldarioGrants", "access_token", form["access_token"]);
            var account = grant == null ? null : Find("caldarioAccounts", "username", (string)grant["username"]);
            return account == null ? new JObject { { "status", "false" } } : new JObject { { "status", "true" }, { "uid", account["uid"] } };
        }

        private static JObject CaldarioUserInfo(NameValueCollection form)
        {
            var account = Find("caldarioAccounts", "uid", form["uid"]);
            if (account == null)
            {
                return new JObject { { "status", "false" } };
            }
            var info = (JObject)account.DeepClone();
            info.Remove("password");
            return new JObject { { "status", "true" }, { "UserInfo", info } };
        }
    }
}
