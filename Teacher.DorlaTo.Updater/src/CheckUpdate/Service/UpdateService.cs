/*
 * Drives one update check from question to unpacked installer. GetUpdateInfo reads the local
 * version and types from ConfigService and asks INetwork for a reply. ShowMessage lets the user
 * choose, then Student processes are killed and Update runs. Update makes a fresh GUID folder
 * under the drive root and records the zip path in GlobalVariant. It starts Download on a task and
 * blocks on the modal _downdlg. Download streams the file and reports "ok" or "error:…" to
 * downloadComplete, which unzips, repoints UpdateAppPath to update.exe and closes the dialog,
 * letting Update finish.
 */
using Teacher.DorlaTo.Updater.Controls;
using CheckUpdate.Core;
using CheckUpdate.ICore;
using CheckUpdate.Model;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using RestSharp;
using DorlaTo.Updater.Controls;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;
using Ionic.Zip;

namespace CheckUpdate.Service
{
    public class UpdateService
    {
        /// <summary>
        /// Each Update call replaces this and cancels it in its finally. The token only gates
        /// whether the download task starts, because Download never reads it.
        /// </summary>
        CancellationTokenSource _tokenSource;
        /// <summary>
        /// Created on the first read of Instance; the private constructor makes that the only way
        /// to get one.
        /// </summary>
        static UpdateService _instance = null;
        public static UpdateService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UpdateService();
                return _instance;
            }
        }

        INetwork _network = new Network();
        /// <summary>
        /// One dialog is reused for every download. Update or Download(url, desc) shows it modally,
        /// and only downloadComplete closes it, which is what lets the caller continue.
        /// </summary>
        DownloadDlg _downdlg = new DownloadDlg();

        private UpdateService()
        {

        }

        /// <summary>
        /// Returns true once Update has been run after the user's choice. showNoneDlg makes the
        /// no-update case show a dialog instead of staying silent. A null or failed reply shows a
        /// message and returns false.
        /// </summary>
        public bool GetUpdateInfo(bool showNoneDlg = false)
        {
            bool isUpdateSelfSuccess = false;
            //当前版本
            string version = string.Empty;
            string iniType = string.Empty;
            string name = string.Empty;

            //获取当前客户端版本
            version = Teacher.DorlaTo.Updater.Service.ConfigService.Instance.Version;
            //获取当前项目类型
            name = Teacher.DorlaTo.Updater.Service.ConfigService.Instance.ProjectType;
            //获取当前平台类型
            iniType = Teacher.DorlaTo.Updater.Service.ConfigService.Instance.ProductType;

            CheckUpdateResult updateinfo = _network.GetUpdateInfo(version, iniType, name);
            // Only an operation code of 1 counts as success. Anything else, including the null
            // Network returns after an exception, goes to the error branch.
            if (updateinfo != null && updateinfo._APP_RESULT_OPT_CODE == 1)
            {
                //需要更新
                if (updateinfo.result.isUpdate)
                {
                    UpdateSelect dlgResult = ShowMessage(updateinfo);
                    // dlgResult.result is the same object as updateinfo (ShowMessage stores it),
                    // so this repeats the isUpdate test above.
                    if (dlgResult.result.result.isUpdate)
                    {
                        // For a forced update the client processes are killed before the button is
                        // checked, so they end whatever the user pressed. For an optional update
                        // they are killed only after OK.
                        if (dlgResult.result.result.isCoerce)
                        {
                            //kill 客户端进程
                            CloseProductProcess();
                            if (dlgResult.select == DialogResult.OK)
                            {
                                Update(dlgResult.result);
                                // Update handles its own exceptions, so reaching this line sets
                                // true whatever the download outcome.
                                isUpdateSelfSuccess = true;
                            }
                        }
                        else
                        {
                            if (dlgResult.select == DialogResult.OK)
                            {
                                //kill 客户端进程
                                CloseProductProcess();
                                Update(dlgResult.result);
                                isUpdateSelfSuccess = true;
                            }
                        }
                    }
                }
                else
                {
                    if (showNoneDlg)
                    {
                        ShowMessage(updateinfo);
                    }
                }
            }
            else
            {
                // Prefers the server's own resultMsg. A null reply or an empty message falls back
                // to the fixed text.
                string message = updateinfo == null ? null : updateinfo.resultMsg;
                if (string.IsNullOrEmpty(message))
                    message = "无法连接到服务器！";
                MessageBox.Show(message);
            }
            return isUpdateSelfSuccess;
        }

        /// <summary>
        /// 关闭正在运行的相关程序
        /// </summary>
        private void CloseProductProcess()
        {
            Process[] p = null;
            // ProjectType is lower-cased first, so "Common2X" also matches. Every other project
            // type targets Student.DorlaTo.Start.
            if (Teacher.DorlaTo.Updater.Service.ConfigService.Instance.ProjectType.ToLower() == "common2x")
                p = GetProcessesByName("Student");
            else
                p = GetProcessesByName("Student.DorlaTo.Start");
            // Kill does not wait for the process to exit. Close and Dispose then release this
            // side's handles.
            foreach (Process process in p)
            {
                process.Kill();
                process.Close();
                process.Dispose();
            }
        }


        /// <summary>
        /// 按程序名找进程；Mono把它运行的程序都叫mono-sgen，程序名在命令行里
        /// </summary>
        private static Process[] GetProcessesByName(string name)
        {
            Process[] p = Process.GetProcessesByName(name);
            // A non-empty name lookup is always returned, and on non-Unix platforms an empty one
            // is returned too. Only an empty lookup on Unix falls through to the command-line
            // scan.
            if (p.Length > 0 || Environment.OSVersion.Platform != PlatformID.Unix)
                return p;
            return Process.GetProcesses().Where(process =>
            {
                try
                {
                    // cmdline holds the arguments separated by NUL characters. Any argument whose
                    // file name without extension equals name matches, e.g. "mono-sgen
                    // Student.DorlaTo.Start.exe" matches "Student.DorlaTo.Start". A process whose
                    // file cannot be read is skipped.
                    return File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0').Any(arg => Path.GetFileNameWithoutExtension(arg) == name);
                }
                catch (Exception)
                {
                    return false;
                }
            }).ToArray();
        }

        /// <summary>
        /// 弹出信息框
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private UpdateSelect ShowMessage(CheckUpdateResult info)
        {
            // NONE shows the configured local version, while COERCE and UNCOERCE show the package
            // version and description. The reply is returned with the pressed button so the caller
            // can act on both.
            UpdateSelect result = new UpdateSelect();
            if (info.result.isUpdate == false)
            {
                MessageBoxDlg dlg = new MessageBoxDlg(UpdateType.NONE, Teacher.DorlaTo.Updater.Service.ConfigService.Instance.Version, "");
                result.select = dlg.ShowDialog();
            }
            else if (info.result.isCoerce)
            {
                //强制更新
                MessageBoxDlg dlg = new MessageBoxDlg(UpdateType.COERCE, info.result.packageVersion, info.result.description);
                result.select = dlg.ShowDialog();
            }
            else
            {
                //选择更新
                MessageBoxDlg dlg = new MessageBoxDlg(UpdateType.UNCOERCE, info.result.packageVersion, info.result.description);
                result.select = dlg.ShowDialog();
            }
            result.result = info;
            return result;
        }


        /// <summary>
        /// 执行更新操作
        /// </summary>
        /// <param name="info"></param>
        private void Update(CheckUpdateResult info)
        {
            //绑定一个事件，用于取消正在进行的事件
            InitialTokeSource();
            try
            {
                // Only appType 1 downloads anything. For other values Update just creates and then
                // cancels the token source.
                if (info.result.appType == 1)
                {
                    string localpath = "";
                    //本地请求
                    string url = string.Format("http://{0}:{1}/{2}", info.result.appHost, info.result.appPort, info.result.appUrl);
                    //计算本地保存路径 c:/MBupdate/stringid/update.zip
                    string root = Path.GetPathRoot(Application.StartupPath) + "MBupdate";    //更新程序存放目录  C盘下的MBupdate   
                    Teacher.DorlaTo.Updater.GlobalVariant.Instance.MbUpdatePath = root;
                    // A dashless GUID gives each run its own 32-character folder, so an earlier
                    // package is never overwritten.
                    string pkgid = Guid.NewGuid().ToString().Replace("-", "");    //本次更新生成的guid 
                    string path = Path.Combine(root, pkgid, "update.zip");  //更新程序zip包路径=更新程序存放目录+guid+update.zip
                    // downloadComplete and client_DownloadFileCompleted read this path to find the
                    // zip and its folder, so it must be set before the download starts.
                    Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath = path;    //将包路经 记录到GlobalVariant.Instance.UpdateAppPath
                    localpath = Path.Combine(root, pkgid);
                    if (!Directory.Exists(localpath))
                        Directory.CreateDirectory(localpath);    //创建文件夹
                    //异步下载
                    AsycDownLoad(url, path, (c, m) =>
                    {
                        // c is bytes read so far and m the reported total, e.g. 2048 of 8192 gives
                        // 25. This runs on the download task's thread.
                        _downdlg.Progress = Convert.ToInt32((c * 1.0 / m * 1.0) * 100);
                        Application.DoEvents();
                    }, s =>
                    {
                        downloadComplete(s);
                    });
                    // Blocks until downloadComplete closes the dialog. Only then does the finally
                    // cancel the token source.
                    _downdlg.ShowDialog();

                }
            }
            catch (Exception e)
            {
                // Any exception while preparing the folder or starting the task shows its message
                // and ends the application.
                MessageBox.Show(e.Message);
                Application.Exit();
            }
            finally
            {
                CancelTokeSource();
            }
        }

        /// <summary>
        /// 异步下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="localurl"></param>
        /// <param name="process"></param>
        /// <param name="complete"></param>
        private void AsycDownLoad(string url, string localurl, Action<long, long> process, Action<string> complete)
        {
            TaskFactory factory = new TaskFactory();
            CancellationToken Token = _tokenSource.Token;
            // The token is passed to StartNew, so cancelling before the task is scheduled stops it
            // from running. Once running, Download completes regardless.
            factory.StartNew(() =>
             {
                 Download(url, localurl, 0, false, process, complete);
             }, Token);

        }

        void InitialTokeSource()
        {
            _tokenSource = new CancellationTokenSource();
        }

        void CancelTokeSource()
        {
            if (_tokenSource != null)
            {
                //Request Cancellation
                _tokenSource.Cancel();
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="strFile"></param>
        /// <param name="nFileSize"></param>
        /// <param name="bCheckFileSize"></param>
        private void Download(string Url, string strFile, long nFileSize = 0, bool bCheckFileSize = false, Action<long, long> process = null, Action<string> complete = null)
        {
            // FileMode.Create truncates an existing file or creates a new one. FileShare.ReadWrite
            // lets other readers and writers open it meanwhile.
            FileStream fs1 = new FileStream(strFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            long so2 = 0;
            HttpWebResponse webRESP = null;
            Stream so = null;
            bool isAllDown = false;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url);
                req.AllowAutoRedirect = true;
                // 60000 ms, so any single read on the response stream may wait up to one minute.
                req.ReadWriteTimeout = 60000;
                // NoCacheNoStore makes every request fetch the package from the server rather than
                // a cache.
                req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                byte[] by = new byte[4096];
                int os = 0;
                webRESP = (HttpWebResponse)req.GetResponse();
                so = webRESP.GetResponseStream();
                int totalCount = (int)webRESP.ContentLength;
                while (true)
                {
                    // Progress is reported before the zero-length check, so the final call repeats
                    // the full count once the stream ends.
                    os = so.Read(by, 0, by.Length);
                    so2 += os;

                    //计数回调
                    if (process != null)
                        process(so2, totalCount);


                    //completed
                    if (os == 0)
                    {
                        break;
                    }
                    //write to stream
                    fs1.Write(by, 0, os);
                }
                // Reached only when Read returned 0 without an exception, i.e. the whole body was
                // written.
                isAllDown = true;
                fs1.Close();
            }
            catch (System.IO.IOException e)
            {
                // Either catch closes the partial file and reports "error:" plus the message,
                // which downloadComplete uses to delete the package folder. The return skips the
                // report below, but the finally still closes the stream and response.
                fs1.Close();
                if (complete != null)
                    complete("error:" + e.Message);
                return;
            }
            catch (Exception ex)
            {
                fs1.Close();
                if (complete != null)
                    complete("error:" + ex.Message);
                return;
            }
            finally
            {
                if (so != null)
                    so.Close();
                if (webRESP != null)
                    webRESP.Close();
            }


            if (isAllDown)
            {
                // The callback runs downloadComplete on this worker thread, not on the UI thread.
                if (complete != null)
                    complete("ok");
            }
            else
            {
                if (complete != null)
                    complete("not");
            }



        }


        /// <summary>
        /// 更新请求包
        /// </summary>
        /// <param name="url"></param>
        /// <param name="desc"></param>
        public void Download(string url, string desc)
        {
            // Uses System.Net.WebClient instead of the private overload. A new GUID is appended as
            // an id query value each time the URL is formatted, so the logged lines and the
            // requested URI differ.
            System.Windows.Forms.MessageBox.Show("开始下载");
            StreamWriter writer = new StreamWriter("c:\\updater123.log");
            writer.WriteLine(string.Format("{0}?id={1}", url, Guid.NewGuid().ToString()));
            try
            {
                writer.WriteLine(string.Format("{0}?id={1}", url, Guid.NewGuid().ToString()));
                System.Net.WebClient client = new System.Net.WebClient();
                Uri uri = new Uri(string.Format("{0}?id={1}", url, Guid.NewGuid().ToString()));
                client.DownloadFileAsync(uri, desc);
                client.DownloadProgressChanged += client_DownloadProgressChanged;
                client.DownloadFileCompleted += client_DownloadFileCompleted;
                // Modal until client_DownloadFileCompleted calls downloadComplete, which closes
                // the dialog.
                _downdlg.ShowDialog();
            }
            catch (Exception e)
            {
                writer.WriteLine(e.Message);
            }
            finally
            {
                writer.Close();
            }
        }

        void client_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage is already 0–100, so it is passed through unchanged.
            _downdlg.Progress = e.ProgressPercentage;
        }


        void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("下载结束");
            // On error or cancellation the package folder is removed and exit is requested.
            // Execution still continues to downloadComplete below, and any exception it throws
            // also exits.
            if (e.Error != null || e.Cancelled)
            {
                FileInfo info = new FileInfo(Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath);
                Directory.Delete(info.DirectoryName, true);
                System.Windows.Forms.MessageBox.Show("更新程序下载出错，请稍后再试", "提示", System.Windows.Forms.MessageBoxButtons.OK);
                Application.Exit();
            }
            try
            {
                // An empty string contains no "error:", so this goes straight to extraction.
                downloadComplete("");
            }
            catch (Exception s)
            {
                Application.Exit();
            }
            finally
            {
            }

        }

        /// <summary>
        /// Receives the status text from either download path. Text containing "error:" removes the
        /// whole GUID folder, tells the user and exits. Any other text, including "not", unpacks
        /// the zip.
        /// </summary>
        private void downloadComplete(string info)
        {
            FileInfo info2 = null;
            if (info.Contains("error:"))
            {
                info2 = new FileInfo(Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath);

                Directory.Delete(info2.DirectoryName, true);
                System.Windows.Forms.MessageBox.Show("更新程序下载出错，请稍后再试", "提示", System.Windows.Forms.MessageBoxButtons.OK);
                Application.Exit();
                return;
            }

            

            //解压文件
            ZipFile zip = new ZipFile(Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath);
            info2 = new FileInfo(Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath);
            zip.ExtractAll(info2.DirectoryName);
            //解压完毕
            Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath = Path.Combine(info2.DirectoryName, "update.exe");    //将包路经 记录到GlobalVariant.Instance.UpdateAppPath
            // On the private download path this runs on the task's thread, so the close is
            // marshalled to the dialog's UI thread through Invoke. Otherwise the dialog is closed
            // directly.
            if (_downdlg != null && _downdlg.InvokeRequired && !_downdlg.IsDisposed)
                _downdlg.Invoke(new MethodInvoker(() => { _downdlg.Close(); }));
            else
                _downdlg.Close();

        }



    }
}
