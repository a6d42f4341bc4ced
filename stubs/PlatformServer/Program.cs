// Stand-in for the school-book platform server, which can't be had here. It answers only the
// requests the client sends (POST /appRequest by serviceId, and file downloads), on 127.0.0.1,
// from a JSON data file it creates beside itself unless one is named on the command line.
// usage: mono PlatformServer.exe <port> [data.json] [ftp port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly object Lock = new object();
        private static string _dataFile;
        private static JObject _data;
        private static int _port;

        private static Dictionary<string, Func<JObject, HttpListenerRequest, JToken>> _services;

        /// <summary>
        /// The answers by serviceId. Each file of this partial class adds its own with Register
        /// from a static field initializer.
        /// </summary>
        private static Dictionary<string, Func<JObject, HttpListenerRequest, JToken>> Services
        {
            get { return _services ?? (_services = new Dictionary<string, Func<JObject, HttpListenerRequest, JToken>>()); }
        }

        private static Dictionary<string, Action<HttpListenerContext>> _pages;

        /// <summary>
        /// The pages other than appRequest by path (no leading slash), added with RegisterPage.
        /// </summary>
        private static Dictionary<string, Action<HttpListenerContext>> Pages
        {
            get { return _pages ?? (_pages = new Dictionary<string, Action<HttpListenerContext>>()); }
        }

        private static bool RegisterPage(string path, Action<HttpListenerContext> page)
        {
            Pages[path] = page;
            return true;
        }

        private static bool Register(string serviceId, Func<JObject, HttpListenerRequest, JToken> service)
        {
            Services[serviceId] = service;
            return true;
        }

        private static readonly bool CoreRegistered = Register("getUpdatePackInfo", GetUpdatePackInfo)
            && Register("auth_login", AuthLogin)
            && Register("auth_logout", AuthLogout)
            && Register("ac_checkAccountUnique", CheckAccountUnique)
            && Register("ac_accountActivation", AccountActivation)
            && Register("time_getServerTime", (p, r) => new JObject { { "_APP_RESULT_OPT_CODE", 110 }, { "result", DateTime.Now } })
            && RegisterPage("student/registered/agreement.html", c => Write(c.Response, "text/html", Encoding.UTF8.GetBytes("<html><body>agreement</body></html>")));

        public static void Main(string[] args)
        {
            _port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            _ftpPort = args.Length > 2 ? int.Parse(args[2]) : 0;
            _dataFile = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "platform-data.json"));
            _data = File.Exists(_dataFile) ? JObject.Parse(File.ReadAllText(_dataFile)) : new JObject();
            Save();

            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", _port));
            listener.Start();
            Console.WriteLine("platform server stand-in on http://127.0.0.1:{0}/ data {1} ftp port {2}", _port, _dataFile, FtpPort);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    try
                    {
                        context.Response.StatusCode = 500;
                    }
                    catch (InvalidOperationException)
                    {
                        // the answer had begun (a client that dropped a download)
                    }
                }
                try
                {
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// For a test's own call only: appends the entries of each list in data to the data
        /// file's lists, and sets its other values.
        /// </summary>
        public static void Seed(JObject data)
        {
            lock (Lock)
            {
                foreach (var item in data)
                {
                    if (item.Value is JArray)
                    {
                        foreach (var entry in (JArray)item.Value)
                        {
                            List(item.Key).Add(entry);
                        }
                    }
                    else
                    {
                        _data[item.Key] = item.Value;
                    }
                }
                Save();
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimStart('/');
            Console.WriteLine("{0} /{1}", context.Request.HttpMethod, path);
            if (path == "appRequest")
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var form = HttpUtility.ParseQueryString(body);
                var serviceId = form["serviceId"] ?? "";
                var param = string.IsNullOrEmpty(form["param"]) ? new JObject() : JObject.Parse(form["param"]);
                Func<JObject, HttpListenerRequest, JToken> service;
                if (!Services.TryGetValue(serviceId, out service))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                JToken answer;
                lock (Lock)
                {
                    answer = service(param, context.Request);
                    Save();
                }
                Write(context.Response, "application/json", Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)));
            }
            else if (Pages.ContainsKey(path))
            {
                lock (Lock)
                {
                    Pages[path](context);
                    Save();
                }
            }
            else if (path.StartsWith("download/"))
            {
                var file = Path.Combine(Path.GetDirectoryName(_dataFile), Path.GetFileName(path.Substring("download/".Length)));
                if (!File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                Write(context.Response, "application/octet-stream", File.ReadAllBytes(file));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] bytes)
        {
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static void Save()
        {
            File.WriteAllText(_dataFile, _data.ToString());
        }

        private static JArray List(string name)
        {
            var list = _data[name] as JArray;
            if (list == null)
            {
                _data[name] = list = new JArray();
            }
            return list;
        }

        private static JObject Ok(JToken result)
        {
            return new JObject { { "_APP_RESULT_OPT_CODE", 1 }, { "result", result } };
        }

        private static JObject Error(string code)
        {
            return new JObject { { "_APP_ERROR_CODE", code } };
        }

        private static JObject FindAccount(string account)
        {
            foreach (JObject user in List("accounts"))
            {
                if ((string)user["account"] == account)
                {
                    return user;
                }
            }
            return null;
        }

        /// <summary>
        /// data "accounts": [{ account, password, user_id, user_type, name, deadline_end_date, ... }].
        /// Error codes as the client reads them: 1 no such account, 2 wrong password. A good
        /// account gets its fields (not the password), a new CAS ticket and the server's date.
        /// </summary>
        private static JToken AuthLogin(JObject param, HttpListenerRequest request)
        {
            var user = FindAccount((string)param["symbol"]);
            if (user == null)
            {
                return Error("1");
            }
            if ((string)user["password"] != (string)param["pwd"])
            {
                return Error("2");
            }
            var ticket = "TGT-" + Guid.NewGuid().ToString("N");
            List("sessions").Add(new JObject { { "CASTGC", ticket }, { "account", user["account"] } });
            var answer = (JObject)user.DeepClone();
            answer.Remove("password");
            answer["domain"] = "http://" + request.Url.Authority + "/";
            answer["CASTGC"] = ticket;
            answer["CASPRIVACY"] = Guid.NewGuid().ToString("N");
            answer["serversessionId"] = Guid.NewGuid().ToString("N");
            answer["currentdate"] = DateTime.Now;
            return answer;
        }

        private static JToken AuthLogout(JObject param, HttpListenerRequest request)
        {
            var sessions = List("sessions");
            foreach (var session in sessions.Where(s => (string)s["CASTGC"] == (string)param["CASTGC"]).ToList())
            {
                sessions.Remove(session);
            }
            return new JObject { { "result", true } };
        }

        /// <summary>
        /// An account name is unique when no account other than orgAccount holds it.
        /// </summary>
        private static JToken CheckAccountUnique(JObject param, HttpListenerRequest request)
        {
            var holder = FindAccount((string)param["account"]);
            return new JObject { { "result", holder == null || (string)holder["account"] == (string)param["orgAccount"] } };
        }

        /// <summary>
        /// Activates orgAccount under its new account name, name and password.
        /// </summary>
        private static JToken AccountActivation(JObject param, HttpListenerRequest request)
        {
            var user = FindAccount((string)param["orgAccount"]);
            if (user == null || (string)param["account"] != (string)param["orgAccount"] && FindAccount((string)param["account"]) != null)
            {
                return new JObject { { "result", false }, { "info", "账号不可用" } };
            }
            user["account"] = param["account"];
            user["name"] = param["name"];
            user["password"] = param["password"];
            user["first_login"] = 0;
            return new JObject { { "result", true }, { "info", "激活成功" } };
        }

        private static int CompareVersion(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
            {
                return va.CompareTo(vb);
            }
            return string.CompareOrdinal(a, b);
        }

        /// <summary>
        /// data "updates": [{ productType, projectType, version, isCoerce, description, file }];
        /// the newest package of that product and branch that is newer than the version sent.
        /// </summary>
        private static JToken GetUpdatePackInfo(JObject param, HttpListenerRequest request)
        {
            JObject newest = null;
            foreach (JObject pack in List("updates"))
            {
                if ((string)pack["productType"] != (string)param["productType"] || (string)pack["projectType"] != (string)param["projectType"])
                {
                    continue;
                }
                if (CompareVersion((string)pack["version"], (string)param["version"]) > 0
                    && (newest == null || CompareVersion((string)pack["version"], (string)newest["version"]) > 0))
                {
                    newest = pack;
                }
            }
            if (newest == null)
            {
                return Ok(new JObject { { "isUpdate", false } });
            }
            return Ok(new JObject
            {
                { "isUpdate", true },
                { "isCoerce", (bool?)newest["isCoerce"] ?? false },
                { "packageVersion", newest["version"] },
                { "description", newest["description"] },
                { "appType", 1 },
                { "appHost", request.Url.Host },
                { "appPort", _port },
                { "appUrl", "download/" + (string)newest["file"] },
            });
        }
    }
}
