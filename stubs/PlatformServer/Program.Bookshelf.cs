// Stand-in for the platform's micro-classroom video lookup used by the bookshelf (DorlaTo.Bookshelf): the
// client posts a chapter's pid and the resource's entity id (comId) to weike/getVideoUrl.anys and
// gets back the video's path relative to the server (plain text, empty when there is none).
// Data list: "weikeVideos" [{pid, comId, path}] (path e.g. "download/v1.mp4").
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly bool BookshelfRegistered = RegisterPage("weike/getVideoUrl.anys", WeikeVideoUrl);

        private static void WeikeVideoUrl(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            var video = List("weikeVideos").FirstOrDefault(v => (string)v["pid"] == form["pid"] && (string)v["comId"] == form["comId"]);
            Write(context.Response, "text/plain", Encoding.UTF8.GetBytes(video == null ? "" : (string)video["path"]));
        }
    }
}
