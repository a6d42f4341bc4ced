/*
 * Launches the external updater, starts background services at application start and tears them
 * down on exit. Begin starts the updater on its own thread, queues BeginAysnc as a lowest-priority
 * task for the splash screen and timers, and starts CEF; End stops CEF, timers and the splash.
 * Timers drive the account-expiry check, memory clearing and the delayed update check, and all of
 * them read their intervals from app settings. HttpMonitor handlers let captured requests to the
 * WebClient host have their userType and JSESSIONID cookies rewritten from the WebClient's own
 * cookie container.
 */
using DorlaTo.Core.View;
using DorlaTo.Core.VModel;
using log4net;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DorlaTo.Common;
using DorlaTo.Common.CharHelper;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using DorlaTo.Platform.Util;
using System.IO;
using DorlaTo.Platform.ICore;
using System.Diagnostics;

namespace DorlaTo.Core
{
    public class DorlaToProgram
    {
        ILog _logger = LogManager.GetLogger("moduleAppStart");
        #region verious


        public string ValtetroUserType = "userType";
        public string ValtetroJessionID = "JSESSIONID";

        /// <summary>
        /// Update runs on its own thread, so launching the updater does not hold up startup.
        /// BeginAysnc is queued at lowest priority, so the splash and timers start in the
        /// background while the calling thread goes on to start the environment and CEF.
        /// </summary>
        internal void Begin()
        {
            Update();

            MultisTask.TaskLowestHandler(BeginAysnc, ThreadPriority.Lowest);
            GlobalEnvironment.Instance.StartAsyc();

            //初始化静态CEF3，该方法建议在所有的窗体之前调用
            CEFGlueLoader.InitCEF();
        }
        #endregion

        #region update

