/*
 * Tracks which classes the student has joined and the teacher's classroom broadcasts, and shows a
 * full-screen lock window while the teacher has locked the class. UpdateCache fetches the user's
 * joined classes into static fields. ReceiveBroadcast listens for UDP JSON datagrams on port
 * 43001, accepts only those whose group matches a joined class, records the sender as classroom
 * host and answers it with the user id. A watcher task reads the lock flag once a second and shows
 * or hides the lock form on the UI thread. All shared static state is guarded by locking on the
 * ClassSpaceSvrManager type, and broadcast data older than seven seconds is discarded on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using RestSharp;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Parameters;
using DorlaTo.Model.ServerModel;
using DorlaTo.Model.Database;
using DorlaTo.DataAccess;
using DorlaTo.Define;
using DorlaTo.Common.Global;
using Microsoft.Practices.Unity;
using fastJSON;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using WebClient = DorlaTo.Platform.Core.App.WebClient;
using WebRequest = DorlaTo.Platform.Core.App.WebRequest;

namespace DorlaTo.ModelService
{
    public class ClassSpaceSvrManager
    {
        /// <summary>
        /// Age in milliseconds after which the last accepted broadcast counts as gone;
        /// ResetIfOutdated compares against it.
        /// </summary>
        private const double MAX_OUTDATE_DELAY_MS = 7000d;


        #region  新班级空间

        public JoinClassNameAndNumResult GetJoinClassNameAndNumResult(string userId)
        {
            // Returns null without any request unless the network state is Platform; a failed
            // request also yields null, so the two cases look the same to callers.
            if (MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.Platform)
                return null;

            WebClient _webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            WebRequest _webRequest = WebRequest.Create("cl_getJoinClassNameAndNum", "appRequest", RestSharp.Method.POST);
            _webRequest.AddWebParam("userId", userId);
            WebResponse<JoinClassNameAndNumResult> _webResponse = _webclient.Execute<JoinClassNameAndNumResult>(_webRequest);
            if (_webResponse.AccessSccuessed)
            {
                return _webResponse.Entity;
            }

            return null;
        }

        public string GetUserType(long usertype)
        {
            // Looks up local dictionary rows whose id equals the given code and takes the first
            // match.
            sys_dic dic = DaoFactory.CreateSysdicDao(RepositoryType.Local).GetSysdicsByCriteria(us => us.id == usertype).FirstOrDefault();
            // An unknown code yields an empty string rather than null.
            if (dic == null)
                return "";
            return dic.dic_name;
        }

        /// <summary>
        /// Shape of the JSON datagram read in ReceiveBroadcast; fastJSON fills these fields by
        /// name, and startTime decides between competing sessions for the same group.
        /// </summary>
        public class ClassRoomBroadcast
        {
            public string teacher;
            public string group;
            public double startTime;
            public bool isLocked;
        }

        /// <summary>
        /// 上课时的老师IP地址
        /// </summary>
        private static string currentClassRoomHost = null;

        private static string currentClassRoomTeacher = null;

        /// <summary>
        /// Start time of the accepted session. A matching broadcast is taken only when its
        /// startTime is at least this value, and ResetIfOutdated returns it to 0 so any session can
        /// take over afterwards.
        /// </summary>
        private static double currentClassRoomStartTime = 0d;

        private static bool isCurrentClassLocked = false;

        /// <summary>
        /// Refreshed on every accepted broadcast; ResetIfOutdated measures staleness from this
        /// moment.
        /// </summary>
        private static DateTime currentClassRoomUpdateTime = DateTime.Now;

        /// <summary>
        /// Set by StopReceiveBroadcast and checked at the top of each receive-loop iteration.
        /// </summary>
        private static bool stopReceiveBroadCast = false;

        /// <summary>
        /// Created by each ReceiveBroadcast run and closed by StopReceiveBroadcast.
        /// </summary>
        private static Socket recvSocket = null;

        /// <summary>
        /// Lets ShowLockingScreen re-invoke itself on the UI thread through BeginInvoke.
        /// </summary>
        private delegate void ShowLockingScreenDelegate(bool show);

        private static Form lockingScreen = null;

        /// <summary>
        /// Watcher task started by InitLockingScreen; a new one is started only when this one is
        /// not running.
        /// </summary>
        private static Task lockingScreenTask = null;

        #region 班级加入相关

        /// <summary>
        /// 当前学生加入的班级(教师的staus永远是0)，当前学生最多只能加入两个班级
        /// 数据模型参考c*tjoinClassNameAndNum
        /// </summary>
        private static JoinClassNameAndNumResult joinClass = null;
        /// <summary>
        /// 当前登录用户，用于判断班级切换
        /// </summary>
        private static string uid = null;
        /// <summary>
        /// 上次更新班级是否成功
        /// </summary>
        private static bool lastJoinClassUpdateSuccess = false;

        /// <summary>
        /// 同步获取当前缓存的JoinClassNameAndNumResult
        /// </summary>
        /// <returns></returns>
        public static JoinClassNameAndNumResult GetJoinClassCached()
        {
            // Reads under the same type lock that UpdateCache and ReceiveBroadcast use; the shared
            // cached object itself is returned.
            lock (typeof(ClassSpaceSvrManager))
            {
                return joinClass;
            }
        }

        /// <summary>
        /// 同步更新joinClass缓存(异步发送UpdateCache任务)
        /// </summary>
        public static void UpdateCacheAsync()
        {
            // Returns at once; the fetch and cache swap run on a thread-pool task, and any
            // exception it throws stays inside that task.
            Task.Factory.StartNew(() => UpdateCache());
        }

        /// <summary>
        /// 同步更新joinClass缓存
        /// </summary>
        public static void UpdateCache()
        {
            // Book-branch products skip class data entirely, leaving the cache and the success
            // flag as they were.
            if (GlobalVariant.Instance.ProductProject.BranchType == BranchType.book)
                return;

            JoinClassNameAndNumResult _joinClass = null;
            bool successed = false;
            // The user id is captured before the request, so the stored uid matches the user the
            // request was made for.
            string _uid = GlobalVariant.Instance.User.id;
            if (MyApp.NetworkContext.CurrentNetworkState == NetworkStatFlag.Platform)
            {
                WebClient _webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
                WebRequest _webRequest = WebRequest.Create("cl_getJoinClassNameAndNum", "appRequest", RestSharp.Method.POST);
                _webRequest.AddWebParam("userId", _uid);
                WebResponse<JoinClassNameAndNumResult> _webResponse = _webclient.Execute<JoinClassNameAndNumResult>(_webRequest);
                if (_webResponse.AccessSccuessed)
                {
                    _joinClass = _webResponse.Entity;
                    successed = true;
                }
            }

            if (successed)
            {
                // A successful response with no entity or no list is turned into an empty list, so
                // readers see zero classes rather than null.
                if (_joinClass == null || _joinClass.result == null)
                {
                    _joinClass = new JoinClassNameAndNumResult();
                    _joinClass.result = new List<JoinClassNameAndNum>();
                }
            }
            lock (typeof(ClassSpaceSvrManager))
            {
                // Only a success replaces the cached classes and uid; a failure keeps the previous
                // values but still records false in lastJoinClassUpdateSuccess.
                if (successed)
                {
                    uid = _uid;
                    joinClass = _joinClass;
                }
                lastJoinClassUpdateSuccess = successed;
            }
        }

        #endregion 班级加入相关

        #region 锁屏、CA监听相关

        public static String GetCurrentClassRoomHost()
        {
            // Stale broadcast data is cleared before reading, so the host becomes null seven
            // seconds after the last accepted broadcast.
            ResetIfOutdated();
            return currentClassRoomHost;
        }

        public static bool IsCurrentClassLocked()
        {
            ResetIfOutdated();
            return isCurrentClassLocked;
        }

        private static void ResetIfOutdated()
        {
            lock (typeof(ClassSpaceSvrManager))
            {
                // Example: last accepted broadcast at 0 ms and a read at 7,500 ms gives 7,500 >
                // 7,000, so host, teacher, start time and lock flag are cleared; a read at 6,000
                // ms keeps them.
                if ((DateTime.Now - currentClassRoomUpdateTime).TotalMilliseconds > MAX_OUTDATE_DELAY_MS)
                {
                    currentClassRoomHost = null;
                    currentClassRoomTeacher = null;
                    currentClassRoomStartTime = 0d;
                    isCurrentClassLocked = false;
                }
            }
        }

        public static void StartReceiveBroadcast()
        {
            // The flag is cleared before the task starts, otherwise an earlier stop would end the
            // new loop at once.
            stopReceiveBroadCast = false;
            Task.Factory.StartNew(() => ReceiveBroadcast());
            // The lock form is created on the calling thread, while later Show and Hide calls run
            // on the main form's UI thread.
            InitLockingScreen();
        }

        public static void StopReceiveBroadcast()
        {
            // Setting the flag first lets the loop exit on its next check, which comes about every
            // millisecond, well within the one-second pause before Close.
            stopReceiveBroadCast = true;
            try
            {
                if (recvSocket != null)
                {
                    // Errors from Shutdown are ignored so that Close still runs.
                    try { recvSocket.Shutdown(SocketShutdown.Both); }
                    catch { }
                    Thread.Sleep(1000);
                    recvSocket.Close();
                }
            }
            catch { }
        }

        private static void ReceiveBroadcast()
        {
            recvSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Binds to every local IPv4 address; the bind itself happens inside the loop, so a
            // failed bind is retried.
            EndPoint localEndpoint = new IPEndPoint(IPAddress.Any, 43001);
            // 65,536 bytes holds any UDP datagram payload, so a broadcast is never truncated.
            byte[] recvBuffer = new byte[65536];
            // Overwritten by ReceiveFrom with the sender's address and port.
            EndPoint remoteEndpoint = new IPEndPoint(IPAddress.Any, 43001);

            while (true)
            {
                if (stopReceiveBroadCast)
                    return;
                string data = null;
                string ipAddress = null;
                int port = 0;
                ClassRoomBroadcast result = null;
                try
                {
                    if (!recvSocket.IsBound)
                        recvSocket.Bind(localEndpoint);
                    // Poll waits at most 1,000 microseconds, so the stop flag is checked roughly
                    // every millisecond while idle.
                    if (recvSocket.Poll(1000, SelectMode.SelectRead))
                    {
                        // A readable socket with nothing available is skipped instead of blocking
                        // in ReceiveFrom.
                        if (recvSocket.Available == 0)
                            continue;
                        int len = recvSocket.ReceiveFrom(recvBuffer, ref remoteEndpoint);
                        if (len > 0)
                        {
                            data = System.Text.Encoding.UTF8.GetString(recvBuffer, 0, len);
                            ipAddress = ((IPEndPoint)remoteEndpoint).Address.ToString();
                            port = ((IPEndPoint)remoteEndpoint).Port;
                            // Malformed JSON throws here and the catch below drops the datagram.
                            result = JSON.Instance.ToObject<ClassRoomBroadcast>(data);
                        }
                    }
                }
                catch
                {
                    // While the socket is still unbound the loop waits a second before trying to
                    // bind again; other errors retry at once.
                    if (!recvSocket.IsBound)
                        Thread.Sleep(1000);
                    continue;
                }

                if (result != null)
                {
                    double startTime = result.startTime;
                    // Broadcasts without a group are ignored and change no state.
                    if (result.group != null)
                    {
                        lock (typeof(ClassSpaceSvrManager))
                        {
                            // With no joined classes any host is forgotten and the datagram
                            // dropped; continue leaves the lock block normally.
                            if (joinClass == null||joinClass.result.Count == 0)
                            {
                                currentClassRoomHost = null;
                                currentClassRoomStartTime = 0d;
                                continue;
                            }
                            else
                            {
                                foreach (JoinClassNameAndNum classNum in joinClass.result)
                                {
                                    // Example: with currentClassRoomStartTime 100, a broadcast for
                                    // a joined class with startTime 90 is ignored and one with 120
                                    // is taken, so the newest session wins; an equal startTime is
                                    // accepted and refreshes the update time.
                                    if (classNum.class_num.Equals(result.group) && startTime >= currentClassRoomStartTime)
                                    {
                                        currentClassRoomTeacher = result.teacher;
                                        currentClassRoomStartTime = startTime;
                                        isCurrentClassLocked = result.isLocked;
                                        currentClassRoomHost = ipAddress;
                                        currentClassRoomUpdateTime = DateTime.Now;
                                    }
                                }
                            }
                        }

                        // Replies only once the cache has been filled for a user and when the
                        // sender is the host just recorded.
                        if (uid != null)
                        {
                            if (ipAddress.Equals(currentClassRoomHost))
                            {
                                // The user id goes back as UTF-8 to the sender's address at its
                                // source port plus one, e.g. a broadcast from port 50000 is
                                // answered on 50001; send errors are ignored.
                                try { recvSocket.SendTo(System.Text.Encoding.UTF8.GetBytes(uid), new IPEndPoint(((IPEndPoint)remoteEndpoint).Address, port+1)); }
                                catch { }
                            }
                        }
                    }
                }
            }
        }

        private static void InitLockingScreen()
        {
            // Each call builds a new form and replaces the reference, so the watcher always
            // toggles the latest one.
            lockingScreen = new Form();
            lockingScreen.WindowState = FormWindowState.Normal;
            lockingScreen.FormBorderStyle = FormBorderStyle.None;
            // Covers the primary screen only, without border, above other windows and hidden from
            // the taskbar.
            lockingScreen.Bounds = Screen.PrimaryScreen.Bounds;
            lockingScreen.TopMost = true;
            lockingScreen.ShowInTaskbar = false;
            lockingScreen.BackColor = Color.FromArgb(255, 0, 0, 0);
            Label l = new Label();
            l.Text = "已经被您的老师锁屏，请认真听课。";
            l.Font = new Font(l.Font.FontFamily, 36f);
            l.ForeColor = Color.White;
            l.Dock = DockStyle.Fill;
            l.TextAlign = ContentAlignment.MiddleCenter;
            lockingScreen.Controls.Add(l);

            // Avoids a second watcher when StartReceiveBroadcast is called again while one is
            // running.
            if (lockingScreenTask == null || lockingScreenTask.Status != TaskStatus.Running)
            {
                lockingScreenTask = Task.Factory.StartNew(() => LockingScreenThreadAction());
            }
        }

        private static void LockingScreenThreadAction()
        {
            while (true)
            {
                // Once a second the flag is re-read through IsCurrentClassLocked, which also
                // expires stale data, so the lock lifts within about eight seconds of the last
                // accepted broadcast.
                Thread.Sleep(1000);
                ShowLockingScreen(IsCurrentClassLocked());
            }
        }

        private static void ShowLockingScreen(bool show)
        {
            try
            {
                var openForms = System.Windows.Forms.Application.OpenForms;
                Form mainForm = null;
                // The last open form that has a name, a handle and is not disposed becomes the
                // UI-thread anchor; the lock form built in InitLockingScreen is given no name.
                foreach (Form form in openForms)
                {
                    if (!string.IsNullOrEmpty(form.Name) && form.IsHandleCreated && !form.IsDisposed)
                    {
                        mainForm = form;
                    }
                }
                // With no such form the call does nothing, so the lock cannot appear before a
                // named window exists.
                if (mainForm == null)
                    return;
                if (mainForm.InvokeRequired)
                {
                    object[] args = new object[] { show };
                    // Re-enters this method on the anchor form's UI thread, where InvokeRequired
                    // is false and the other branch runs.
                    mainForm.BeginInvoke(new ShowLockingScreenDelegate(ShowLockingScreen), args);
                }
                else
                {
                    if (lockingScreen != null && !lockingScreen.IsDisposed)
                    {
                        if (show)
                            lockingScreen.Show();
                        else
                            lockingScreen.Hide();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is only written to the console; the next watcher tick tries again.
                Console.WriteLine("LockingScreen:" + e);
            }
        }
        #endregion 锁屏、CA监听相关
        #endregion 新班级空间
    }
}
