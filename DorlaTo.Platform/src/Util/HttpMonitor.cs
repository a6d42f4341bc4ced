/*
 * Intercepts HTTP requests through FiddlerCore and lets subscribers rewrite headers of requests
 * coming from chosen processes. One shared instance holds the process ID list; callers add IDs,
 * subscribe HttpHeaderCapturing and ChangeRequestHeadering, then call Startup. Each request passes
 * three gates in order: its local process ID must be in the list, the capturing handler must
 * return true, then the changing handler edits the session.
 */
using System;
using System.Collections.Generic;
using Fiddler;
using log4net;

namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// HTTP监控: 经 Fiddler 代理截获本进程发出的请求, 由 HttpHeaderCapturing 决定是否处理,
    /// 再交给 ChangeRequestHeadering 修改请求头
    /// </summary>
    public class HttpMonitor
    {
        private static readonly HttpMonitor _instance = new HttpMonitor();
        private readonly ILog _logger = LogManager.GetLogger("moduleCore");
        private readonly List<int> _processIds = new List<int>();
        private bool _logging;

        public static HttpMonitor Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 返回 true 的请求才会被修改
        /// </summary>
        public event Func<Session, bool> HttpHeaderCapturing;

        public event Action<Session> ChangeRequestHeadering;

        /// <summary>
        /// 只监控加入的进程
        /// </summary>
        public void AddProcessID(int processId)
        {
            // The list is locked both here and in the request handler, because requests can be
            // checked while IDs are still being added; an ID already present is ignored.
            lock (_processIds)
            {
                if (!_processIds.Contains(processId))
                {
                    _processIds.Add(processId);
                }
            }
        }

        /// <summary>
        /// 开启代理; logging 为 true 时记录每个被修改的请求
        /// </summary>
        public void Startup(bool logging)
        {
            _logging = logging;
            // Removing before adding keeps a single subscription even if Startup runs more than
            // once.
            FiddlerApplication.BeforeRequest -= FiddlerApplication_BeforeRequest;
            FiddlerApplication.BeforeRequest += FiddlerApplication_BeforeRequest;
            FiddlerApplication.Startup(0, true, false);
        }

        public void Shutdown()
        {
            FiddlerApplication.BeforeRequest -= FiddlerApplication_BeforeRequest;
            FiddlerApplication.Shutdown();
        }

        private void FiddlerApplication_BeforeRequest(Session oSession)
        {
            lock (_processIds)
            {
                if (!_processIds.Contains(oSession.LocalProcessID))
                {
                    return;
                }
            }
            var capturing = HttpHeaderCapturing;
            // With several capturing handlers subscribed, only the last one's return value counts,
            // as with any multicast delegate that returns a value; with no subscriber nothing is
            // changed.
            if (capturing == null || !capturing(oSession))
            {
                return;
            }
            var changing = ChangeRequestHeadering;
            if (changing != null)
            {
                changing(oSession);
            }
            if (_logging)
            {
                _logger.InfoFormat("修改请求头:{0}", oSession.host);
            }
        }
    }
}
