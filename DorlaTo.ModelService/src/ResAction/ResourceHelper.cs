/*
 * Starts downloads of resources and relays their outcome through events that carry Tag as the
 * sender. DownloadResource handles library resources. It checks purchase status for vendor
 * resources, asks ResourceSearchService for the file locations, turns them into FtpServerInf
 * entries and starts an FTP task. DownloadNetResource starts an HTTP task for a resource given by
 * its download URL. Both paths use one IResourceFileManager, resolved from the Unity container
 * under the name "ResourceTaskManager" the first time it is needed and then kept on the instance.
 * The manager calls back into ires_TaskCompeleted or ires_CancelCompeleted, or into an inline
 * delegate for the HTTP path, and these raise DownloadCompleted or Cancel. CheckPreview is a
 * static extension test that the grid control also uses.
 */
using System;
using System.Collections.Generic;
using DorlaTo.ModelService.Service;
using DorlaTo.Common.Controls;
using DorlaTo.ICore.ITransfer;
using System.Web;
using System.IO;
using DorlaTo.Common;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.ResModel;
using log4net;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.Model.Database;
using Microsoft.Practices.Unity;
using System.Windows.Forms;

namespace DorlaTo.ModelService.ResAction
{
    public class ResourceHelper
    {
        /// <summary>
        /// Raised with Tag as the sender, and Tag is also placed inside the args, so subscribers
        /// can tell which owner a download belongs to.
        /// </summary>
        public event EventHandler<DownloadCompletedArg> DownloadCompleted;
        public event EventHandler<DownloadCompletedArg> Cancel;
        /// <summary>
        /// Raised only from DownloadResource, before any task is started.
        /// </summary>
        public event EventHandler<DownloadFaultArgs> DownloadFault;
        ILog _logger = LogManager.GetLogger("moduleTeach");
        /// <summary>
        /// Resolved on first use by any of the three methods that need it, then reused for every
        /// later download.
        /// </summary>
        IResourceFileManager ires;
        public object Tag;
        
        public ResourceHelper()
        {

        }

