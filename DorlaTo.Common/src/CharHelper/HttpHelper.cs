/*
 * Asks the platform for a chapter video's path and keeps the path in HttpPah for local playback.
 * The request goes through CommonHttpHelper, which returns error replies instead of throwing, so
 * the status code is checked here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// 微课视频地址：向平台查询章节视频的相对路径
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// 连不上平台时GetVideoUrl的返回值
        /// </summary>
        public const string ConnectFailed = "服务器连接失败";

        /// <summary>
        /// 最近一次查到的视频相对路径（"/"分隔），本地播放时接在本地视频目录之后
        /// </summary>
        public static string HttpPah { get; private set; }

        /// <summary>
        /// 查询章节视频地址（POST weike/getVideoUrl.anys，参数pid、comId）。
        /// 返回平台上的完整地址；平台上没有该视频时返回空串，连不上平台时返回ConnectFailed
        /// </summary>
        public static string GetVideoUrl(string pid, string comId)
        {
            // Reset first, so a failed or empty query never leaves the previous video's path in
            // place.
            HttpPah = "";
            string host = ConfigAppSettingsHelper.GetStringValue("host");
            try
            {
                var parameters = new Dictionary<string, string> { { "pid", pid }, { "comId", comId } };
                // Times out after 10 seconds. The host is expected to end with "/", because the
                // endpoint is appended directly. If the host setting is missing, the url is
                // relative, which raises UriFormatException and so returns ConnectFailed.
                using (var response = CommonHttpHelper.CreatePostHttpResponse(host + "weike/getVideoUrl.anys", parameters, 10000, null, Encoding.UTF8, null))
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // Any non-OK status, or a body that is blank after trimming, counts as no
                    // video.
                    string path = response.StatusCode == HttpStatusCode.OK ? reader.ReadToEnd().Trim() : "";
                    if (path.Length == 0)
                    {
                        return "";
                    }
                    HttpPah = path;
                    // HttpPah keeps the leading slash, while the returned url does not repeat it.
                    // For example, a host ending in "/" with a reply of "/v/1.mp4" gives host +
                    // "v/1.mp4".
                    return host + path.TrimStart('/');
                }
            }
            catch (WebException)
            {
                // Only WebExceptions that reach here become ConnectFailed, such as a timeout or an
                // unreachable host; other exception types propagate.
                return ConnectFailed;
            }
            catch (UriFormatException)
            {
                return ConnectFailed;
            }
        }
    }
}
