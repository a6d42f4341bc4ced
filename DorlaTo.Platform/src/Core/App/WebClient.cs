/*
 * A REST client that wraps RestSharp and shares a single static cookie jar and proxy setting
 * across every instance. Intiailize must run first: it sets the host address, builds the cookie
 * container with default cookies and installs a process-wide certificate check. Each synchronous
 * request passes through the same steps: add the service parameters (typed path only), log at
 * debug level, record the send time, apply the proxy, execute, then report the network state from
 * the status code.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using log4net;
using RestSharp;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// Summary description for WebClient
    /// </summary>
    public class WebClient : RestClient
    {

        public static CookieContainer Cookies;
        public static IWebProxy WebProxy;


        /// <summary>
        /// 初始化资源库
        /// </summary>
        public static void Intiailize()
        {
            // ValtetroUri must be set before SetCookieDomain, which writes the default cookies for
            // that host; Cookies must exist before it too.
            ValtetroUri = new Uri(HostString);

            MyApp.HostUri = ValtetroUri;
            
            Cookies = new CookieContainer();
            SetCookieDomain();

            // This callback applies to every ServicePointManager connection in the process, so any
            // certificate with a name mismatch or chain error makes the HTTPS call fail.
            ServerCertificateValidation();
        }

        private static void ServerCertificateValidation()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender1, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }


        #region IRestClient 成员

        private static ILog _logger = LogManager.GetLogger("ServiceInterface");


        /// <summary>
        /// This is read from app settings on every access, with a built-in fallback when the "host"
        /// key is absent.
        /// </summary>
        private static string HostString
        {
            get
            {
                return ConfigAppSettingsHelper.GetStringValue("host", "http://v3.school-books.example/");
            }
        }

        public WebClient()
            : base()
        {
            // Every instance is given the same static container, so a cookie set by one client or
            // by SetCookie is sent by all of them.
            SetCookieContiner();
            //默认使用v3接口
            BaseUrl = new Uri(HostString);
        }

        public WebClient(string baseUrl)
            : base(baseUrl)
        {
            SetCookieContiner();
        }

        public static Uri ValtetroUri { get; set; }
        public static Uri CasUri { get; set; }
        public static Uri ResPlatformUri { get; set; }
        public static Uri ResPlatformCasUri { get; set; }
        /// <summary>
        /// 主平台网页（班级空间、商城等页面）的地址，与主服务同一主机
        /// </summary>
        public static Uri MainboUri
        {
            get { return ValtetroUri; }
        }

        /// <summary>
        /// Unlike the IRestRequest override, this adds serviceId, the optional platform keys and
        /// the serialized protocol before logging, so the logged line includes them. Calling
        /// base.Execute here skips the override below and avoids a second log and state update.
        /// </summary>
        public WebResponse<T> Execute<T>(WebRequest request)
        {
            GenerateRequestParamter(request);
            PrintRequest(request);

            SetLastSendTime();
            SetProxy();

            var result = new WebResponse<T>(base.Execute(request));
            NetworkIsConnection(result);
            return result;
        }

        public override IRestResponse Execute(IRestRequest request)
        {
            PrintRequest(request);
            SetLastSendTime();
            SetProxy();

            IRestResponse result = base.Execute(request);
            NetworkIsConnection(result);
            return result;
        }

        /// <summary>
        /// 设置上次发送时间
        /// </summary>
        private void SetLastSendTime()
        {
            if (MyApp.NetworkContext == null) return;
            MyApp.NetworkContext.SetlastSendTime();
        }

        /// <summary>
        /// 检查网络是否连接
        /// </summary>
        private void NetworkIsConnection(IRestResponse response)
        {
            if (MyApp.NetworkContext == null)
            {
                return;
            }
            // A status code of 0 means no HTTP response was received, and this is reported as a
            // disconnection. Any real status, even 404 or 500, counts as connected.
            if ((int) response.StatusCode == 0)
            {
                MyApp.NetworkContext.SetNetworkState(NetworkState.DisConnection);
            }
            else
            {
                MyApp.NetworkContext.SetNetworkState(NetworkState.Connectioned);
            }
        }

        /// <summary>
        /// This logs the request and then calls ExecuteAsync directly, without adding service
        /// parameters, setting the send time, applying the proxy or updating the network state.
        /// </summary>
        public RestRequestAsyncHandle ExecuteAsync<T>(WebRequest request,
                                                      Action<IRestResponse, RestRequestAsyncHandle> callback)
        {
            PrintRequest(request);
            return ExecuteAsync(request, callback);
        }

        private void PrintRequest(IRestRequest request)
        {
            // The URI and parameters are built only when debug logging is on. The first
            // placeholder is filled with a note only when a proxy is set.
            if (_logger.IsDebugEnabled)
            {
                _logger.DebugFormat("{2}发送请求:{0}?{1}", BuildUri(request).ToString(), EncodeParameters(request),
                                    WebProxy == null ? "" : "使用代理");
            }
        }

        private string EncodeParameters(IRestRequest request)
        {
            StringBuilder builder = new StringBuilder();

            foreach (Parameter p in request.Parameters)
            {
                if (builder.Length > 1)
                {
                    builder.Append("&");
                }
                builder.AppendFormat("{0}={1}", p.Name, p.Value);
            }
            return builder.ToString();
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="request"></param>
        private void GenerateRequestParamter(WebRequest request)

        {
            request.AddParameter("serviceId", request.ServiceId);
            // platformKey and appKey are added only when the protocol headers contain a
            // platformKey entry.
            if (request.Protocol.headers.paramters.ContainsKey("platformKey"))
            {
                request.AddParameter("platformKey", request.GetWebParam("platformKey"));
                request.AddParameter("appKey", request.GetWebParam("appKey"));
            }

            string param = request.Protocol.ConvertToString();
            request.AddParameter("param", param);
        }

        private void SetProxy()
        {
            // A proxy set on WebProxy applies to this client only. When it is null, the
            // process-wide default proxy is cleared instead, so requests made later through
            // System.Net skip any system proxy.
            if (WebProxy != null)
            {
                Proxy = WebProxy;
            }
            else
            {
                System.Net.WebRequest.DefaultWebProxy = null;
            }
        }

        #endregion

        /// <summary>
        /// 日志输出限制长度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string LimitLogLength(string value)
        {
            // For a 1500-character value, this returns the first 1000 characters plus "...", 1003
            // characters in all. A null value throws.
            if (value.Length > 1000)
            {
                return value.Substring(0, 1000) + "...";
            }
            return value;
        }

        public static void SetCookie(Uri uri, string name, string value, string path = "/")
        {
            // Cookies must already exist, so Intiailize has to run first. An existing cookie of
            // that name is updated in place, and otherwise a new one is added. For host a.b the
            // domain becomes ".a.b".
            Cookie cookie = Cookies.GetCookies(uri)[name];
            if (cookie == null)
            {
                cookie = new Cookie();
                cookie.Name = name;
                cookie.Value = value;
                cookie.Domain = "." + uri.Host;
                cookie.Path = path;
                Cookies.Add(uri, cookie);
            }
            else
            {
                cookie.Value = value;
                cookie.Domain = "." + uri.Host;
                cookie.Path = path;
            }
        }

        public static void SetCookieDomain()
        {
            SetCookie(ValtetroUri, "userType", "student");
            SetCookie(ValtetroUri, "client_agent", "window");
            SetCookie(ValtetroUri, "viewSize", "big");
        }

        private void SetCookieContiner()
        {
            CookieContainer = Cookies;
        }

        public static string GetCasCook(string cookieName)
        {
            // CasUri must be assigned before this is called. A missing cookie gives null rather
            // than an empty string.
            Cookie cookie = Cookies.GetCookies(CasUri)[cookieName];
            if (cookie == null)
            {
                return null;
            }
            return cookie.Value;
        }
    }
}
