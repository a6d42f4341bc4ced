// Stand-in for the platform server's class space: cl_getJoinClassNameAndNum and the class pages
// the client opens under class/*.do (create, search, join, class info, sharing, Q&A, notices).
// Data lists: "classes" [{class_num, class_name, s_creator_id, org_name}], "classJoins"
// [{class_num, userId}] (stored by create and join), and, for the pages that only show data,
// "classShares" [{class_num, title, userId}], "classQuestions" [{class_num, title, userId,
// answerUserIds: [..]}], "classNotices" [{class_num, title, content}]. The pages know the user
// from the CASTGC session cookie; after a create or join the page calls
// window.external.AddClass(class_name, class_num), as the client's script object expects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly bool ClassSpaceRegistered = Register("cl_getJoinClassNameAndNum", (p, r) => Ok(new JArray(JoinedClasses((string)p["userId"]))))
            && RegisterPage("class/getOrgName.do", c => ClassPage(c, (user, args) => "<p>学校：" + Html((string)user["org_name"]) + "</p>"
                + "<form action=\"createClass.do\" method=\"post\">班级名称 <input name=\"className\"/><input type=\"submit\" value=\"创建班级\"/></form>"))
            && RegisterPage("class/createClass.do", c => ClassPage(c, CreateClass))
            && RegisterPage("class/searchClass.do", c => ClassPage(c, SearchClass))
            && RegisterPage("class/joinClass.do", c => ClassPage(c, JoinClass))
            && RegisterPage("class/getClassInfoByClassNum.do", c => ClassPage(c, ClassInfo))
            && RegisterPage("class/getClassSharingManage.do", c => ClassPage(c, (user, args) =>
                Items(List("classShares").Where(s => (string)s["class_num"] == args["classNum"]), "班级共享")))
            && RegisterPage("class/getAllQA.do", c => ClassPage(c, Questions))
            && RegisterPage("class/getClassAnnByClassNum.do", c => ClassPage(c, (user, args) =>
                Items(List("classNotices").Where(s => (string)s["class_num"] == args["classNum"]), "班级公告")));

        private static IEnumerable<JObject> JoinedClasses(string userId)
        {
            var joined = List("classJoins").Where(j => (string)j["userId"] == userId).Select(j => (string)j["class_num"]).ToList();
            return List("classes").OfType<JObject>().Where(c => joined.Contains((string)c["class_num"]))
                .Select(c => new JObject { { "class_name", c["class_name"] }, { "class_num", c["class_num"] }, { "s_creator_id", c["s_creator_id"] } });
        }

        /// <summary>
        /// Answers a class page for the signed-in user (403 without a session): the query string
        /// and a form body together are the page's arguments.
        /// </summary>
        private static void ClassPage(HttpListenerContext context, Func<JObject, Dictionary<string, string>, string> body)
        {
            var cookie = context.Request.Cookies["CASTGC"];
            var session = cookie == null ? null : List("sessions").FirstOrDefault(s => (string)s["CASTGC"] == cookie.Value);
            var user = session == null ? null : FindAccount((string)session["account"]);
            if (user == null)
            {
                context.Response.StatusCode = 403;
                return;
            }
            var args = new Dictionary<string, string>();
            var query = context.Request.QueryString;
            foreach (var key in query.AllKeys.Where(k => k != null))
            {
                args[key] = query[key];
            }
            if (context.Request.HasEntityBody)
            {
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    foreach (var key in form.AllKeys.Where(k => k != null))
                    {
                        args[key] = form[key];
                    }
                }
            }
            var html = "<html><head><meta charset=\"utf-8\"/></head><body>" + body(user, args) + "</body></html>";
            Write(context.Response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
        }

        private static string Html(string text)
        {
            return HttpUtility.HtmlEncode(text ?? "");
        }

        private static string Arg(Dictionary<string, string> args, string name)
        {
            string value;
            return args.TryGetValue(name, out value) ? (value ?? "").Trim() : "";
        }

        /// <summary>
        /// The page tells the client (window.external) that the user now belongs to the class.
        /// </summary>
        private static string Joined(JToken cls)
        {
            return "<p>" + Html((string)cls["class_name"]) + "（" + Html((string)cls["class_num"]) + "）</p><script>window.external.AddClass("
                + HttpUtility.JavaScriptStringEncode((string)cls["class_name"], true) + "," + HttpUtility.JavaScriptStringEncode((string)cls["class_num"], true) + ");</script>";
        }

        /// <summary>
        /// A new class gets the next free six-digit number; its creator is its first member.
        /// </summary>
        private static string CreateClass(JObject user, Dictionary<string, string> args)
        {
            var name = Arg(args, "className");
            if (name.Length == 0)
            {
                return "<p class=\"error\">请填写班级名称</p>";
            }
            var num = (100001 + List("classes").Count).ToString();
            while (List("classes").Any(c => (string)c["class_num"] == num))
            {
                num = (int.Parse(num) + 1).ToString();
            }
            var cls = new JObject { { "class_num", num }, { "class_name", name }, { "s_creator_id", user["user_id"] }, { "org_name", user["org_name"] } };
            List("classes").Add(cls);
            List("classJoins").Add(new JObject { { "class_num", num }, { "userId", user["user_id"] } });
            return Joined(cls);
        }

        /// <summary>
        /// Classes whose number is the keyword or whose name contains it, each with a join link.
        /// </summary>
        private static string SearchClass(JObject user, Dictionary<string, string> args)
        {
            var key = Arg(args, "keyword");
            var html = "<form action=\"searchClass.do\">班级号或名称 <input name=\"keyword\" value=\"" + Html(key) + "\"/><input type=\"submit\" value=\"查找\"/></form>";
            if (key.Length == 0)
            {
                return html;
            }
            var found = List("classes").Where(c => (string)c["class_num"] == key || ((string)c["class_name"] ?? "").Contains(key)).ToList();
            if (found.Count == 0)
            {
                return html + "<p class=\"empty\">没有找到班级</p>";
            }
            return html + "<ul>" + string.Concat(found.Select(c => "<li class=\"class\">" + Html((string)c["class_name"]) + "（" + Html((string)c["class_num"])
                + "）<a href=\"joinClass.do?classNum=" + HttpUtility.UrlEncode((string)c["class_num"]) + "\">加入</a></li>")) + "</ul>";
        }

        private static string JoinClass(JObject user, Dictionary<string, string> args)
        {
            var cls = List("classes").FirstOrDefault(c => (string)c["class_num"] == Arg(args, "classNum"));
            if (cls == null)
            {
                return "<p class=\"error\">班级不存在</p>";
            }
            if (!List("classJoins").Any(j => (string)j["class_num"] == (string)cls["class_num"] && (string)j["userId"] == (string)user["user_id"]))
            {
                List("classJoins").Add(new JObject { { "class_num", cls["class_num"] }, { "userId", user["user_id"] } });
            }
            return Joined(cls);
        }

        private static string ClassInfo(JObject user, Dictionary<string, string> args)
        {
            var cls = List("classes").FirstOrDefault(c => (string)c["class_num"] == Arg(args, "classNum"));
            if (cls == null)
            {
                return "<p class=\"error\">班级不存在</p>";
            }
            return "<h1>" + Html((string)cls["class_name"]) + "</h1><p>班级号：" + Html((string)cls["class_num"]) + "</p><p>学校：" + Html((string)cls["org_name"])
                + "</p><p>成员：" + List("classJoins").Count(j => (string)j["class_num"] == (string)cls["class_num"]) + "</p>";
        }

        /// <summary>
        /// Questions of the user's classes: all, asked by the user (myQ) or answered by the user (myA).
        /// </summary>
        private static string Questions(JObject user, Dictionary<string, string> args)
        {
            var uid = (string)user["user_id"];
            var mine = JoinedClasses(uid).Select(c => (string)c["class_num"]).ToList();
            var type = Arg(args, "sType");
            var list = List("classQuestions").Where(q => mine.Contains((string)q["class_num"])
                && (type == "myQ" ? (string)q["userId"] == uid : type == "myA" ? (q["answerUserIds"] ?? new JArray()).Any(a => (string)a == uid) : true));
            return Items(list, "班级问答");
        }

        private static string Items(IEnumerable<JToken> items, string title)
        {
            var list = items.ToList();
            return "<h1>" + title + "</h1>" + (list.Count == 0 ? "<p class=\"empty\">暂无内容</p>"
                : "<ul>" + string.Concat(list.Select(i => "<li class=\"item\">" + Html((string)i["title"]) + "</li>")) + "</ul>");
        }
    }
}
