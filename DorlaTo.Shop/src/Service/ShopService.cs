/*
 * Wraps the shop's server calls. Every query goes through Execute, which POSTs a named service id
 * with its parameters and yields null when access fails. The listing and detail calls only map
 * filter values to parameters. Downloading happens in two steps. First, DownloadCommidity fetches
 * the entity package and raises DownLoadingEvent and then DownloadBookEvent; it shows its own
 * message through form.Invoke, so it can run off the UI thread. The UI's handler then calls
 * DownloadFile, which may show dialogs, asks the server which devices hold the files, and passes
 * each book to StartBookTask, which builds the FTP sources and starts the transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Model.ServerModel;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService.ServerDataService;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using DorlaTo.Shop.View;
using log4net;
using RestSharp;

namespace DorlaTo.Shop.Service
{
    /// <summary>
    /// 书城服务：查询商品、商品详情、用户租借的资料包，以及把商品下载到书架（经"BookTaskManager"）
    /// </summary>
    public class ShopService
    {
        private static readonly ILog _logger = LogManager.GetLogger("ShopService");

        /// <summary>
        /// 下载信息已取得（界面据此关闭加载框）
        /// </summary>
        public event EventHandler<EventArgs> DownLoadingEvent;

        /// <summary>
        /// 要下载的商品文件已确定：界面线程上据此调用DownloadFile
        /// </summary>
        public event EventHandler<DownloadForShopEventArgs> DownloadBookEvent;

        /// <summary>
        /// 发请求；访问失败时返回默认值
        /// </summary>
        private static T Execute<T>(string serviceId, params KeyValuePair<string, object>[] args) where T : class
        {
            // Every service uses the same POST request shape; arguments are added in the order
            // they are passed.
            WebRequest request = WebRequest.Create(serviceId, "appRequest", Method.POST);
            foreach (var arg in args)
            {
                request.AddWebParam(arg.Key, arg.Value);
            }
            WebResponse<T> response = MyApp.ServiceLocator.GetInstance<WebClient>().Execute<T>(request);
            // A failed access returns null instead of throwing, so every caller checks for null.
            return response.AccessSccuessed ? response.Entity : null;
        }

        private static KeyValuePair<string, object> Arg(string name, object value)
        {
            return new KeyValuePair<string, object>(name, value);
        }

        /// <summary>
        /// 筛选项的id，"全部"（-1）或未选时为空串
        /// </summary>
        private static string FilterId(ListLabelVo vo)
        {
            // "-1" stands for "all", so a grade with Id "-1" sends "" and one with Id "7" sends
            // "7".
            return vo == null || vo.Id == "-1" ? string.Empty : vo.Id;
        }

        /// <summary>
        /// 用户租借的资料包；访问失败时为null
        /// </summary>
        public PackagelistModel GetUserPackageList(string userId)
        {
            return Execute<PackagelistModel>("sh_GetUserPackageList", Arg("userID", userId));
        }

        /// <summary>
        /// 按年级、出版社、学科、关键字和类型查一页商品；访问失败时为null
        /// </summary>
        /// <param name="comType">1 电子书，2 多媒体书，3 视频课堂，24 教辅</param>
        /// <param name="typeId">教辅类型，空串为不限</param>
        public ShopCommidityModel GetCommidityFromShop(ListLabelVo grade, ListLabelVo publisher, ListLabelVo subject, int comType, int pageSize, int page, string keyword, string typeId)
        {
            // typeId "-1" and null both send ""; a null keyword becomes "" and surrounding spaces
            // are trimmed; page number and page size go under the server's paging parameter names.
            return Execute<ShopCommidityModel>("sh_GetCommidityList",
                Arg("comType", comType), Arg("gradeId", FilterId(grade)), Arg("publisherId", FilterId(publisher)), Arg("subjectId", FilterId(subject)),
                Arg("typeId", typeId == "-1" ? string.Empty : typeId ?? string.Empty), Arg("keyword", (keyword ?? string.Empty).Trim()),
                Arg("_APP_P_NO", page), Arg("_APP_P_ROW_SIZE", pageSize));
        }

        /// <summary>
        /// 商品详情和相关商品；访问失败或没有该商品时为null
        /// </summary>
        public ShopCommidityDetailAllModel GetCommidityDetail(string comId)
        {
            var detail = Execute<ShopCommidityDetailAllModel>("sh_GetCommidityDetail", Arg("comID", comId));
            // A response without a commidity object is treated the same as a failed access.
            return detail == null || detail.commidity == null ? null : detail;
        }

        /// <summary>
        /// 取商品的文件（实体包）：取到后发DownLoadingEvent和DownloadBookEvent；
        /// 商品没有文件时提示。访问失败时返回false
        /// </summary>
        public bool DownloadCommidity(string userId, string comId, Form form)
        {
            var entities = Execute<ShopCommidityEntityListModel>("sh_GetCommidityEntityList", Arg("comID", comId), Arg("userID", userId));
            if (entities == null)
            {
                // False means only that the request failed; a commodity with no file still returns
                // true.
                return false;
            }
            if (DownLoadingEvent != null)
            {
                // Raised before the entity check, so the loading indicator closes in both
                // outcomes.
                DownLoadingEvent(this, EventArgs.Empty);
            }
            // Only the first entity package is downloaded.
            var entity = entities.dataList == null ? null : entities.dataList.FirstOrDefault();
            if (entity == null)
            {
                // The dialog is shown on the form's thread; Invoke waits until the user closes it.
                form.Invoke((MethodInvoker)(() => ShowMessage("服务器上该资源不存在。")));
                return true;
            }
            if (DownloadBookEvent != null)
            {
                DownloadBookEvent(this, new DownloadForShopEventArgs(comId, entity.size, entity.id));
            }
            return true;
        }

        /// <summary>
        /// 下载商品到书架：本地已有时先确认覆盖；向服务器要文件所在的设备，每本书交给书籍下载任务
        /// </summary>
        public void DownloadFile(string comId, long size, string entityPackageId)
        {
            // The local copy is looked up by an id that combines the current user's id with the
            // commodity id.
            BookModel local = FindCommity(comId);
            if (local != null && local.BookState == BookState.Completed)
            {
                using (MessageBoxDlg dlog = new MessageBoxDlg())
                {
                    dlog.InitialData("该商品已经存在本地，是否覆盖本地文件？", "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question);
                    if (dlog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // The existing copy is deleted only after the overwrite is confirmed; cancelling
                // leaves it untouched.
                CommityService.Instance.DeletCommity(local);
            }
            // The server may answer with several books for this package, each listing its devices.
            var receive = Execute<Receive>("sh_GetAvailableDeviceOfComByMap", Arg("comID", comId), Arg("entityPackageId", entityPackageId),
                Arg("clientAgent", "window"), Arg("userID", GlobalVariant.Instance.User.id), Arg("orgID", GlobalVariant.Instance.User.org_id));
            if (receive == null || receive.result == null || receive.result.Count == 0)
            {
                ShowMessage("服务器上该资源不存在。");
                return;
            }
            foreach (resultClass rc in receive.result)
            {
                if (rc.devices == null || rc.devices.Count == 0)
                {
                    ShowMessage("服务器上该资源不存在。");
                    // Each book that has no device shows its own message, and the loop continues
                    // with the rest.
                    continue;
                }
                if (rc.bookID == comId)
                {
                    // The requested book uses the known size; books that came along with it are
                    // started with size 0.
                    StartBookTask(rc.bookID, size, rc);
                }
                else
                {
                    // 一起给出的其他书：本地没有或未下完时才下载
                    BookModel other = FindCommity(rc.bookID);
                    // Books that came along with the request are skipped when they are already
                    // present in any state other than NotComple.
                    if (other == null || other.BookState == BookState.NotComple)
                    {
                        StartBookTask(rc.bookID, 0L, rc);
                    }
                }
            }
        }

        private static BookModel FindCommity(string comId)
        {
            return CommityService.Instance.FindCommityByid(commidity.MakeId(GlobalVariant.Instance.User.id, comId));
        }

        private static void ShowMessage(string msg)
        {
            using (MessageBoxDlg dlog = new MessageBoxDlg())
            {
                dlog.InitialData(msg, "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Message);
                dlog.ShowDialog();
            }
        }

        /// <summary>
        /// FTP设备（类型"0"）作为下载来源，任务id为"用户id_商品id"；结果以提示消息显示，点击打开传输任务
        /// </summary>
        private void StartBookTask(string comId, long size, resultClass result)
        {
            List<object> servers = new List<object>();
            // Only devices of type "0" become download sources; all others are ignored.
            foreach (att_Down device in result.devices.Where(d => d.deviceType == "0"))
            {
                servers.Add(new FtpServerInf
                {
                    FtpHost = device.ftpHost,
                    FtpHostPort = int.Parse(device.ftpPort),
                    FtpUsername = device.ftpUser,
                    FtpPassword = device.ftpPWD,
                    Remotefilename = string.IsNullOrEmpty(device.ftpRelativeURL) ? device.relativeURL : device.ftpRelativeURL.TrimEnd('/') + device.relativeURL
                });
            }
            if (servers.Count == 0)
            {
                // With no FTP device the book is skipped without any message.
                return;
            }
            commidity commiditySvr = new CommitySvrManager().GetcommiditySvr(result.entityPackageId);
            if (commiditySvr == null)
            {
                ShowMessage("服务器上该资源信息不存在。");
                return;
            }
            var manager = MyApp.ServiceLocator.GetInstance<IBookTaskManager>("BookTaskManager");
            string msg;
            // For user "u1" and commodity "c9" the task id is "u1_c9"; msg receives the manager's
            // result text.
            bool started = manager.StartBookTask("", servers, string.Format("{0}_{1}", GlobalVariant.Instance.User.id, comId), size, commiditySvr.com_name, false, commiditySvr, result.entityPackageId, out msg);
            _logger.DebugFormat("下载{0}：{1} {2}", comId, started, msg);
            // The notification appears whether or not the task started.
            new Notification(msg)
            {
                MsgCliceCallBacHandler = () => MyApp.ServiceLocator.GetInstance<IMainViewService>().PerformClick("moduleTransferTask")
            }.Show();
        }
    }
}
