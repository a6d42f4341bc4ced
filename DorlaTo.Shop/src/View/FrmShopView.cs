/*
 * Hosts an embedded browser that shows the shop's web pages from the server base address, and
 * exposes a ScriptManager object that page scripts can call. On Load it opens the shop search
 * page, unless SetParams has already navigated to a given path; the flag field records that case.
 * A script-driven download first checks the local record for the requested book and asks before
 * overwriting it. It then asks the server which devices hold that book and any related books,
 * builds FTP server entries for each one, and starts a book task through IBookTaskManager. A
 * notification follows, and clicking it opens the transfer task module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorlaTo.Book.CustomControl;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ServerModel;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService.ServerDataService;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.ICore;
using Microsoft.Practices.Unity;
using log4net;
using RestSharp;

namespace DorlaTo.Shop.View
{
    public class FrmShopView : FrmViewBase
    {
        /// <summary>
        /// InitializeComponent runs first so that base.Width and base.Height already hold the
        /// designed size when the browser is sized. The ScriptManager gets this form so that
        /// RecordCommity can read the browser's current document.
        /// </summary>
        public FrmShopView()
        {
            this.InitializeComponent();
            this.RecordRegister();
            this.lblTitle.Visible = false;
            this.mainviewService = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
            this.WebBrowser1 = new WebBrowserExt();
            this.WebBrowser1.Location = new Point(4, 4);
            // Together with Location (4,4), this leaves a 4-pixel margin on each side, and the
            // anchors keep that margin as the form is resized.
            this.WebBrowser1.Size = new Size(base.Width - 8, base.Height - 8);
            this.WebBrowser1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.WebBrowser1.BackColor = Color.White;
            // Page scripts reach ScriptManager's public methods through window.external, which is
            // why ScriptManager is marked ComVisible.
            this.WebBrowser1.ObjectForScripting = new ScriptManager(this);
            this.WebBrowser1.Initial();
            base.Controls.Add(this.WebBrowser1);
            this.Load += this.FrmShopView_Load;
        }

        private void FrmShopView_Load(object sender, EventArgs e)
        {
            // When SetParams has already navigated before the form loaded, the first Load keeps
            // that page instead of replacing it with the search page, then clears the flag.
            if (!this.flag)
            {
                // The base address is joined to the path with no separator, so it has to end with
                // a slash.
                Uri uri = new Uri(string.Format("{0}shop/toshopsearch.do?comType=1", WebClient.MainboUri.ToString()));
                this.WebBrowser1.Navigate(uri);
            }
            else
            {
                this.flag = false;
            }
        }

        /// <summary>
        /// An EventArgs parameter is ignored. Any other parameter is turned into a string and
        /// appended to the base address as a relative path. An empty string neither navigates nor
        /// sets the flag.
        /// </summary>
        public override void SetParams(object param)
        {
            if (param is EventArgs)
            {
                return;
            }
            if (!string.IsNullOrEmpty(param.ToString()))
            {
                string uri = string.Format("{0}{1}", WebClient.MainboUri.ToString(), param);
                this.WebBrowser1.Navigate(uri);
                // Tells FrmShopView_Load not to override this navigation with the default search
                // page.
                this.flag = true;
            }
        }

        private void RecordRegister()
        {
            this.FormLifeRecord("FrmShop");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 262);
            this.Name = "FrmShopView";
            this.Text = "智学书城";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IMainViewService mainviewService;

        public WebBrowserExt WebBrowser1;

        /// <summary>
        /// True between a SetParams navigation and the next Load; while it is set, the default
        /// navigation is skipped.
        /// </summary>
        private bool flag;

        private IContainer components;

        /// <summary>
        /// Must stay COM-visible so that the WebBrowser accepts an instance as ObjectForScripting.
        /// </summary>
        [ComVisible(true)]
        public class ScriptManager
        {
            /// <summary>
            /// On first use, resolves the named registration "BookTaskManager" and caches it, so
            /// every later download uses the same manager instance.
            /// </summary>
            private IBookTaskManager _IBookTaskManager
            {
                get
                {
                    if (this._iBookTaskManager == null)
                    {
                        this._iBookTaskManager = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IBookTaskManager>("BookTaskManager");
                    }
                    return this._iBookTaskManager;
                }
            }

            private CommityData recCommityData { get; set; }

            /// <summary>
            /// The user id is read once here, so CommityData keeps records for the user who was
            /// logged in when the form was built.
            /// </summary>
            public ScriptManager(FrmShopView _FrmShopView)
            {
                string userid = "";
                userid = GlobalVariant.Instance.User.id;
                this.recCommityData = new CommityData(userid);
                this.FrmShopView = _FrmShopView;
            }

            /// <summary>
            /// Entry point for page scripts. The size applies only to the requested commodity;
            /// related books returned by the server are started with size 0.
            /// </summary>
            public void DownloadFile(string commityid, long size, string entityPackageId)
            {
                // 综合本地和运程数据库
                // 检查是否已经下载
                // 开始下载
                BookModel bookByCommidityID = this.FindCommity(commityid);

                // Only a Completed local copy triggers the overwrite prompt. Cancel stops here; OK
                // deletes the local record before the download continues.
                if (bookByCommidityID != null && bookByCommidityID.BookState == BookState.Completed)
                {
                    DialogResult confirmResult;
                    using (DorlaTo.Common.Controls.MessageBoxDlg dlog = new DorlaTo.Common.Controls.MessageBoxDlg())
                    {
                        dlog.InitialData("该商品已经存在本地，是否覆盖本地文件？", "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question);
                        confirmResult = dlog.ShowDialog();
                    }
                    if (confirmResult == DialogResult.Cancel)
                    {
                        return;
                    }      
                    CommityService.Instance.DeletCommity(bookByCommidityID);
                }
                WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
                // Asks the server which devices hold this commodity for the given package,
                // identifying the client as "window" and passing the current user and
                // organization.
                WebRequest request = WebRequest.Create("sh_GetAvailableDeviceOfComByMap", "appRequest", Method.POST);
                request.AddWebParam("comID", commityid);
                request.AddWebParam("entityPackageId", entityPackageId);
                request.AddWebParam("clientAgent", "window");
                request.AddWebParam("userID", GlobalVariant.Instance.User.id);
                request.AddWebParam("orgID", GlobalVariant.Instance.User.org_id);               
                WebResponse<Receive> response = client.Execute<Receive>(request);
                // A missing entity or an empty result list shows one message and stops. This check
                // comes before AccessSccuessed is tested.
                if (response.Entity == null || response.Entity.result.Count == 0)
                {
                    // "服务器上该资源不存在。"
                    using (DorlaTo.Common.Controls.MessageBoxDlg dlog = new DorlaTo.Common.Controls.MessageBoxDlg())
                    {
                        dlog.InitialData("服务器上该资源不存在。", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Message);
                        dlog.ShowDialog();
                    }                    
                    return;
                }

                // Each device is logged per book with the FTP password masked, before any download
                // starts.
                if (response.AccessSccuessed)
                {
                    Receive receive = response.Entity;
                    // 添加日志信息
                    foreach (resultClass rc in receive.result)
                    {
                        _logger.DebugFormat("开始记录{0}下载地址", rc.bookID);

                        foreach (att_Down att in rc.devices)
                        {
                            string attstr = String.Format("ftp地址{0} ftp端口{1} ftp用户名{2} ftp密码{3} deviceId:{4},deviceName:{5} ,deviceType:{6},书籍id{7}",
                                att.ftpHost, att.ftpPort, att.ftpUser, "******",
                                att.deviceId, att.deviceName, att.deviceType, rc.bookID);
                            _logger.Debug(attstr);
                        }
                    }

                    //下载2个或以上图书                    
                    foreach (resultClass rc in receive.result)
                    {
                        // A result with no devices shows the not-found message and moves on to the
                        // next result, so several such entries produce several messages.
                        if (rc.devices.Count == 0)
                        {
                            // "服务器上该资源不存在。"
                            using (DorlaTo.Common.Controls.MessageBoxDlg dlog = new DorlaTo.Common.Controls.MessageBoxDlg())
                            {
                                dlog.InitialData("服务器上该资源不存在。", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Message);
                                dlog.ShowDialog();
                            }                            
                            continue;
                        }
                        // The requested book is always started. Other books are started only when
                        // there is no local record or the record's state is NotComple; books in
                        // any other state are skipped.
                        if (rc.bookID == commityid)
                        {
                            this.DownloadFile(rc.bookID, size, rc);
                        }
                        else
                        {
                            BookModel byid = this.FindCommity(rc.bookID);
                            if (byid == null || byid.BookState ==BookState.NotComple)
                            {
                                this.DownloadFile(rc.bookID, 0L, rc);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Stores the inner HTML of the page element with the given id against the commodity
            /// and the current user. If the element is not found, nothing is stored.
            /// </summary>
            public void RecordCommity(string commityid, string elementId)
            {
                HtmlElement element = this.FrmShopView.WebBrowser1.Document.GetElementById(elementId);
                if (element != null)
                {
                    string innerHtml = element.InnerHtml;
                    string userid = "";
                    userid = GlobalVariant.Instance.User.id;
                    this.recCommityData.RecordCommity(commityid, innerHtml, userid);
                }
            }

            public string ShowRecordCommity()
            {
                return this.recCommityData.ShowRecordCommity();
            }

            /// <summary>
            /// The lookup key combines the current user id with the commodity id, so local records
            /// are kept separately for each user.
            /// </summary>
            private BookModel FindCommity(string commityid)
            {
                string key = commidity.MakeId(GlobalVariant.Instance.User.id, commityid);
                BookModel byid = CommityService.Instance.FindCommityByid(key);
                return byid;
            }

            /// <summary>
            /// Only devices whose deviceType is "0" become FTP entries. int.Parse throws if ftpPort
            /// is not numeric.
            /// </summary>
            private void DownloadFile(string commityid, long size, resultClass result)
            {
                List<object> list = new List<object>();
                foreach (att_Down device in result.devices)
                {
                    if (device.deviceType == "0")
                    {
                        FtpServerInf ftpServerInf = new FtpServerInf();
                        ftpServerInf.FtpHost = device.ftpHost;
                        ftpServerInf.FtpHostPort = int.Parse(device.ftpPort);
                        ftpServerInf.FtpPassword = device.ftpPWD;
                        ftpServerInf.FtpUsername = device.ftpUser;
                        // Trailing slashes are trimmed from the FTP base before the relative path
                        // is appended; for example "/root/" and "/x.zip" give "/root/x.zip". If
                        // ftpRelativeURL is empty, relativeURL is used alone.
                        string remoteFileName = string.IsNullOrEmpty(device.ftpRelativeURL) ? device.relativeURL : (device.ftpRelativeURL.TrimEnd(new char[] { '/' }) + device.relativeURL);

                        ftpServerInf.Remotefilename = remoteFileName;                     
                        list.Add(ftpServerInf);
                    }
                }

                // If no device produced an FTP entry, the method returns without any message.
                if (list.Count == 0)
                {
                    return;
                }
                string comName = "";

                // The display name comes from the server's commodity record for the package. If
                // that record is missing, a message is shown and no task starts.
                commidity commiditySvr = new CommitySvrManager().GetcommiditySvr(result.entityPackageId);
                if (commiditySvr != null)
                {
                    comName = commiditySvr.com_name;
                }
                else
                {
                    // "服务器上该资源信息不存在。"
                    using (DorlaTo.Common.Controls.MessageBoxDlg dlog = new DorlaTo.Common.Controls.MessageBoxDlg())
                    {
                        dlog.InitialData("服务器上该资源信息不存在。", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Message);
                        dlog.ShowDialog();
                    }                    
                    return;
                }
                string msg;
                // The task key is "{userId}_{commodityId}". Whether or not the task starts, the
                // returned msg is shown, and clicking the notification opens the
                // "moduleTransferTask" module.
                if (!this._IBookTaskManager.StartBookTask("", list, string.Format("{0}_{1}", GlobalVariant.Instance.User.id, commityid), size, comName, false, commiditySvr, result.entityPackageId, out msg))
                {
                    new Notification(msg)
                    {
                        MsgCliceCallBacHandler = delegate
                        {
                            string name = "moduleTransferTask";
                            MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick(name);
                        }
                    }.Show();
                }
                else
                {
                    new Notification(msg)
                    {
                        MsgCliceCallBacHandler = delegate
                        {
                            string name = "moduleTransferTask";
                            MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick(name);
                        }
                    }.Show();
                }
            }

            public void DownloadProduct(string proid)
            {
            }

            private FrmShopView FrmShopView;

            private IBookTaskManager _iBookTaskManager;

            private static ILog _logger = LogManager.GetLogger("ScriptManager_shop");
        }
    }
}