        public void DownloadResource(IWin32Window sender, ResourceDownloadInfo info, int x, int y)
        {
            // Maps the search type to a library id and a download type: other and overZone give 2
            // and "other", public gives 3, private gives 4. Any other type leaves libtype 0 and
            // downloadType unset.
            int libtype = 0;
            ResourceDownloadArgs resArgs = new ResourceDownloadArgs();
            switch (info.type)
            {
                case ResourceSearchType.OtherRes:
                case ResourceSearchType.overZone:
                    resArgs.downloadType = "other";
                    libtype = 2;
                    break;
                case ResourceSearchType.PublicRes:
                    resArgs.downloadType = "public";
                    libtype = 3;
                    break;
                case ResourceSearchType.PrivateRes:
                    resArgs.downloadType = "private";
                    libtype = 4;
                    break;
            }



            //校验购买状态
            if (info.type == ResourceSearchType.OtherRes || info.type == ResourceSearchType.overZone)
            {
                CheckResStatusResult result = ResourceSearchService.CheckResrouceStatus(GlobalVariant.Instance.User.id, info.vo.resource_id, info.vo.shipper_id.ToString());

                // A null result means the service call failed. The fault event is raised before
                // the modal dialog, so subscribers hear of it before the user does.
                if (result == null)
                {
                    //调用下载接口失败
                    OnDownloadFault(this, new DownloadFaultArgs(info));
                    ErrorDialogShow("下载请求失败，请稍后再试");
                    return;
                }
                // Only the first entry of result decides whether the resource has been bought.
                if (!result.result[0].info)
                {
                    OnDownloadFault(this, new DownloadFaultArgs(info));
                    MessageBoxDlg messageBoxDlg = new MessageBoxDlg();
                    messageBoxDlg.StartPosition = FormStartPosition.CenterScreen;
                    messageBoxDlg.InitialData("您未购买该厂商的资源，请购买后再尝试下载！", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Info);
                    messageBoxDlg.ShowDialog();

                    // This is an exact type match, so the caller is stopped only when it is a
                    // Timer itself and not a subclass.
                    if (sender.GetType() == typeof(Timer))
                    {
                        ((Timer)sender).Stop();
                    }

                    return;
                }
            }
            List<ResDownVo> dowinfo = ResourceSearchService.DownloadResourceList(info.vo.resource_id, libtype.ToString(), GlobalVariant.Instance.User.id, GlobalVariant.Instance.User.org_id);
            // With no file locations there is nothing to download. Both null and an empty list
            // count as a failure.
            if (dowinfo == null || dowinfo.Count == 0)
            {
                OnDownloadFault(this, new DownloadFaultArgs(info));
                ErrorDialogShow("下载请求失败，请稍后再试");
                if (sender.GetType() == typeof(Timer))
                {
                    ((Timer)sender).Stop();
                }
                return;
            }
            List<object> list = new List<object>();
            // Each returned location becomes one FtpServerInf, in service order. Key is
            // relativeURL without its leading slashes, so "/a/b.doc" becomes "a/b.doc".
            foreach (ResDownVo v in dowinfo)
            {
                FtpServerInf inf = new FtpServerInf();
                inf.FtpUsername = v.ftpUser;
                inf.FtpPassword = v.ftpPWD;
                inf.FtpHost = v.ftpHost;
                inf.FtpHostPort = v.ftpPort;
                inf.Remotefilename = v.relativeURL;
                inf.Key = v.relativeURL.TrimStart('/');
                inf.Bucket = v.httpURL;
                inf.TransTp = v.deviceType;
                list.Add(inf);
            }


            string filename = Path.GetTempFileName();
            ResourceVo vo = new ResourceVo();
            vo.x = x;
            vo.y = y;
            vo.title = info.vo.title;
            vo.formatName = "resource";
            vo.resFormat = "resource";
            vo.userPlatformId = GlobalVariant.Instance.User.id;
            vo.resType = info.vo.format_name;
            vo.resTypeName = info.vo.format_name;
            vo.resContentType = info.vo.type_content_id;
            vo.resContentTypeName = info.vo.type_content;


            // GetTempFileName returns a path ending in ".tmp". Dropping the last three characters
            // keeps the dot, so "C:\T\tmpAB12.tmp" with format "pdf" becomes "C:\T\tmpAB12.pdf".
            filename = string.Format("{0}{1}", filename.Substring(0, filename.Length - 3), vo.resType);

            resArgs.vo = vo;
            resArgs.guid = Guid.NewGuid().ToString();
            resArgs.filename = filename;
            // The resource id reported back to the service is taken from the first location only.
            resArgs.resId = dowinfo[0].resID;
            resArgs.orgId = GlobalVariant.Instance.User.org_id;
            resArgs.orgName = GlobalVariant.Instance.User.org_name;
            resArgs.resLibId = libtype;
            // Records which window started the download, by its hash code.
            resArgs.ownerHashCode = sender.GetHashCode();


            if (ires == null)
            {
                ires = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
            }

            // resArgs travels with the task and comes back as param.Param in both callbacks.
            ires.StartftpDownload(list, filename, info.vo.title, resArgs.guid, ires_TaskCompeleted, resArgs,null, ires_CancelCompeleted);
        }

        public void DeleResByLoading(string ResID)
        {
            if (ires == null)
            {
                ires = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
            }
            // Resolves the manager first if no download has done so yet.
            ires.DeleResByLoading(ResID);
        }

