// Stand-in for the platform's learning-bag pages (lb/*.anys) and its file server answer
// (ali_deviceinfo). data "learningBags": [{ file_id, title, file_url, url_flag, subject, subject_id,
// target_class_id, s_creator, s_creator_name, size, send_time, rel_homework_id, ... }] are the files
// sent to classes (target_class_id is the class_num of "classes"); "learningBagSaves":
// [{ user_id, user_name, file_id }] are the files each user keeps in his own bag (scope 1);
// "learningBagDevice" is the file server. The files themselves are served by lb/download.anys?key=
// from the data file's folder (by file name, with Range for resumed downloads).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private const int LearningBagPageSize = 10;

        private static readonly bool LearningBagsRegistered = Register("ali_deviceinfo", LearningBagDevice)
            && RegisterPage("lb/getClassList.anys", c => WriteJson(c, LearningBagClasses(c.Request.QueryString["user_id"])))
            && RegisterPage("lb/learningBagList.anys", c => WriteJson(c, LearningBagList(c.Request)))
            && RegisterPage("lb/savalearningBag.anys", c => WriteJson(c, SaveLearningBag(c.Request)))
            && RegisterPage("lb/deletelearningBag.anys", c => WriteJson(c, DeleteLearningBag(c.Request)))
            && RegisterPage("lb/download.anys", LearningBagFile);

        private static void WriteJson(HttpListenerContext context, JToken answer)
        {
            Write(context.Response, "application/json", Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)));
        }

        /// <summary>
        /// The file server of data "learningBagDevice"; one with neither ftpHost nor httpURL is this
        /// stand-in's own lb/download.anys (the client appends "/" and the file's key).
        /// </summary>
        private static JToken LearningBagDevice(JObject param, HttpListenerRequest request)
        {
            var device = _data["learningBagDevice"] as JObject;
            if (device == null)
            {
                return Error("device_notfound");
            }
            device = (JObject)device.DeepClone();
            if (string.IsNullOrEmpty((string)device["ftpHost"]) && string.IsNullOrEmpty((string)device["httpURL"]))
            {
                device["httpURL"] = "http://" + request.Url.Authority + "/lb/download.anys?key=";
            }
            return device;
        }

        /// <summary>
        /// The classes the user joined, in the shape of the client's ClassList.
        /// </summary>
        private static JToken LearningBagClasses(string userId)
        {
            var classes = JoinedClasses(userId).Select(c => new JObject
            {
                { "class_id", c["class_num"] }, { "class_num", c["class_num"] }, { "class_name", c["class_name"] }, { "s_creator_id", c["s_creator_id"] }
            }).ToList();
            return new JObject { { "result", new JArray(classes) }, { "count", classes.Count }, { "_APP_RESULT_OPT_CODE", 110 } };
        }

        /// <summary>
        /// One page (cpage, 10 a page, newest first) of a class's files (scope 0) or of the user's own
        /// bag (scope 1), of the subjects in subject_id (ids joined by ","; empty is all), with the
        /// subjects found before that filter.
        /// </summary>
        private static JToken LearningBagList(HttpListenerRequest request)
        {
            var query = request.QueryString;
            string userId = query["user_id"], classId = query["class_id"] ?? "";
            var subjects = (query["subject_id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int page;
            if (!int.TryParse(query["cpage"], out page) || page < 1)
            {
                page = 1;
            }
            var items = List("learningBags").OfType<JObject>();
            if (query["scope"] == "1")
            {
                var mine = List("learningBagSaves").Where(s => (string)s["user_id"] == userId).Select(s => (string)s["file_id"]).ToList();
                items = items.Where(i => mine.Contains((string)i["file_id"]));
            }
            else
            {
                items = items.Where(i => (string)i["target_class_id"] == classId);
            }
            var subjectList = items.GroupBy(i => (string)i["subject_id"]).Select(g => new JObject { { "SUBJECT", g.First()["subject"] }, { "SUBJECT_ID", g.Key } });
            var found = items.Where(i => subjects.Length == 0 || subjects.Contains((string)i["subject_id"])).OrderByDescending(i => (long?)i["send_time"] ?? 0).ToList();
            int pages = (found.Count + LearningBagPageSize - 1) / LearningBagPageSize;
            return new JObject
            {
                { "dataList", new JArray(found.Skip((page - 1) * LearningBagPageSize).Take(LearningBagPageSize)) },
                { "pageData", new JObject
                    {
                        { "_APP_P_NO", page }, { "_APP_P_L_NO", new JArray(Enumerable.Range(1, pages)) }, { "_APP_P_COUNT", pages },
                        { "_APP_RESULT_COUNT", found.Count }, { "_APP_P_ROW_SIZE", LearningBagPageSize }
                    }
                },
                { "subjectList", new JArray(subjectList) },
                { "_APP_RESULT_OPT_CODE", 110 }
            };
        }

        /// <summary>
        /// Keeps a file in the user's bag; 110 when done (also when it is there already), 0 for an
        /// unknown file.
        /// </summary>
        private static JToken SaveLearningBag(HttpListenerRequest request)
        {
            string userId = request.QueryString["user_id"], fileId = request.QueryString["file_id"];
            if (string.IsNullOrEmpty(userId) || !List("learningBags").Any(i => (string)i["file_id"] == fileId))
            {
                return new JObject { { "_APP_RESULT_OPT_CODE", 0 } };
            }
            var saves = List("learningBagSaves");
            if (!saves.Any(s => (string)s["user_id"] == userId && (string)s["file_id"] == fileId))
            {
                saves.Add(new JObject { { "user_id", userId }, { "user_name", request.QueryString["user_name"] }, { "file_id", fileId } });
            }
            return new JObject { { "_APP_RESULT_OPT_CODE", 110 } };
        }

        /// <summary>
        /// Takes a file out of the user's bag; 110 when done, 0 when it was not there.
        /// </summary>
        private static JToken DeleteLearningBag(HttpListenerRequest request)
        {
            var saves = List("learningBagSaves");
            var mine = saves.Where(s => (string)s["user_id"] == request.QueryString["user_id"] && (string)s["file_id"] == request.QueryString["file_id"]).ToList();
            foreach (var save in mine)
            {
                saves.Remove(save);
            }
            return new JObject { { "_APP_RESULT_OPT_CODE", mine.Count > 0 ? 110 : 0 } };
        }
    
        /// <summary>
        /// The file named by key from the data file's folder; "Range: bytes=n-" answers the rest from n
        /// (206). A client that goes away (paused, cancelled) ends the answer.
        /// </summary>
        private static void LearningBagFile(HttpListenerContext context)
        {
            var file = Path.Combine(Path.GetDirectoryName(_dataFile), Path.GetFileName(context.Request.QueryString["key"] ?? ""));
            if (!File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            using (var input = File.OpenRead(file))
            {
                long from;
                var range = context.Request.Headers["Range"] ?? "";
                if (range.StartsWith("bytes=") && long.TryParse(range.Substring(6).TrimEnd('-'), out from) && from < input.Length)
                {
                    context.Response.StatusCode = 206;
                    context.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", from, input.Length - 1, input.Length));
                    input.Position = from;
                }
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = input.Length - input.Position;
                try
                {
                    input.CopyTo(context.Response.OutputStream);
                }
                catch (Exception ex) when (ex is IOException || ex is HttpListenerException)
                {
                    context.Response.Abort();
                }
            }
        }
    }
}
