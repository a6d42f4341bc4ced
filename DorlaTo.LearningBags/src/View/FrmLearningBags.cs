/*
 * Hosts a learning-bag page in an embedded CEF browser and bridges it to the download manager and
 * the learning-bag service. The page sends JSON messages that CSharpCallback dispatches by
 * reflection to this form's public methods. Those methods reply by posting JSON function messages
 * back through InvokeJsFunction and InvokeScript. Manager events (started, cancelled, completed)
 * and per-transfer progress callbacks also push state into the page, so most UI updates flow
 * through InvokeJsFunction. Local downloads live under GlobalVariant.Instance.UserLearningPath,
 * and file paths built from page input are checked with IsInLearningPath before they are opened or
 * deleted.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Util;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using DorlaTo.Model.NetworkModel;
using System.Reflection;
using System.Drawing;
using DorlaTo.Common.Controls;
using DorlaTo.ICore.Bus;
using log4net;
using System.IO;
using System.Text;
using DorlaTo.Common.Global;
using System.Collections.Concurrent;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.Database;
using DorlaTo.Read.Dao;
using DorlaTo.ICore.ITransfer.Model;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Microsoft.Practices.Unity;
using DorlaTo.Common;
using System.Linq;
using System.Collections.Generic;
using DorlaTo.Common.FastReflectionLib;
using Newtonsoft.Json;

namespace DorlaTo.LearningBags.View
{
    public partial class FrmLearningBags : FrmViewBase
    {
        ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        CefWebBrowser web_view;
        UcCefClient cefClient;

        ILearningBagManager _manager;
        public ILearningBagManager Manager
        {
            get
            {
                // Resolved once, on first use, from the Unity container by its named registration;
                // later reads reuse the cached instance.
                if (_manager == null)
                    _manager = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ILearningBagManager>("LearningBagManager");
                return _manager;
            }
        }
        ITransferHelper _iTransferHelper = null;
        private ITransferHelper _ITransferHelper
        {
            get
            {
                // Created on first access only, so the Disposed handler disposes it only if
                // something actually used it.
                if (_iTransferHelper == null)
                    _iTransferHelper = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ITransferHelper>("TransferHelper");
                return _iTransferHelper;
            }
        }

        ILearningBag _service;

        DeviceInfo _ftpServer = null;
        public DeviceInfo FtpServer
        {
            get
            {
                // Queried from the service on first access; if the service returns null, the next
                // access asks again.
                if (_ftpServer == null)
                    _ftpServer = _service.GetDeviceinfo();
                return _ftpServer;
            }
        }

        private ManualResetEvent _mre = new ManualResetEvent(true);
        private ConcurrentDictionary<string, object> _subjectIDDic = new ConcurrentDictionary<string, object>();

        public FrmLearningBags()
        {
            InitializeComponent();
            Disposed += FrmLearningBags_Disposed;
            DoubleBuffered = true;

            Name = "LearningBags";
            Text = "学习袋";
            _service = FacadeExtension.BusLayer(MyApp.Facade).LearningBagBus;
            // InitWeb must run before SendCommand, because SendCommand sets web_view.StartUrl.
            InitWeb();
            SendCommand(GlobalVariant.Instance.User.id);
            Manager.TaskCompeleted += Manager_TaskCompeleted;
            Manager.TaskCancel += Manager_TaskCancel;
            Manager.TaskStarted += Manager_TaskStarted;
        }

        private void Manager_TaskStarted(LearningBagTaskInf obj)
        {
            InvokeJsFunction("showMsg", new object[] { "已添加到下载列表" });
        }

        void Manager_TaskCancel(LearningBagTaskInf obj)
        {
            // A null transfer info counts as not paused by the user, so only a user pause skips
            // the download-list refresh.
            if (obj.FileTransferInf?.UserPause ?? false)
            {
            }
            else
                GetDownloadData();
        }

        private void Manager_TaskCompeleted(LearningBagTaskInf obj)
        {
            SetFileList();
            // Any earlier entry with the same local file name is replaced, so the completed list
            // holds one entry per local path and the newest one wins.
            lock (Manager.FileCompletedList)
            {
                var item = Manager.FileCompletedList.FirstOrDefault(d => d.LocalFullFileName == obj.LocalFullFileName);
                if (item != null)
                {
                    Manager.FileCompletedList.Remove(item);
                }
                Manager.FileCompletedList.Add(obj);
            }
            GetDownloadData();
            // After the list refresh, the file is recorded on the service side and the page greys
            // out the item by its FileId.
            _service.SaveLearningBag(obj.FileId);
            InvokeJsFunction("setLoadGrey", new object[] { obj.FileId });
        }

        private void FrmLearningBags_Disposed(object sender, EventArgs e)
        {
            _currentSelectors = null;
            // The backing fields are used with null checks so that disposing never triggers the
            // lazy getters.
            web_view?.Dispose();
            web_view = null;
            cefClient = null;
            _iTransferHelper?.Dispose();
            _iTransferHelper = null;
            _manager?.Dispose();
            _manager = null;
            _service = null;
        }

        #region web 相关
        private void InitWeb()
        {
            web_view = new CefWebBrowser();
            web_view.BackColor = Color.White;
            web_view.Dock = DockStyle.Fill;

            cefClient = new UcCefClient(web_view);
            // Universal access from file URLs is enabled because the start page is a local HTML
            // file.
            web_view.BrowserSettings = new CefBrowserSettings() { UniversalAccessFromFileUrls = CefState.Enabled };
            cefClient.FunctionMessageReceived = CSharpCallback;
            web_view.Client = cefClient;

            pnlView.Controls.Add(web_view);
        }

        void CSharpCallback(string csharp)
        {
            if (string.IsNullOrEmpty(csharp))
                return;

            // The message carries an action, an argument array, an id and an optional callback
            // name; an empty action is ignored.
            var msg = JsonHelper.DeserializeMsg(csharp);
            if (string.IsNullOrEmpty(msg.action))
                return;

            // The action is looked up as a public method name on this form, so every public method
            // here can be reached from the page.
            MethodInfo mi = this.GetType().GetMethod(msg.action);
            if (mi == null)
                return;

            var ps = new ArrayList(msg.arguments);
            // The message id is appended as the last argument, so a target method needs one
            // parameter more than the page sends; GetLearningBagListByClassID, for example,
            // receives it as cb.
            ps.Add(msg.id);
            var result = mi.FastInvoke(this, ps.ToArray());
            // Void methods return null, so a reply is posted only when the page named a callback
            // and the method returned a value.
            if (!string.IsNullOrEmpty(msg.callback) && result != null)
            {
                string callbackId = msg.id;
                InvokeScript(JsonHelper.SerializeMsg(callbackId, null, msg.callback, new object[] { result }));
            }
        }
        #endregion
        /// <summary>
        /// Posts the script to the browser as a function message.
        /// </summary>
        /// <param name="script"></param>
        public void InvokeScript(string script)
        {
            if (IsHandleCreated)
            {
                if (!String.IsNullOrWhiteSpace(script))
                {
                    // JsInvokeString wraps the JSON in a call to dorlato.onFunctionMessage with a
                    // single-quoted argument.
                    cefClient.PostFunctionMessage(web_view.Browser, JsInvokeString(script));
                }
            }
        }

        private string JsInvokeString(string script)
        {
            return string.Format(" dorlato.onFunctionMessage ('{0}');", EscapeStringForJS(script));
        }
        private string EscapeStringForJS(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Backslashes, double quotes and single quotes get a leading backslash, so the
                // JSON stays one literal inside the single-quoted call.
                if ("\\\"\"'".IndexOf(c) >= 0)
                    sb.Append("\\");
                sb.Append(c);
            }
            return sb.ToString();
        }

        private void InvokeJsFunction(string action, params object[] param)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try
                {
                    // Invoke runs the send on the UI thread and blocks the caller until it
                    // finishes; any exception from it is ignored, so a call made while the form is
                    // closing does nothing.
                    this.Invoke((Action)(() =>
                    {
                        if (web_view == null) return;

                        string callbackId = JsonHelper.GenerateMessageId();
                        InvokeScript(JsonHelper.SerializeMsg(callbackId, null, action, param));
                    }));
                }
                catch (Exception)
                {


                }
            }
        }

        #region 学习袋
        void SendCommand(string userid)
        {
            string url = string.Format("{0}?userID={1}", MyApp.HostUri.ToString() + GlobalVariant.Instance.ProductProject.Resource.ScoreUrl, userid);

            url = Path.Combine(GlobalVariant.Instance.GetToolDir, @"learningBag\studyIndex.html");
            // SetCookieTask is queued on the CEF IO thread before the start URL is assigned.
            CefRuntime.PostTask(CefThreadId.IO, new SetCookieTask());
            // The page actually loaded is the local studyIndex.html under the tool directory.
            web_view.StartUrl = new Uri(url).ToString();
        }
        private void GetBaseData()
        {
            var subjects = new string[] { "语文", "数学", "英语", "物理", "化学", "地理", "历史", "生物", "科学" };
            var zhengzhi = new string[] { "思想政治", "思想品德", "品德与社会", "品德与生活" };
            // The subject dictionary children are filtered into the fixed subject names, one
            // politics group and one catch-all group.
            var list = DalSysdic.GetChild("97");
            var subjectList = new List<SubjectInfo>();
            //页面需要显示语文、数学、英语、物理、化学、地理、历史、生物、科学、政治、其他，只有这些科目
            subjectList.AddRange(list.Where(source => subjects.Contains(source.dic_name)).Select(source => new SubjectInfo() { subjectID = source.id.ToString(), subjectName = source.dic_name }));
            //政治--包括思想政治,思想品德,品德与社会,品德与生活
            subjectList.Add(new SubjectInfo() { subjectName = "政治", subjectID = string.Join(",", list.Where(s => zhengzhi.Contains(s.dic_name)).Select(s => s.id)) });
            //其他--查库中除以上之外的所有学科，统一归到一个学科显示
            subjectList.Add(new SubjectInfo() { subjectName = "其他", subjectID = string.Join(",", list.Where(s => subjectList.Count(d => d.subjectID == s.id.ToString()) == 0 && !zhengzhi.Contains(s.dic_name)).Select(s => s.id)) });
            // The class list arrives asynchronously; the page gets both lists in one BindBaseData
            // call, and classInfo is null if the callback is null.
            BeginGetBaseData(callback =>
            {
                InvokeJsFunction("BindBaseData", JsonConvert.SerializeObject(new
                {
                    //班级列表
                    classInfo = callback?.result,
                    //科目列表
                    subjectList = subjectList.ToList()
                }));
            });
        }

        public void GetDownloadData()
        {
            // Runs synchronously on the UI thread. The nested InvokeJsFunction call is then
            // already on that thread and runs inline.
            this.Invoke((Action)(() =>
            {
                SetFileList();
                // Completed downloads are sent newest first, ordered by the transfer end time.
                var list = Manager?.FileCompletedList.OrderByDescending(d => d.FileTransferInf.TransferEndTime);
                string strjson = JsonConvert.SerializeObject(new
                {
                    downloaded = list,
                    list = Manager?.FileTaskInfList
                });
                InvokeJsFunction("BindDownloadData", strjson);
            }));
        }

        private string FileSzieFormat(long bytes)
        {
            if (bytes == 0)
                return "0 B";
            int k = 1024, i;
            string[] sizes = new string[] { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            // The unit index is the floor of log base 1024. For example, 1536 bytes gives 1.058,
            // so i=1 and the text is "1.5 KB"; zero is handled above because Log(0) is negative
            // infinity.
            i = (int)Math.Floor(Math.Log(bytes) / Math.Log(k));
            return Math.Round(bytes / Math.Pow(k, i), 2) + " " + sizes[i];
        }

        private OpenBookDlg StartLoading(string loadingText)
        {
            if (InvokeRequired)
            {
                // Off the UI thread, the call re-enters itself through Invoke and hands back the
                // dialog created there.
                return (OpenBookDlg)Invoke(new Func<string, OpenBookDlg>(StartLoading), new object[] { loadingText });
            }
            else
            {
                var loadingpage = new OpenBookDlg(loadingText);
                loadingpage.Text = loadingText;
                loadingpage.Owner = this;
                loadingpage.StartPosition = FormStartPosition.CenterScreen;
                loadingpage.Show();
                loadingpage.TopMost = true;
                return loadingpage;
            }
        }

        private void StopLoading(OpenBookDlg loadingpage)
        {
            if (loadingpage.InvokeRequired)
            {
                Invoke(new Action<OpenBookDlg>(StopLoading), loadingpage);
            }
            else if (!loadingpage.IsDisposed && !loadingpage.Disposing && loadingpage.IsHandleCreated)
            {
                loadingpage?.Close();
            }
        }

        public void GetLearningBagListByClassID(string classID, string pageIndex, string subjectID, string scope, string cb)
        {
            SetFileList();
            BeginGetLearningBagData(classID, pageIndex, subjectID, scope, cb, callback =>
            {
                InvokeJsFunction("BindLearningBagListByClass", callback, cb);
            });
        }

        public void SetFileList()
        {
            InvokeJsFunction("SetFileList", JsonConvert.SerializeObject(GetLocalFileList()));
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="fileUrl"></param>
        public void OpenFile(string hwid, string fileUrl, string flag)
        {
            // hwid and the last segment of fileUrl come from the page, so the combined path is
            // checked against the learning directory before it is used.
            string fileName = Path.Combine(GlobalVariant.Instance.UserLearningPath, hwid, fileUrl.Substring(fileUrl.LastIndexOf('/') + 1));
            string filePath = Path.Combine(GlobalVariant.Instance.UserLearningPath, fileName);
            if (!IsInLearningPath(filePath))
                return;
            // When the file has not been downloaded yet, a viewer URL is built instead. The
            // device's httpURL is inserted as a leading label of ftpHost's host, and fileUrl is
            // appended.
            if (!File.Exists(filePath))
            {
                filePath = $"http://docviewer.example/view/url?url={ FtpServer?.ftpHost.Replace("http://", string.Format("http://{0}.", FtpServer.httpURL)) }{ fileUrl}";
                // Flag "1" shows the viewer inside a modal FrmWebPage; any other flag hands the
                // URL to the shell.
                if (flag == "1")
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        using (FrmWebPage frm = new FrmWebPage(filePath))
                        {
                            frm.Text = "查看课件";
                            frm.WindowState = FormWindowState.Maximized;
                            frm.ShowDialog();
                        }
                    }));
                }
                else
                {
                    Process.Start(filePath);
                }
            }
            else
            {
                Process.Start(filePath);
            }

        }

        /// <summary>
        /// 打开作业
        /// </summary>
        /// <param name="hwid"></param>
        public void OpenHomework(string hwid, string cid)
        {
            // BeginInvoke posts the modal window, so the page's message call returns without
            // waiting for it to close.
            this.BeginInvoke(new Action(() =>
            {
                FrmWebPage frm = new FrmWebPage(string.Format("{0}/sp/studyPackageSkipViewOrStudy.anys?packageId={1}&classId={2}", MyApp.HostUri, hwid, cid));
                frm.Text = "作业";
                frm.WindowState = FormWindowState.Maximized;
                frm.ShowDialog();
            }));
        }

        /// <summary>
        /// 开启下载任务
        /// </summary>
        /// <param name="remoteFiles"></param>
        public void StartTask(string remoteFiles, string homeworkID, string fileID, string showTitle, string filesize, string scope, string urlFlag, string sourceFileID)
        {
            if (!string.IsNullOrWhiteSpace(sourceFileID))
            {
                // A non-empty sourceFileID replaces fileID for the duplicate check, the save and
                // the task itself.
                fileID = sourceFileID;
            }
            string strMsg = "";
            // Only the combination urlFlag "1" with scope other than "1" saves the file to the
            // learning bag without a download.
            if (urlFlag == "1" && scope != "1")
            {
                _service.SaveLearningBag(fileID);
            }
            else
            {
                // Tasks already in the manager's list are matched by FileId, so the same file is
                // never queued twice.
                if (Manager.FileTaskInfList.Select(d => d.FileId).Contains(fileID))
                {
                    InvokeJsFunction("showMsg", new object[] { "当前文件已在下载任务中" });
                }
                else
                {
                    List<object> objs = new List<object>();
                    // Without device info, the object list stays empty and the manager gets no
                    // server details.
                    if (FtpServer != null)
                        objs.Add(new FtpServerInf()
                        {
                            FtpHost = FtpServer.ftpHost,
                            FtpHostPort = FtpServer.ftpPort,
                            FtpPassword = FtpServer.ftpPWD,
                            FtpUsername = FtpServer.ftpUser,
                            TransTp = FtpServer.deviceType.ToString(),
                            Bucket = FtpServer.httpURL,
                            Key = remoteFiles
                        });
                    // filesize must parse as a long, otherwise long.Parse throws before any task
                    // starts; strMsg carries any message the manager returns.
                    Manager.StartftpTask(remoteFiles, objs, homeworkID, fileID, long.Parse(filesize), showTitle, (tid, bytesTransfered, bytesPerSecond) =>
                    {
                        string strMsg1 = FileSzieFormat(bytesTransfered);//已下载
                        string strMsg2 = FileSzieFormat(bytesPerSecond); //下载速度
                        // The fraction is rounded to two places, e.g. 512 of 2048 bytes gives
                        // 0.25.
                        double per = Math.Round((bytesTransfered * 1.0) / (long.Parse(filesize)), 2);

                        InvokeJsFunction("proHandle", JsonConvert.SerializeObject(new
                        {
                            tid,
                            current = strMsg1,
                            speed = strMsg2,
                            percent = per
                        }));
                        // A zero speed is shown as an error only while the network state is not
                        // NotConnected; when disconnected, the state still reads as downloading.
                        if (bytesPerSecond == 0 && MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.NotConnected)
                        {
                            InvokeJsFunction("SetState", JsonConvert.SerializeObject(new { state = "下载出错", tid }));
                        }
                        else
                        {
                            InvokeJsFunction("SetState", JsonConvert.SerializeObject(new { state = "正在下载", tid }));
                        }
                    }, scope,
                           out strMsg);
                    if (!string.IsNullOrWhiteSpace(strMsg))
                    {
                        InvokeJsFunction("showMsg", new object[] { strMsg });
                    }
                }
            }
        }
        /// <summary>
        /// 取消下载
        /// </summary>
        /// <param name="transferID"></param>
        public void CancelTask(string transferID)
        {
            Manager.CancelTask(transferID);
            GetDownloadData();
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="transferID"></param>
        public void PauseTask(string transferID)
        {
            // BeginInvoke queues the pause and the state update on the UI thread and returns at
            // once.
            this.BeginInvoke(new Action(() =>
            {
                Manager.PauseTransfer(transferID);
                InvokeJsFunction("SetState", JsonConvert.SerializeObject(new { state = "停止", tid = transferID }));
            }));
        }

        /// <summary>
        /// 继续
        /// </summary>
        /// <param name="transferID"></param>
        public void ResumeTask(string transferID)
        {
            // Unlike PauseTask, this runs on the calling thread, and the page is told the task is
            // downloading right after resume is requested.
            Manager.ResumeTransfer(transferID);
            InvokeJsFunction("SetState", JsonConvert.SerializeObject(new { state = "正在下载", tid = transferID }));
        }

        /// <summary>
        /// 获取电脑本地学习的文件列表
        /// </summary>
        /// <returns></returns>
        List<string> GetLocalFileList()
        {
            if (Directory.Exists(GlobalVariant.Instance.UserLearningPath))
            {
                // Each path is made relative by removing the learning directory text, and .temp
                // files are left out. For example, root\hw1\a.pdf becomes \hw1\a.pdf.
                var pathlist = Directory.GetFiles(GlobalVariant.Instance.UserLearningPath, "*", SearchOption.AllDirectories).Where(d => !d.EndsWith(".temp")).ToList().Select(d => d.Replace(GlobalVariant.Instance.UserLearningPath, "")).ToList();
                return pathlist;
            }
            // A missing directory gives null, which SetFileList serialises as JSON null.
            return null;
        }

        /// <summary>
        /// 删除学习袋文件
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="hwid"></param>
        public void DeleteMyFile(string fileID, string hwid, string fileUrl)
        {
            try
            {
                // The local copy is deleted only after the service reports success, and only when
                // the path stays inside the learning directory.
                if (_service.DeleteLearningBag(fileID))
                {
                    string fileName = Path.Combine(GlobalVariant.Instance.UserLearningPath, hwid, fileUrl.Substring(fileUrl.LastIndexOf('/') + 1));
                    if (IsInLearningPath(fileName))
                        File.Delete(fileName);
                    SetFileList();
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the page gets no reply either way.
                _logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// 判断路径是否位于本地学习目录内
        /// </summary>
        private static bool IsInLearningPath(string path)
        {
            try
            {
                string basePath = GlobalVariant.Instance.UserLearningPath;
                // The root always ends with one separator, so a sibling such as a base path plus
                // "2" does not pass the prefix test; an empty base uses the current directory.
                string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // The match ignores case; invalid path characters make GetFullPath throw, and that
                // is reported as false.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 清除已下载的列表
        /// </summary>
        public void DelComFile(string fileID)
        {
            // The download list is pushed to the page again right after the entry is removed.
            Manager.DelComTransfer(fileID);
            GetDownloadData();
        }
        #endregion

        public void Ready()
        {
            _logger.Debug("页面加载完成！");
            // Reached by the page through CSharpCallback once it has loaded; it starts the class
            // and subject data load.
            GetBaseData();
        }
    }
}