        void ErrorDialogShow(string msg)
        {
            // Logs the message as an error, then blocks on a modal dialog until the user closes
            // it.
            _logger.Error(msg);
            MessageBoxDlg messageBoxDlg = new MessageBoxDlg();
            messageBoxDlg.StartPosition = FormStartPosition.CenterScreen;
            messageBoxDlg.InitialData(msg, "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Info);
            messageBoxDlg.ShowDialog();
        }

        void ires_TaskCompeleted(ResourceFileTaskInf param)
        {
            // Tasks whose Param is not exactly a ResourceDownloadArgs are ignored.
            if (param.Param.GetType() != typeof(ResourceDownloadArgs))
            {
                return;
            }
            ResourceDownloadArgs arg = (ResourceDownloadArgs)param.Param;
            // Reports the finished download to the service before telling subscribers. Only the
            // FTP path does this, because the HTTP path uses its own completion delegate.
            ResourceSearchService.DownloadResourceSucessed(GlobalVariant.Instance.User.account, arg.resId, arg.vo.userPlatformId, arg.orgId, arg.orgName, arg.resLibId, 1);
            if (DownloadCompleted != null)
            {
                DownloadCompleted(Tag, new DownloadCompletedArg(arg, Tag));
            }
        }

        void ires_CancelCompeleted(ResourceFileTaskInf param)
        {
            // Shared by both download paths, so a cancel raises Cancel the same way for FTP and
            // HTTP tasks.
            if (param.Param.GetType() != typeof(ResourceDownloadArgs))
            {
                return;
            }
            ResourceDownloadArgs arg = (ResourceDownloadArgs)param.Param;
            if (Cancel != null)
            {
                Cancel(Tag, new DownloadCompletedArg(arg, Tag));
            }
        }

        public void DownloadNetResource(IWin32Window sender, ResourceDownloadInfo info,int x, int y)
        {
            string title = info.vo.title;
            // Keeps the first non-empty piece before a '$', so "a.mp4$x" gives "a.mp4", then
            // URL-decodes it.
            string url = info.vo.DownLoadUrl.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries)[0];
            url = HttpUtility.UrlDecode(url);
            System.Collections.Specialized.NameValueCollection queryStringVal = GetQueryString(url);
            string resType = FacadeExtension.UILayer(MyApp.Facade).ReaderUI.INetResSvr.ResType;
            // ResType is read once and then cleared, so an override set elsewhere applies to this
            // single download only.
            FacadeExtension.UILayer(MyApp.Facade).ReaderUI.INetResSvr.ResType = "";
            // The url before any '?' must contain a '.'. format keeps the dot, so a ResType such
            // as "mp4" never equals it and any non-empty ResType turns the extension into ".mp4".
            string urlPath = url.Split('?')[0];
            string format = urlPath.Substring(urlPath.LastIndexOf("."));
            if (!string.IsNullOrEmpty(resType))
            {
                if (format != resType)
                {
                    format = "." + resType;
                }
            }
            if (!string.IsNullOrEmpty(queryStringVal.Get("url")))
            {
                url = queryStringVal["url"];
            }
            string filename = Path.GetTempFileName();
            string n = Path.GetFileNameWithoutExtension(filename);
            // Builds the temp file's directory and base name plus the chosen extension, so
            // "C:\T\tmpAB12.tmp" with ".mp4" becomes "C:\T\tmpAB12.mp4".
            filename = string.Format("{0}\\{1}{2}", Path.GetDirectoryName(filename), n, format);
            ResourceVo vo = new ResourceVo();
            vo.title = info.vo.title;
            vo.formatName = "resource";
            vo.resFormat = "resource";
            vo.userPlatformId = GlobalVariant.Instance.User.id;
            // The stored type drops the dot: ".mp4" becomes "mp4".
            vo.resType = format.Replace(".", "");
            vo.resTypeName = vo.resType;
            vo.resContentType = info.vo.type_content_id;
            vo.resContentTypeName = info.vo.type_content;
            vo.x = x;
            vo.y = y;
            ResourceDownloadArgs resArgs = new ResourceDownloadArgs();
            resArgs.vo = vo;
            resArgs.guid = Guid.NewGuid().ToString();
            resArgs.filename = filename;
            // Network resources have no library id, so a fixed id of "0" and library 5 are
            // recorded.
            resArgs.resId = "0";
            resArgs.orgId = GlobalVariant.Instance.User.org_id;
            resArgs.orgName = GlobalVariant.Instance.User.org_name;
            resArgs.resLibId = 5;
            resArgs.ownerHashCode = sender.GetHashCode();

            if (ires == null)
            {
                ires = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
            }

            // On completion the delegate casts Param without a type check, marks it "netresource"
            // and raises DownloadCompleted. It does not report success to the service.
            ires.StarthttpTask(info.vo.DownLoadUrl, filename, title, delegate(ResourceFileTaskInf param)
            {
                ResourceDownloadArgs ar = (ResourceDownloadArgs)param.Param;
                ar.downloadType = "netresource";
                if (DownloadCompleted != null)
                {
                    DownloadCompleted(Tag, new DownloadCompletedArg(ar, Tag));
                }
            }, resArgs, ires_CancelCompeleted);
        }

