// Stand-in for the platform server's services behind the client's service layer (DorlaTo.ModelService): data
// dictionary sync, user info and account sync, commodity lookups and pushes, and the multimedia
// book address. Data lists: "dics" [{dicID, parentId, dicName, dicLevel, dicOrderBy, dicStatus,
// childCount, cascadeDicIds, sysAdmin}] with "dicVersion" (a number); "accounts" (as for sign-in,
// plus center_user_key, subjects [{subject_id, subject_name}], grades [{grade_id, grade_name}],
// semester_id); "commodities" [commitySvr fields, plus isbn]; "multimediaBooks" [{bookId, url}].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly bool ServicesRegistered = Register("isNeedUpdateDic", (p, r) => new JObject { { "version", (long?)_data["dicVersion"] ?? 0 } })
            && Register("sync_ClientMetaData", (p, r) => Ok(List("dics")))
            && Register("user_getUserInfoByUserId", UserInfo)
            && Register("orgSync", (p, r) => new JObject { { "result", List("accounts").Any(a => (string)a["org_id"] == (string)p["org_id"]) ? "true" : "false" } })
            && Register("accountSync", AccountSync)
            && Register("sh_GetCommidityBookList", CommodityBookList)
            && Register("book_BookInfoISBN", (p, r) => new JObject { { "result", new JArray(List("commodities").Where(c => (string)c["isbn"] == (string)p["isbn"]).Select(c => new JObject { { "isbn", c["isbn"] }, { "title", c["com_name"] } })) } })
            && Register("scptBookPush", BookPush)
            && RegisterPage("account/shop_queryMultimediaUserUrl.anys", MultimediaUserUrl);

        private static JObject AccountByUserId(string userId)
        {
            return List("accounts").OfType<JObject>().FirstOrDefault(a => userId != null && ((string)a["user_id"] == userId || (string)a["account"] == userId));
        }

        /// <summary>
        /// The platform's record of the account: its center key, school, type, subjects, grades and term.
        /// </summary>
        private static JToken UserInfo(JObject param, HttpListenerRequest request)
        {
            var user = AccountByUserId((string)param["userId"]);
            if (user == null)
            {
                return Error("1");
            }
            var isTeacher = ((int?)user["account_type"] ?? 1) == 1;
            var grades = (user["grades"] as JArray) ?? new JArray();
            var info = new JObject
            {
                { "sysUser", new JObject { { "center_user_key", user["center_user_key"] }, { "School_Org_id", user["org_id"] }, { "user_type", user["user_type"] } } }
            };
            if (isTeacher)
            {
                info["teacherSubjectInfo"] = (user["subjects"] as JArray) ?? new JArray();
                info["teacherInfo"] = new JObject { { "semester_id", user["semester_id"] } };
                info["teacherClassInfo"] = grades;
            }
            else
            {
                var grade = grades.FirstOrDefault();
                info["studentInfo"] = new JObject { { "grade_id", grade == null ? null : grade["grade_id"] }, { "grade_name", grade == null ? null : grade["grade_name"] }, { "semester_id", user["semester_id"] } };
            }
            return new JObject { { "result", info } };
        }

        /// <summary>
        /// Gives the account its center key (kept from then on) when its school is the one sent.
        /// </summary>
        private static JToken AccountSync(JObject param, HttpListenerRequest request)
        {
            var user = AccountByUserId((string)param["user_id"]);
            if (user == null || (string)user["org_id"] != (string)param["school_org_id"])
            {
                return Error("1");
            }
            if (string.IsNullOrEmpty((string)user["center_user_key"]))
            {
                user["center_user_key"] = "CU" + (string)param["school_org_id"] + "_" + (string)user["user_id"];
            }
            return new JObject { { "centerUserKey", user["center_user_key"] } };
        }

        /// <summary>
        /// _APP_BOOK_IDS is a list of quoted ids ('a','b'); a commodity matches by com_id or ID_ENTITY.
        /// </summary>
        private static JToken CommodityBookList(JObject param, HttpListenerRequest request)
        {
            var ids = ((string)param["_APP_BOOK_IDS"] ?? "").Split(',').Select(s => s.Trim().Trim('\'')).Where(s => s.Length > 0).ToList();
            return new JArray(List("commodities").Where(c => ids.Contains((string)c["com_id"]) || ids.Contains((string)c["ID_ENTITY"])));
        }

        /// <summary>
        /// Textbooks (com_type 1) of the subjects and grades sent (comma lists; an empty list takes all).
        /// </summary>
        private static JToken BookPush(JObject param, HttpListenerRequest request)
        {
            Func<string, List<string>> split = name => ((string)param[name] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var subjects = split("subjectIds");
            var grades = split("gradeLevelIds");
            return new JObject
            {
                { "result", new JArray(List("commodities").Where(c => (long?)c["com_type"] == 1
                    && (subjects.Count == 0 || subjects.Contains((string)c["subject_id"]))
                    && (grades.Count == 0 || grades.Contains((string)c["grade_level_id"])))) }
            };
        }

        private static void MultimediaUserUrl(HttpListenerContext context)
        {
            var bookId = context.Request.QueryString["bookId"];
            var book = List("multimediaBooks").FirstOrDefault(b => (string)b["bookId"] == bookId);
            var answer = new JObject { { "multimediaUserUrl", book == null ? null : book["url"] } };
            Write(context.Response, "application/json", Encoding.UTF8.GetBytes(answer.ToString()));
        }
    }
}
