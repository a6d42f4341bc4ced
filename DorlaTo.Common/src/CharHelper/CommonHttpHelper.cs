/*
 * Sends a form-encoded POST and reads back the reply. CreatePostHttpResponse builds the body from
 * the parameters with UrlEncode, writes it, and returns the response even when the status is an
 * error. GetResponseString then decodes that response using its declared charset and disposes it.
 * The caller owns the returned response and must dispose it, either directly or by passing it to
 * GetResponseString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// 简单的HTTP表单POST帮助类
    /// </summary>
    public static class CommonHttpHelper
    {
        /// <summary>
        /// 以application/x-www-form-urlencoded方式POST参数
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="parameters">表单参数，可为null</param>
        /// <param name="timeout">超时毫秒数，null为默认值</param>
        /// <param name="userAgent">UserAgent，可为null</param>
        /// <param name="requestEncoding">参数编码</param>
        /// <param name="cookies">随请求发送的cookie，可为null</param>
        /// <returns>服务器响应；服务器返回错误状态码时也返回其响应</returns>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, int? timeout,
                                                             string userAgent, Encoding requestEncoding, CookieCollection cookies)
        {
            // An empty url is rejected with ArgumentNullException as well, not only a null one.
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException("url");
            if (requestEncoding == null)
                throw new ArgumentNullException("requestEncoding");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            if (timeout.HasValue)
                request.Timeout = timeout.Value;
            if (!string.IsNullOrEmpty(userAgent))
                request.UserAgent = userAgent;
            // A new container is always attached, so cookies the server sets are collected on the
            // response even when none are sent. Cookies that are passed in are bound to the url's
            // host.
            request.CookieContainer = new CookieContainer();
            if (cookies != null)
                request.CookieContainer.Add(new Uri(url), cookies);

            var body = new StringBuilder();
            if (parameters != null)
            {
                // Pairs are joined with & in the dictionary's enumeration order. For example, {a:
                // "x y", b: null} becomes "a=x+y&b=".
                foreach (var pair in parameters)
                {
                    if (body.Length > 0)
                        body.Append('&');
                    body.Append(UrlEncode(pair.Key, requestEncoding)).Append('=').Append(UrlEncode(pair.Value, requestEncoding));
                }
            }
            var data = requestEncoding.GetBytes(body.ToString());
            // This must be set before GetRequestStream. It counts bytes in requestEncoding, not
            // characters, so one Chinese character adds 3 in UTF-8.
            request.ContentLength = data.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // A failure with no response, such as a timeout or a refused connection, is
                // rethrown. A 4xx or 5xx reply is returned so the caller can check StatusCode.
                var response = ex.Response as HttpWebResponse;
                if (response == null)
                    throw;
                return response;
            }
        }

        /// <summary>
        /// 按指定编码对表单值做百分号编码（空格为+）
        /// </summary>
        private static string UrlEncode(string value, Encoding encoding)
        {
            var result = new StringBuilder();
            // Works byte by byte on the encoded value, with null treated as empty. ASCII letters,
            // digits and -_.* pass through, a space becomes +, and every other byte, including
            // each byte of 0x80 or above, becomes %XX in uppercase hex. For example, "a&b" gives
            // "a%26b", and one UTF-8 Chinese character gives three %XX groups.
            foreach (var b in encoding.GetBytes(value ?? ""))
            {
                var c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.*".IndexOf(c) >= 0)
                    result.Append(c);
                else if (c == ' ')
                    result.Append('+');
                else
                    result.Append('%').Append(b.ToString("X2"));
            }
            return result.ToString();
        }

        /// <summary>
        /// 读取响应内容（按响应声明的字符集，缺省UTF-8）并关闭响应
        /// </summary>
        public static string GetResponseString(HttpWebResponse response)
        {
            if (response == null)
                return string.Empty;
            // The response is disposed even if reading fails.
            using (response)
            {
                // An unknown charset name makes GetEncoding throw ArgumentException. That
                // exception is swallowed and UTF-8 is kept.
                var encoding = Encoding.UTF8;
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        encoding = Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                using (var reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
