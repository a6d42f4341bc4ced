/*
 * Works on one local resource of a reader in three ways: opening its file with the program the
 * shell associates with it, uploading it, or saving an edited record. Uploading first asks for the
 * organisation's upload server. It then sends the file over FTP through the resource task manager
 * and blocks until the transfer reports back. Only after that does it register the resource on the
 * platform. Saving writes the record to the local SQLite store and asks the ReaderService
 * singleton to relist the reader's resources, which also raises its ReaderChanged event.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.DataAccess;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService;
using DorlaTo.ModelService.ResAction;
using DorlaTo.Platform.Core.App;
using log4net;
using Microsoft.Practices.Unity;

namespace DorlaTo.Read.Service
{
    /// <summary>
    /// 阅读器（readerbz）上一个本地资源的操作：打开、上传到资源平台、保存修改
    /// </summary>
    public class ReadBookServiceHelper
    {
        private readonly ILog _logger = LogManager.GetLogger("moduleReader");
        /// <summary>
        /// Reader key passed on when relisting after a save; it is the same key that ReaderService
        /// and BookReaderManager use for this reader.
        /// </summary>
        private readonly string _readerbz;

        public ReadBookServiceHelper(string readerbz)
        {
            _readerbz = readerbz;
        }

        /// <summary>
        /// 用系统关联的程序打开资源文件
        /// </summary>
        public void OpenResource(ResourceVo vo)
        {
            try
            {
                // Failures such as a missing file or no associated program are only logged and
                // never thrown to the caller.
                Process.Start(new ProcessStartInfo(ReaderService.GetResourceFile(vo)) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                _logger.Error("打开资源失败：" + vo.title, ex);
            }
        }

        /// <summary>
        /// 把资源文件传到机构的文件服务器，再在资源平台登记（uploadtype：3公共、4私有）。
        /// 等上传结束才返回；notify时在屏幕右下角提示结果
        /// </summary>
        public bool UploadResource(ResourceVo vo, int uploadtype, string userPlatformId, string orgId, string gradeLevelId, string subjectId, string phaseId, bool notify)
        {
            bool ok = false;
            string file = ReaderService.GetResourceFile(vo);
            att_UploadCollections device = null;
            // Without the file no server is requested, device stays null and the method falls
            // through to the failure path.
            if (File.Exists(file))
            {
                using (HomeworkSvrManager manager = new HomeworkSvrManager())
                {
                    device = manager.att_Upload(GlobalVariant.Instance.User.id, GlobalVariant.Instance.User.user_type.ToString(), orgId);
                }
            }
            // Only the first device the server returns is used; an empty list or a missing ftpHost
            // counts as failure.
            if (device != null && device.result != null && device.result.Count > 0 && device.result[0].ftpHost != null)
            {
                var info = device.result[0];
                var server = new FtpServerInf
                {
                    FtpHost = info.ftpHost,
                    FtpHostPort = int.Parse(info.ftpPort),
                    FtpUsername = info.ftpUser,
                    FtpPassword = info.ftpPWD,
                    Bucket = info.httpURL,
                    TransTp = info.deviceType
                };
                // Example: ftpRelativeURL "/data/", userPlatformId "u1" and file "a.mp4" give
                // "/data/resource/u1/a.mp4"; a null relative URL gives "/resource/u1/a.mp4".
                string remote = string.Format("{0}/resource/{1}/{2}", (info.ftpRelativeURL ?? "").TrimEnd('/'), userPlatformId, Path.GetFileName(file));
                // The storage key is the same path without leading or trailing slashes, e.g.
                // "data/resource/u1/a.mp4".
                server.Key = remote.Trim('/');
                bool transferred = false;
                // The transfer runs asynchronously and this event turns it into a blocking call.
                // The first callback marks the file as transferred and the last one only releases
                // the wait, so the outcome is known before registering.
                using (var done = new ManualResetEvent(false))
                {
                    MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager")
                        .StartftpUpload(server, remote, file, vo.title, t => { transferred = true; done.Set(); }, null, null, t => done.Set());
                    done.WaitOne();
                }
                // The resource is registered under the remote path only when the transfer
                // succeeded. The publisher id is empty when no book attribute is set, and a null
                // reply from the platform counts as failure.
                var attribute = GlobalVariant.Instance.MbookAttribute;
                ok = transferred && ResourceSearchService.UploadResource(vo, uploadtype, userPlatformId, orgId, gradeLevelId, subjectId, phaseId,
                    attribute == null ? "" : attribute.publisher_id, remote, info.deviceType) != null;
            }
            if (!ok)
            {
                _logger.Error("上传资源失败：" + vo.title);
            }
            // ReaderService.UploadResource passes false here and shows one summary for the whole
            // batch instead.
            if (notify)
            {
                new Notification(ok ? "资源已上传：" + vo.title : "资源上传失败：" + vo.title).Show();
            }
            return ok;
        }

        /// <summary>
        /// 保存资源信息的修改
        /// </summary>
        public void UpdateResource(ResourceVo vo)
        {
            // Sortable "s" format, yyyy-MM-ddTHH:mm:ss in local time.
            vo.lastChangeTime = DateTime.Now.ToString("s");
            DaoFactory.CreateResourceDao(RepositoryType.Sqlite).UpdateResource(vo.ToEntity());
            // Relisting refreshes the reader's resource manager and raises ReaderChanged.
            ReaderService.Instance.ReloadResources(_readerbz);
        }
    }
}