        private void Update()
        {
            Thread thd = new Thread(UpdateWork);
            thd.Start();
        }
        /// <summary>
        /// Kills every running process with the updater's name so a fresh copy can be started. A
        /// failure to kill one, for example because it already exited, is ignored and the loop goes
        /// on.
        /// </summary>
        static void StopUpdate()
        {
            Process[] processList = Process.GetProcessesByName("Student.DorlaTo.Updater");
            foreach (Process process in processList)
            {
                try
                {
                    process.Kill();
                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// Starts bin\Student.DorlaTo.Updater.exe under the startup path with argument "0", no
        /// window, no shell and stdout redirected, after any running copy is killed. A failure to
        /// start is swallowed, so startup continues.
        /// </summary>
        void UpdateWork()
        {
            StopUpdate();
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                string runFile = Path.Combine(Application.StartupPath, "bin", "Student.DorlaTo.Updater.exe");
                p.StartInfo.FileName = runFile;
                p.StartInfo.WorkingDirectory = new System.IO.FileInfo(runFile).DirectoryName;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.Arguments = "0";
                p.Start();
            }
            catch (Exception ex)
            { }
        }
        #endregion

        /// <summary>
        /// Starts the splash first, then the account timer, the memory timer, and finally reads the
        /// TimeStatistic flag.
        /// </summary>
        private void BeginAysnc()
        {
            StartSplash();
            StartAccountSvr();
            StartMemoryClear();
            TimeStatisticEnable();
        }
        //退出时处理
        internal void End()
        {
            // The timer stop methods check their fields for null, so End also works when
            // BeginAysnc or InitialUpdateProgram has not created its timer.
            CEFGlueLoader.ShutDownCEF();
            StopMemoryClear();
            EndSplash();
            DisposeAccountTimer();
            StopUpdateProgram();
        }
        private void TimeStatisticEnable()
        {
            TimeStatistic.Enable = ConfigAppSettingsHelper.GetBooleanValue("TimeStatistic");
            _logger.Debug("TimeStatisticEnable");
        }
        /// <summary>
        /// 启动帐户过期和到期检测
        /// </summary>
        private void StartAccountSvr()
        {
            // Interval comes from the "AccountAlert" setting, with a default of 60000 ms, and
            // AutoReset makes it repeat. Elapsed runs on a thread-pool thread, which is why
            // ShowDeadDialog marshals its form onto the main window.
            int accountSpan = ConfigAppSettingsHelper.GetIntValue("AccountAlert", 60000);
            _timerAccount = new System.Timers.Timer();
            _timerAccount.Interval = accountSpan;
            _timerAccount.AutoReset = true;
            _timerAccount.Elapsed += _timerAccount_Elapsed;
            _timerAccount.Start();
            _logger.Debug("StartAccountSvr");
        }
        /// <summary>
        /// 每一分钟执行此代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _timerAccount_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Nothing happens while there is no user. Before login, the dialog check runs on every
            // tick; once the user is logged in, the timer is stopped, so that tick's check is the
            // last.
            if (GlobalVariant.Instance.User == null)
            {
                return;
            }
            if (GlobalVariant.Instance.User.IsLogined)
            {
                _timerAccount.Stop();
            }
            new AccountDeadHelper().ShowDeadDialog(0);
        }
        private void DisposeAccountTimer()
        {
            // Stops the timer, unhooks the handler and clears the field, so repeat calls do
            // nothing.
            if (_timerAccount != null)
            {
                _timerAccount.Stop();
                _timerAccount.Elapsed -= _timerAccount_Elapsed;
                _timerAccount = null;
            }
        }
        System.Timers.Timer _timerAccount;
        void _timerAccount_Tick(object sender, EventArgs e)
        {
            if (GlobalVariant.Instance.User == null)
            {
                return;
            }
            if (GlobalVariant.Instance.User.IsLogined)
            {
                _timerAccount.Stop();
            }
            new AccountDeadHelper().ShowDeadDialog(0);
        }


        /// <summary>
        /// 启动升级
        /// </summary>
        System.Windows.Forms.Timer _timer2;
        private void InitialUpdateProgram()
        {

            // Interval comes from "updatelater", with a default of 30000 ms. The timer is created
            // disabled and only enabled when the value is greater than 1. As a Forms timer, its
            // Tick runs on the UI thread, so the update form can be shown directly.
            int autoupdateSpan = ConfigAppSettingsHelper.GetIntValue("updatelater", 30000);
            _timer2 = new System.Windows.Forms.Timer();
            _timer2.Enabled = false;
            _timer2.Interval = autoupdateSpan;
            _timer2.Tick += _timer2_Tick;
            if (autoupdateSpan > 1)
            {
                _timer2.Enabled = true;
                _timer2.Start();
            }

        }

        private void StopUpdateProgram()
        {
            if (_timer2 != null)
            {
                _timer2.Stop();
            }
        }
        void _timer2_Tick(object sender, EventArgs e)
        {
            if (GlobalVariant.Instance.User == null)
            {
                return;
            }
            if (!GlobalVariant.Instance.User.IsLogined)
            {
                return;
            }
            // Disabling here makes the update check run only once, on the first tick that finds a
            // logged-in user.
            _timer2.Enabled = false;
            var autoUpdate = new AutoUpdateHelper();
            string updateContent = "";
            if (autoUpdate.IsNeedUpdate(out updateContent))
            {
                FrmAutoUpdate frm = new FrmAutoUpdate(updateContent, true, true);
                frm.Show();
            }
        }


        #region 监控
        private void HttpMonitorEnable()
        {
            // Hooks the capture filter and the header rewrite, registers this process id, then
            // starts HttpMonitor with the "httpLog" setting as its logging flag.
            Boolean enable_http_logging = ConfigAppSettingsHelper.GetBooleanValue("httpLog");
            HttpMonitor.Instance.HttpHeaderCapturing += Instance_HttpHeaderCaptureing;
            HttpMonitor.Instance.ChangeRequestHeadering += Instance_ChangeRequestHeadering;
            HttpMonitor.Instance.AddProcessID(System.Diagnostics.Process.GetCurrentProcess().Id);
            HttpMonitor.Instance.Startup(enable_http_logging);
        }

        bool Instance_HttpHeaderCaptureing(Fiddler.Session oSession)
        {
            // Only traffic to the host of WebClient.ValtetroUri is captured.
            return WebClient.ValtetroUri != null && oSession.host == WebClient.ValtetroUri.Host;
        }
        private const string COOKIENAME = "Cookie";
        //替换
        void Instance_ChangeRequestHeadering(Fiddler.Session oSession)
        {
            if (WebClient.ValtetroUri == null)
            {
                return;//说明未登录应用端
            }
            // The WebClient resolved from the Unity container holds the current cookies, and its
            // userType and JSESSIONID values replace the ones in the outgoing request.
            var w = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            if (w == null)
            {
                return;
            }
            //替换旧的cookie
            if (oSession.host == WebClient.ValtetroUri.Host)
            {
                var header = oSession.oRequest.headers;

                var n = ((Fiddler.HTTPHeaders)header)[COOKIENAME];
                // Example: header "a=1; userType=x; JSESSIONID=y" with container cookies
                // userType=s and JSESSIONID=t gives "userType=s;JSESSIONID=t; a=1;". The container
                // values go first, then each other item keeps its leading space and gets a ';'.
                var items = n.Split(';');
                var olduserType = AppendLastChar(w.CookieContainer.GetCookies(WebClient.ValtetroUri)[ValtetroUserType]);
                var oldsession = AppendLastChar(w.CookieContainer.GetCookies(WebClient.ValtetroUri)[ValtetroJessionID]);
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(olduserType))
                {
                    sb.Append(olduserType);
                }
                if (!string.IsNullOrEmpty(oldsession))
                {
                    sb.Append(oldsession);
                }

                foreach (var item in items)
                {
                    // The match is a case-insensitive substring test, so any item whose name or
                    // value contains either word is dropped. Blank items, such as the piece after
                    // a trailing ';', are skipped.
                    if (!item.ToUpper().Contains("USERTYPE") && !item.ToUpper().Contains("JSESSIONID") && item.Trim().Length > 0)
                    {
                        sb.Append(item);
                        sb.Append(';');
                    }
                }
                ((Fiddler.HTTPHeaders)header)[COOKIENAME] = sb.ToString();
            }
        }
        /// <summary>
        /// Returns "" for null. Otherwise it returns the value's text with a ';' ensured at the
        /// end, so the cookie userType=s becomes "userType=s;".
        /// </summary>
        private string AppendLastChar(object o)
        {
            if (o == null)
            {
                return "";
            }
            var cookieValue = o.ToString();
            if (cookieValue[cookieValue.Length - 1] != ';')
            {
                cookieValue += ";";
            }
            return cookieValue;
        }
        private void HttpMonitorDiable()
        {
            HttpMonitor.Instance.Shutdown();
        }
        #endregion