        private System.Collections.Specialized.NameValueCollection GetQueryString(string url)
        {
            System.Collections.Specialized.NameValueCollection queryStringVal = new System.Collections.Specialized.NameValueCollection();


            // 解码URL，去掉问号前面的内容
            string queryString = System.Uri.UnescapeDataString(url);
            // With no '?', IndexOf gives -1 and the whole string is kept. For example, "p?A=B&c=d"
            // gives "A=B&c=d".
            queryString = queryString.Substring(queryString.IndexOf('?') + 1);

            // 命名 每一个参数如a=b
            string pattern = "^(?<name>.+)=(?<value>.+)$";

            // 按&分割URL得到数组，然后逐个拆分并保存到NameValueCollection
            foreach (string str in System.Text.RegularExpressions.Regex.Split(queryString, "&"))
            {
                // The greedy name group takes everything up to the last '=', so "a=b=c" gives name
                // "a=b" and value "c". A piece with no '=' does not match and adds an empty name
                // with an empty value.
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(pattern);
                System.Text.RegularExpressions.Match match = re.Match(str);
                string name = match.Groups["name"].Value;
                string value = match.Groups["value"].Value;
                // 判断值是否包含"'"
                if (value.IndexOf("'") > -1)
                {
                    value = value.Replace("'", "");
                }
                // Names and values are lower-cased. Adding a name twice to a NameValueCollection
                // joins its values with commas.
                queryStringVal.Add(name.ToLower(), value.ToLower());
            }
            return queryStringVal;
        }

        private void OnDownloadFault(object sender, DownloadFaultArgs e)
        {
            // Does nothing when no handler is attached.
            if (DownloadFault != null)
            {
                DownloadFault(sender, e);
            }
        }

        void ires2_TaskCompeleted(object sender, ResourceTaskEventArgs e)
        {
            ResourceDownloadArgs arg = (ResourceDownloadArgs)e.ResourceFileTaskInf.Resource;

            if (DownloadCompleted != null)
            {
                DownloadCompleted(Tag, new DownloadCompletedArg(arg, Tag));
            }
        }

        void ires1_TaskCompeleted(object sender, ResourceTaskEventArgs e)
        {
            if (e.ResourceFileTaskInf.Param.GetType() != typeof(ResourceDownloadArgs))
            {
                return;
            }
            ResourceDownloadArgs arg = (ResourceDownloadArgs)e.ResourceFileTaskInf.Param;

            if (DownloadCompleted != null)
            {
                DownloadCompleted(Tag, new DownloadCompletedArg(arg, Tag));
            }
        }

        public static bool CheckPreview(string format)
        {
            bool ispreview = false;
            // A null format is never previewable.
            if (format == null)
            {
                return ispreview;
            }
            string[] pre = new string[] { "doc", "docx", "xls", "xlsx", "pdf", "txt", "ppt", "pptx", "pps", "ppsx", "jpg", "jpeg", "gif", "bmp", "png", "tif", "mp3", "wma", "wav", "flac", "m4a", "voc", "rm", "rmvb", "flv", "Avi", "mkv", "wmv", "MP4", "f4v", "mpg", "asf", "webm", "mov", "swf" };
            foreach (string pr in pre)
            {
                // Both sides are lower-cased, so "MP4", "mp4" and "Avi" all match. A format with a
                // leading dot, such as ".pdf", does not.
                if (pr.ToLower() == format.ToLower())
                {
                    ispreview = true;
                    break;
                }
            }
            return ispreview;
        }
    }
}
