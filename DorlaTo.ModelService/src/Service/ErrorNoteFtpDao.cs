/*
 * Turns the callback-based resource file manager into blocking calls. Download and Upload start an
 * FTP task and wait on an event that the completion or cancel callback sets, then report whether
 * completion came. The current task is kept in a field so Close can cancel it from another thread.
 */
using System.Threading;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 错题本同步时与机构文件服务器之间的文件传输，一次一个文件，等传输结束
    /// </summary>
    public class ErrorNoteFtpDao
    {
        private readonly FtpServerInf _server;
        private readonly string _dir;
        private ResourceFileTaskInf _task;

        public ErrorNoteFtpDao(ErrorNoteFtpInfo server)
        {
            _server = new FtpServerInf
            {
                FtpHost = server.ftpHost,
                FtpHostPort = int.Parse(server.ftpPort),
                FtpUsername = server.ftpUser,
                FtpPassword = server.ftpPWD,
                Bucket = server.httpURL,
                TransTp = server.deviceType
            };
            // Example: ftpRelativeURL "/base/" and relativeURL "u/" give "base/u"; when both are
            // null the result is "", because the lone "/" is trimmed away.
            _dir = string.Format("{0}/{1}", (server.ftpRelativeURL ?? "").Trim('/'), (server.relativeURL ?? "").Trim('/')).Trim('/');
        }

        /// <summary>
        /// 下载服务器上的文件，没有该文件或传输失败时返回false
        /// </summary>
        public bool Download(string remoteName, string localFile)
        {
            return Transfer((manager, done, failed) => manager.StartftpDownload(_server, Remote(remoteName), localFile, remoteName, done, null, null, failed));
        }

        /// <summary>
        /// 上传到服务器，失败时返回false
        /// </summary>
        public bool Upload(string localFile, string remoteName)
        {
            return Transfer((manager, done, failed) => manager.StartftpUpload(_server, Remote(remoteName), localFile, remoteName, done, null, null, failed));
        }

        /// <summary>
        /// 取消进行中的传输
        /// </summary>
        public void Close()
        {
            // Copied to a local first, since Transfer may clear the field between the check and
            // the cancel.
            ResourceFileTaskInf task = _task;
            if (task != null)
            {
                Resolve().CancelBookTask(task);
            }
        }

        private string Remote(string remoteName)
        {
            // Sets the shared server's Key as a side effect, so it runs inside each start call.
            // Example: dir "base/u" and "a.json" give Key "base/u/a.json" and path
            // "/base/u/a.json".
            _server.Key = (_dir + "/" + remoteName).Trim('/');
            return "/" + _server.Key;
        }

        private static IResourceFileManager Resolve()
        {
            return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
        }

        private delegate ResourceFileTaskInf StartTask(IResourceFileManager manager, ResourceFileTaskComHandler done, ResourceFileTaskComHandler failed);

        private bool Transfer(StartTask start)
        {
            bool ok = false;
            var finished = new ManualResetEvent(false);
            // Success is recorded only by the completion callback; the cancel callback just wakes
            // the waiter, leaving ok false.
            _task = start(Resolve(), t => { ok = true; finished.Set(); }, t => finished.Set());
            // 与作业下载一样最多等60秒
            finished.WaitOne(60000);
            _task = null;
            return ok;
        }
    }
}
