/*
 * Hosts a CEF browser client that turns messages from the page into desktop dialogs and hands
 * browser downloads to the application's own download task manager. LBCefClient creates one
 * download handler and one life-span handler, both bound to the same CefWebBrowser, and returns
 * them whenever CEF asks. When a download starts, LbCefDownloadHandler picks a folder named from
 * the MD5 hash of the URL. It opens the file if it already exists there; otherwise it queues an
 * HTTP task, unless one for that URL is already listed. It reports each outcome through
 * notifications the user can click. Popup browsers that exist only to carry a download are closed,
 * and CEF's own transfer is cancelled on every update.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using App = DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.ICore;
using DorlaTo.Common.Controls;
using DorlaTo.LearningBags.View;
using DorlaTo.Common.Global;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Xilium.CefGlue.WindowsForms;
using Xilium.CefGlue;
using log4net;

namespace DorlaTo.LearningBags.Cef
{
    public class LBCefClient : CefWebClient
    {
        private readonly CefLifeSpanHandler _lifeSpanHandler;
        private readonly CefDownloadHandler _downloadHandler;
        private readonly CefWebBrowser _core;

        public LBCefClient(CefWebBrowser core)
            : base(core)
        {
            _core = core;
            _lifeSpanHandler = new LbCefLifeSpanHandler(core);
            _downloadHandler = new LbCefDownloadHandler(core);
        }

        /// <summary>
        /// Reads the first message argument as a JSON string with an "action" value and an
        /// "arguments" array. It returns true only for the two handled actions. Unknown actions,
        /// malformed JSON or any exception return false, so CEF treats the message as unhandled.
        /// </summary>
        protected override bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message)
        {
            try
            {
                dynamic request = JsonConvert.DeserializeObject(message.Arguments.GetString(0));
                var coreBrowser = CefWebBrowser.FromCefBrowser(browser);

                //询问作者
                if (request.action.Value.Equals("AskQuestion"))
                {
                    string url = request.arguments[0].Value;
                    // The message arrives off the UI thread, so the dialog is posted to the thread
                    // that owns the browser's parent control. The posted call blocks only for as
                    // long as the modal dialog stays open.
                    coreBrowser.Parent.BeginInvoke(new MethodInvoker(() =>
                       {
                           FrmAskQuestion faq = new FrmAskQuestion(url);
                           faq.ShowDialog();
                       }));
                    return true;
                }
                //查看课件
                if (request.action.Value.Equals("openEpub"))
                {
                    string fileUrl = request.arguments[0].ToString();
                    coreBrowser.Parent.BeginInvoke(new Action(() =>
                    {
                        // The using block disposes the form once the modal dialog closes, because
                        // ShowDialog does not dispose it.
                        using (var frmWebPage = new FrmWebPage(fileUrl))
                        {
                            frmWebPage.Text = "查看课件";
                            frmWebPage.WindowState = FormWindowState.Maximized;
                            frmWebPage.ShowDialog();
                        }
                    }));
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        protected override CefDownloadHandler GetDownloadHandler()
        {
            return _downloadHandler;
        }

        protected override CefLifeSpanHandler GetLifeSpanHandler()
        {
            return _lifeSpanHandler;
        }
    }

    public class LbCefDownloadHandler : CefDownloadHandler
    {
        private ILog _log = LogManager.GetLogger("LbCefDownloadHandler");
        private readonly CefWebBrowser _core;

        public LbCefDownloadHandler(CefWebBrowser core)
        {
            _core = core;
        }

        protected override void OnBeforeDownload(CefBrowser browser, CefDownloadItem downloadItem, string suggestedName,
          CefBeforeDownloadCallback callback)
        {
            // Called first so that a blank popup opened only to start this download goes away,
            // whichever branch runs below.
            CloseBrowser(browser);
            _log.Debug(string.Format("OnBeforeDownload-CloseBrowser:downloadItem:{0},suggestedName:{1}", downloadItem.Url, suggestedName));

            var md5 = new MD5CryptoServiceProvider();
            // The 16-byte hash becomes 32 uppercase hex digits, so the same URL always maps to the
            // same folder and two files with the same name from different URLs never collide.
            var encoderUrl = md5.ComputeHash(Encoding.UTF8.GetBytes(downloadItem.Url));
            string fileName = Path.GetFileName(suggestedName);
            string downloadDir = Path.Combine(GlobalVariant.Instance.UserDownloadDir, StrToHex(encoderUrl), "下载");
            string localFile = Path.Combine(downloadDir, fileName);

            // The trailing separator keeps the prefix test from accepting a sibling folder whose
            // name merely begins with the same text.
            string fullDownloadDir = Path.GetFullPath(downloadDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFileName removes any directory part, but a name such as ".." survives. Combined
            // with the folder, it resolves to the parent, fails the prefix test and is rejected
            // here.
            if (string.IsNullOrEmpty(fileName) || !Path.GetFullPath(localFile).StartsWith(fullDownloadDir, StringComparison.OrdinalIgnoreCase))
            {
                _log.Debug(string.Format("OnBeforeDownload-InvalidName:suggestedName:{0}", suggestedName));
                CloseBrowser(browser);
                return;
            }

            // A file already at this path is opened directly instead of being downloaded again.
            if (File.Exists(localFile))
            {
                _core.InvokeIfRequired(new Action(() =>
                {
                    var msg = new Notification("正在打开文件，请稍候，点击查看文件路径！");
                    // Clicking the notification opens Explorer with the downloaded file selected.
                    msg.MsgCliceCallBacHandler = new MsgCliceCallBac(() =>
                    {
                        Process.Start("Explorer.exe", string.Format("/select,{0}", localFile));
                    });
                    msg.Show();
                    Process.Start(localFile);
                }));

                CloseBrowser(browser);
            }
            else
            {
                // Resolved by the registration name "TransferHelper", so it must be registered
                // under that name.
                var transfer = App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ITransferHelper>("TransferHelper");

                // The duplicate check compares the exact URL string with each task's remote name.
                // A URL differing only in case or encoding counts as new.
                if (transfer.FileTransferInfList.Count(d => d.RemoteFileName == downloadItem.Url) == 0)
                {
                    var taskManager = App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
                    // Arguments after the file name are a completion handler, null, and a
                    // cancellation handler; each shows a notification on the UI thread.
                    taskManager.StarthttpTask(downloadItem.Url, localFile, fileName, new ResourceFileTaskComHandler((rftc) =>
                    {
                        _core.InvokeIfRequired(new Action(() =>
                        {
                            var msg = new Notification(string.Format("\"{0}\"下载已完成!", suggestedName));
                            msg.Show();
                        }));
                    }), null, new ResourceFileTaskComHandler((rftc) =>
                    {
                        _core.InvokeIfRequired(new Action(() =>
                        {
                            var msg = new Notification(string.Format("\"{0}\"下载已取消!", suggestedName));
                            msg.Show();
                        }));
                    }));

                    CallBackNotifity(string.Format("\"{0}\"已添加到下载列表，点击查看！", suggestedName));
                }
                else
                {
                    CallBackNotifity(string.Format("下载列表中已存在\"{0}\"，点击查看！", suggestedName));
                }

                CloseBrowser(browser);
            }
        }

        /// <summary>
        /// Shows the message and, on click, switches the main view to the "moduleTransferTask"
        /// module so the user sees the download list.
        /// </summary>
        private void CallBackNotifity(string message)
        {
            _core.InvokeIfRequired(new Action(() =>
            {
                var msg = new Notification(message);
                msg.MsgCliceCallBacHandler = new MsgCliceCallBac(() =>
                {
                    string moduleKey = "moduleTransferTask";
                    var view = App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
                    view.PerformClick(moduleKey);
                });
                msg.Show();
            }));
        }

        /// <summary>
        /// Concatenates two uppercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0AFF". An empty
        /// array returns null because str starts as null.
        /// </summary>
        private string StrToHex(byte[] bytes)
        {
            string str = null;
            for (int i = 0; i < bytes.Length; i++)
            {
                str = str + bytes[i].ToString("X2");
            }
            return str;
        }

        /// <summary>
        /// Cancels CEF's transfer on every update, since OnBeforeDownload never lets it continue
        /// and the task manager fetches the file instead.
        /// </summary>
        protected override void OnDownloadUpdated(CefBrowser browser, CefDownloadItem downloadItem, CefDownloadItemCallback callback)
        {
            _log.Debug("OnDownloadUpdated");
            callback.Cancel();
            base.OnDownloadUpdated(browser, downloadItem, callback);
            Console.WriteLine(downloadItem.CurrentSpeed);
        }

        /// <summary>
        /// Re-posts itself to the UI thread when called from another thread, and also runs the
        /// check in the calling thread.
        /// </summary>
        private void CloseBrowser(CefBrowser browser)
        {
            if (_core.IsHandleCreated && _core.InvokeRequired)
            {
                _core.BeginInvoke(new Action(() =>
                {
                    CloseBrowser(browser);
                }));
            }

            // Only a popup with no loaded document, such as a window opened just to start a
            // download, is closed. Normal pages and the main browser are never closed here.
            if (browser.IsPopup && !browser.HasDocument)
            {
                // Passing false asks CEF to close normally, giving the page a chance to run its
                // unload handlers.
                browser.GetHost().CloseBrowser(false);
            }
        }

    }

    public class LbCefLifeSpanHandler : CefLifeSpanHandler
    {
        private readonly CefWebBrowser _core;

        /// <summary>
        /// Returning false lets CEF create every popup; popups that exist only to deliver a
        /// download are closed later in the download handler.
        /// </summary>
        protected override bool OnBeforePopup(CefBrowser browser, CefFrame frame, string targetUrl, string targetFrameName, CefWindowOpenDisposition targetDisposition, bool userGesture, CefPopupFeatures popupFeatures, CefWindowInfo windowInfo, ref CefClient client, CefBrowserSettings settings, ref bool noJavascriptAccess)
        {
            return false;
        }

        private ILog _log = LogManager.GetLogger("LbCefLifeSpanHandler");

        public LbCefLifeSpanHandler(CefWebBrowser core)
        {
            _core = core;
        }

        protected override void OnAfterCreated(CefBrowser browser)
        {
            _log.Debug(_core.Address);
            base.OnAfterCreated(browser);
        }

        /// <summary>
        /// Returning false lets CEF go ahead with its default close sequence.
        /// </summary>
        protected override bool DoClose(CefBrowser browser)
        {
            return false;
        }

        protected override void OnBeforeClose(CefBrowser browser)
        {
        }
    }
}
