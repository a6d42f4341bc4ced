// Stand-in for the resource platform the reader's resource centre talks to (search by library,
// purchase status, download locations, download count, upload) and the video lesson page.
// Resources live in the data file's "resources" list: libId 3 public, 4 private (the uploader's
// own), 2 other vendors'; an uploaded file sits on the uploader's organisation file server
// (Program.FileServer.cs). "resourcePurchases" ({userId, shipperId}) says who bought which
// vendor's resources; "videos" ({resId, title, url}) are the lesson videos.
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
        private static readonly bool ReaderRegistered = Register("res_getPublicResource", (p, r) => SearchResources(p, x => Lib(x, "3")))
            && Register("res_getPrivateResource", (p, r) => SearchResources(p, x => Lib(x, "4") && (string)x["userId"] == (string)p["userId"]))
            && Register("res_getTeacherOtherResource", (p, r) => SearchResources(p, x => Lib(x, "2")))
            && Register("res_searchShareResource", (p, r) => SearchResources(p, x => Lib(x, "3") && (string)x["orgId"] == (string)p["orgId"]))
            && Register("res_checkResourceStatus", (p, r) => new JObject { { "result", new JArray(new JObject { { "info", List("resourcePurchases")
                .Any(b => (string)b["userId"] == (string)p["userId"] && (string)b["shipperId"] == (string)p["shipperId"]) } }) } })
            && Register("res_downloadResourceList", DownloadResourceList)
            && Register("res_downloadResourceSucessed", DownloadResourceSucessed)
            && Register("res_uploadResource", UploadResource)
            && RegisterPage("weike/getVideoView.anys", VideoView);

        private static bool Lib(JToken resource, string libId)
        {
            return (string)resource["libId"] == libId;
        }

        private static bool Matches(JToken resource, string field, JObject param, string name)
        {
            string value = (string)param[name];
            return string.IsNullOrEmpty(value) || (string)resource[field] == value;
        }

        /// <summary>
        /// One page of a library's resources that match the filters sent (an empty filter matches
        /// all): keyword in the title, chapter among chapterIds, book attributes, media and content
        /// type; ordered by the field named in orderBy, else in upload order.
        /// </summary>
        private static JToken SearchResources(JObject p, Func<JToken, bool> library)
        {
            string keyword = (string)p["keyword"] ?? "";
            string[] chapters = ((string)p["chapterIds"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var found = List("resources").Where(library)
                .Where(x => ((string)x["title"] ?? "").IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(x => chapters.Length == 0 || chapters.Contains((string)x["chapterId"]))
                .Where(x => Matches(x, "publisher_id", p, "publisherId") && Matches(x, "grade_level_id", p, "gradeLevelId") && Matches(x, "subject_id", p, "subjectId")
                    && Matches(x, "phase_id", p, "phaseId") && Matches(x, "mediaType", p, "mediaType") && Matches(x, "type_content_id", p, "contentType"))
                .ToList();
            string orderBy = (string)p["orderBy"];
            if (!string.IsNullOrEmpty(orderBy))
            {
                found = found.OrderBy(x => (string)x[orderBy], StringComparer.Ordinal).ToList();
            }
            int pageNo = Math.Max(1, (int?)p["_APP_P_NO"] ?? 1), size = Math.Max(1, (int?)p["_APP_P_ROW_SIZE"] ?? 20);
            var page = found.Skip((pageNo - 1) * size).Take(size).Select(x => new JObject
            {
                { "resource_id", x["resource_id"] }, { "title", x["title"] }, { "format_name", x["format_name"] }, { "type_content", x["type_content"] },
                { "type_content_id", x["type_content_id"] }, { "shiper", x["shiper"] }, { "shipper_id", x["shipper_id"] ?? 0 }, { "DownLoadUrl", x["DownLoadUrl"] }
            });
            return new JObject { { "_APP_RESULT_OPT_CODE", 1 }, { "_APP_RESULT_LIST", new JArray(page) }, { "_APP_RESULT_COUNT", found.Count },
                { "_APP_P_NO", pageNo }, { "_APP_P_ROW_SIZE", size } };
        }

        /// <summary>
        /// Where the resource's file is: its organisation's file server and the path it was put
        /// at. A private resource is only given to its owner; unknown ones give an empty list.
        /// </summary>
        private static JToken DownloadResourceList(JObject p, HttpListenerRequest request)
        {
            var resource = Find("resources", "resource_id", (string)p["resourceId"]);
            var device = resource == null ? null : Device((string)resource["orgId"]);
            if (device == null || (Lib(resource, "4") && (string)resource["userId"] != (string)p["userId"]))
            {
                return Ok(new JArray());
            }
            return Ok(new JArray(new JObject
            {
                { "resID", resource["resource_id"] }, { "ftpHost", device["ftpHost"] }, { "ftpPort", device["ftpPort"] }, { "ftpUser", device["ftpUser"] },
                { "ftpPWD", device["ftpPWD"] }, { "relativeURL", resource["relativeURL"] }, { "httpURL", device["httpURL"] }, { "deviceType", device["deviceType"] }
            }));
        }

        private static JToken DownloadResourceSucessed(JObject p, HttpListenerRequest request)
        {
            var resource = Find("resources", "resource_id", (string)p["resourceId"]);
            if (resource == null)
            {
                return Error("res_notfound");
            }
            resource["downloads"] = ((int?)resource["downloads"] ?? 0) + ((int?)p["count"] ?? 1);
            return Ok(resource["downloads"]);
        }

        /// <summary>
        /// Records a resource whose file the client has put on its organisation's file server;
        /// answers the new resource id.
        /// </summary>
        private static JToken UploadResource(JObject p, HttpListenerRequest request)
        {
            string libId = (string)p["libId"];
            if ((libId != "3" && libId != "4") || string.IsNullOrEmpty((string)p["relativeURL"]) || Device((string)p["orgId"]) == null)
            {
                return Error("res_upload_refused");
            }
            var uploader = Find("accounts", "user_id", (string)p["userId"]);
            string id = "R" + (List("resources").Count + 1);
            List("resources").Add(new JObject
            {
                { "resource_id", id }, { "title", p["title"] }, { "format_name", p["formatName"] }, { "type_content", p["typeContent"] },
                { "type_content_id", p["typeContentId"] }, { "mediaType", p["mediaType"] }, { "shiper", uploader == null ? p["userId"] : uploader["name"] ?? uploader["account"] },
                { "libId", libId }, { "userId", p["userId"] }, { "orgId", p["orgId"] }, { "chapterId", p["chapterId"] }, { "chapterName", p["chapterName"] },
                { "publisher_id", p["publisherId"] }, { "grade_level_id", p["gradeLevelId"] }, { "subject_id", p["subjectId"] }, { "phase_id", p["phaseId"] },
                { "relativeURL", p["relativeURL"] }, { "deviceType", p["deviceType"] }, { "downloads", 0 }
            });
            return Ok(id);
        }

        /// <summary>
        /// The video lesson page for the POSTed resId: a player for the video, or a notice when
        /// there is none; each view is recorded in "videoViews".
        /// </summary>
        private static void VideoView(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            var video = Find("videos", "resId", form["resId"]);
            string html;
            if (video == null)
            {
                context.Response.StatusCode = 404;
                html = "<html><body><p>没有这个视频</p></body></html>";
            }
            else
            {
                List("videoViews").Add(new JObject { { "resId", form["resId"] }, { "userId", form["userId"] }, { "comId", form["comId"] }, { "time", DateTime.Now } });
                html = "<html><body><h3>" + HttpUtility.HtmlEncode((string)video["title"]) + "</h3><video controls src=\"" + HttpUtility.HtmlAttributeEncode((string)video["url"]) + "\"></video></body></html>";
            }
            Write(context.Response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
        }
    }
}