        #region 欢迎屏
        /// <summary>
        /// 启动欢迎屏
        /// </summary>
        private void StartSplash()
        {
            Splash.Start();
            _logger.Debug("StartSplash");
        }
        /// <summary>
        /// 退出欢迎屏
        /// </summary>
        private void EndSplash()
        {
            Splash.End();
        }
        #endregion

        #region 清理内存垃圾
        /// <summary>
        /// 开启清理内存任务
        /// </summary>
        private void StartMemoryClear()
        {
            // Interval comes from "memInterval", with a default of 300000 ms, and the timer
            // repeats.
            int memInterval = ConfigAppSettingsHelper.GetIntValue("memInterval", 300000);
            _timer = new System.Timers.Timer(memInterval);
            _timer.Enabled = true;
            _timer.Elapsed += _timer_Elapsed;
            _timer.AutoReset = true;
            _timer.Start();
            _logger.Debug("StartMemoryClear");
        }

        private void StopMemoryClear()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        private System.Timers.Timer _timer;
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Exceptions from ClearMemorySafe are swallowed so that a failed pass stays inside the
            // timer callback, and the next tick tries again.
            try
            {
                Win32Helper.ClearMemorySafe();
            }
            catch (Exception ex)
            { }
        }
        #endregion

    }
}
