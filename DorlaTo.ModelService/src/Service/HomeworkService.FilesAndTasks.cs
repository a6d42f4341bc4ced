/*
 * Packs and unpacks homework archives, starts and cancels their downloads, and runs the error-note
 * operations for HomeworkService. ZipHomework and UnZipHomeWork use GBK entry names; by default
 * they add encryption through the "crypto" ICryptoService and a GUID-named file in TempDir.
 * DownloadHomeworkFile hands FTP transfers to the "ResourceTaskManager" and records each task in
 * _downloadingHomeworks, which CancelDownloading and Dispose use to cancel them. Background work
 * goes through the ExecuteTasck overloads, which all share _tokenSource, so InitialTokeSource must
 * run before them and CancelTokeSource stops queued work. SyncErrorNote uses _errorrsSyncContext
 * both as its working state and as a marker that a sync is already running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using DorlaTo.ICore.Bus;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Error;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Platform.Util;
using Ionic.Zip;
using log4net;
using DorlaTo.Common.ICore;
using DorlaTo.Common.Crypto;
using DorlaTo.Common;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Common.Controls.CustomCombox;
using DorlaTo.Model.Database.Extension;

namespace DorlaTo.ModelService.Service
{
    public partial class HomeworkService : IHomeworkBus, IDisposable
    {
        #region 私有成员

        private void UnZipHomeworkFile(StudentHomeworkNModel homeworkEntity, string zipPath)
        {
            var homeworkId = homeworkEntity.homework_id;
            var tempHomeworkFilePath = GetHomeworkFilePath(homeworkId);
            _logger.DebugFormat("解压作业实体数据：{0}->{1}", zipPath, tempHomeworkFilePath);
            // The existence check sits inside the lock so that, among callers locking this
            // instance, only the first one extracts. Later callers see the folder and return. A
            // folder that already exists, even one only partly filled, is never extracted again.
            lock (this)
            {
                if (System.IO.Directory.Exists(tempHomeworkFilePath)) return;
                UnZipHomeWork(tempHomeworkFilePath, zipPath);
            }
        }


        public void ZipHomework(string dir, string filename, bool isCrypto = true)
        {
            string firstZipPath = filename;
            // When encrypting, the plain zip is first written to a random file in TempDir that
            // keeps the target's extension, for example "a.zip" becomes TempDir\<32 hex
            // chars>.zip. The encrypted output then goes to filename.
            if(isCrypto)
                firstZipPath = string.Format("{0}\\{1}{2}", TempDir, Guid.NewGuid().ToString().Replace("-", ""), Path.GetExtension(filename));
            using (var dataZip = new ZipFile(System.Text.Encoding.GetEncoding("GBK")))
            {
                dataZip.AddDirectory(dir);
                dataZip.Save(firstZipPath);
            }
            if(isCrypto)
            {
                // The temporary plain zip is deleted only after Encrypt has written the encrypted
                // result to filename.
                var cryptoService = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ICryptoService>("crypto");
                SignInfo4 info = new SignInfo4
                {
                    ResName = "",
                    ResPlatformID = "",
                    ResVersion = "1.0"
                };
                cryptoService.Encrypt(firstZipPath, filename, info);
                FileHelper.DeleteFile(firstZipPath);
            }
        }

        public void UnZipHomeWork(string dir, string filename, bool isCrypto = true)
        {
            string sourcePath = filename;
            // Encrypted input is first decrypted into a GUID-named temp file, and the zip is
            // opened from that file instead of from filename.
            if (isCrypto)
            {
                sourcePath = string.Format("{0}\\{1}{2}", TempDir, Guid.NewGuid().ToString().Replace("-", ""), Path.GetExtension(filename));
                var cryptoService = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ICryptoService>("crypto");
                SignInfo4 info = new SignInfo4();
                cryptoService.Decrypt2(filename, sourcePath, info);
            }
            using (var dataZip = new ZipFile(sourcePath, System.Text.Encoding.GetEncoding("GBK")))
            {
                var baseDir = Path.GetFullPath(dir);
                // The trailing separator keeps the prefix check exact. Without it, base "C:\hw\12"
                // would also accept an entry resolving to "C:\hw\123\x".
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseDir += Path.DirectorySeparatorChar;
                // Every entry is checked before anything is written, so one entry whose resolved
                // path leaves dir (such as "..\x") makes the method throw InvalidDataException and
                // extract nothing. The comparison ignores case, as Windows paths do.
                foreach (ZipEntry entry in dataZip)
                {
                    var targetPath = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
                    if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException(string.Format("Zip entry outside target folder: {0}", entry.FileName));
                }
                dataZip.ExtractAll(dir, ExtractExistingFileAction.OverwriteSilently);
                dataZip.Dispose();
            }
            if (isCrypto)
                FileHelper.DeleteFile(sourcePath);
        }

        /// <summary>
        /// State is stored on the model as the enum's long value, and VertiyHomeworkState compares
        /// against that same conversion.
        /// </summary>
        void SetHomeworkState(homework homeworkModel, HomeworkState state)
        {
            homeworkModel.state = (long)state;
        }

        bool VertiyHomeworkState(homework homeworkModel, HomeworkState state)
        {
            return homeworkModel.state == (long)state;
        }

        /// <summary>
        /// new DateTime() is 0001-01-01 00:00:00, the same value as DateTime.MinValue.
        /// </summary>
        DateTime DefaultDateTime
        {
            get
            {
                DateTime result = new DateTime();
                return result;
            }
        }

        /// <summary>
        /// TryParse sets its out value to 0 when it fails, so null, empty or unparsable text
        /// returns 0. The same holds for the int and double variants.
        /// </summary>
        private long GetLongValue(string value)
        {
            var l = 0L;
            long.TryParse(value, out l);
            return l;
        }

        private int GetIntValue(string value)
        {
            var l = 0;
            int.TryParse(value,out l);
            return l;
        }

        private double GetDoubleValue(string value)
        {
            var l = 0.0;
            double.TryParse(value, out l);
            return l;
        }
        /// <summary>
        /// A failed parse leaves DateTime.MinValue, so bad input returns "0001-01-01 00:00:00"
        /// rather than throwing.
        /// </summary>
        private string GetDateTimeValue(string value)
        {
            var l = DateTime.MinValue;
            DateTime.TryParse(value, out l);
            return l.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// The cast truncates toward zero, so 87.9 gives "87" and -1.5 gives "-1". A null rate
        /// gives an empty string.
        /// </summary>
        string GetRateString(Double? d)
        {
            if (d==null)
                return "";
            return ((int)d.Value).ToString();
        }

        private void CancelDownloading()
        {
            var _resTaskManager = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
            if (_resTaskManager != null&&_downloadingHomeworks!=null)
            {
                // The loop cancels from a copied array, so it does not enumerate the live list.
                var homeworks = new ResourceFileTaskInf[_downloadingHomeworks.Count];
                _downloadingHomeworks.CopyTo(homeworks);
                foreach (var item in homeworks)
                {
                    _resTaskManager.CancelBookTask(item);
                }
            }
        }

        private bool DownloadHomeworkFile(StudentHomeworkNModel homeworkEntity, ResourceFileTaskComHandler handler, Tuple<StudentHomeworkNModel, AutoResetEvent, HomeworkBatch, List<ResourceFileTaskInf>> param, bool stopDownloading)
        {
            if (stopDownloading)
            {
                return false;
            }

            var sourceFilePath = homeworkEntity.filePath;
            // The extension check is exact and case-sensitive: ".ZIP" or a path with no extension
            // returns false and nothing is downloaded.
            if (Path.GetExtension(sourceFilePath) != ".zip")
            {
                _logger.ErrorFormat("作业实体不正确－{0}",sourceFilePath);
                return false;
            }
            // The download lands in TempDir as "<distribute_id>.zip".
            var downloadPath = GetDownloadFilePath(homeworkEntity.distribute_id);
            var downloadName = homeworkEntity.title;
            var hostAddress = homeworkEntity.ftp_host;
            var hostPort = homeworkEntity.ftp_port;
            var userName = homeworkEntity.ftp_user;
            var password = homeworkEntity.ftp_pwd;
            FileInfo fileInfo = new FileInfo(sourceFilePath);
            var resTaskManager = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");

            var ftpinfo = new FtpServerInf();
            ftpinfo.FtpUsername = userName;
            ftpinfo.FtpPassword = password;
            ftpinfo.FtpHost = hostAddress;
            // Int32.Parse throws if ftp_port is null or not numeric.
            ftpinfo.FtpHostPort = Int32.Parse(hostPort);
            // Leading slashes are stripped from the key, so "/a/b.zip" becomes "a/b.zip".
            ftpinfo.Key = homeworkEntity.filePath.TrimStart('/');
            ftpinfo.Bucket = homeworkEntity.http_url;
            ftpinfo.TransTp = homeworkEntity.device_type;
            _logger.DebugFormat("下载作业实体数据：{0}->{1}", hostAddress, downloadPath);
            PrintString(">>>>>>>>>>>>>>>0 StartftpDownload:{0}-{1}-{2}",homeworkEntity.homework_id,sourceFilePath,downloadPath);
            // The completion callback signals param.Item2, which releases a caller waiting on that
            // AutoResetEvent. A return of true therefore means the transfer was started, not that
            // it finished.
            var task = resTaskManager.StartftpDownload(ftpinfo, sourceFilePath, downloadPath, downloadName, handler, param, null, t => param.Item2.Set());
            // The task is added under the list's lock so that CancelDownloading can later cancel
            // it.
            lock (_downloadingHomeworks)
            {
                _downloadingHomeworks.Add(task);
            }
            return true;
        }
        private string PrintDateTime(string dt)
        {
            if (dt == "") return dt;
            // Empty text is returned unchanged, while any other text that DateTime.Parse rejects
            // throws.
            return DateTime.Parse(dt).ToString("yyyy-MM-dd HH:mm:ss");
        }
        private void PrintString(string content, params string[] param)
        {
            _logger.DebugFormat(content, param);
        }

        /// <summary>
        /// After logging, this always throws, so a call to it never returns normally.
        /// </summary>
        private void PrintException(string content, Exception exception)
        {
            _logger.Error(content, exception);
            throw new Exception(content, exception);
        }
        private string TempDir
        {
            get
            {
                // If TEMP is unset or names a folder that doesn't exist, Directory.Exists returns
                // false and the root of drive C is used instead.
                var dir = Environment.GetEnvironmentVariable("TEMP");
                if (!Directory.Exists(dir))
                {
                    dir = @"c:\";
                }
                return dir;
            }
        }

        private string GetDownloadFilePath(string fileName)
        {
            return Path.Combine(TempDir, fileName + ".zip");
        }

        /// <summary>
        /// A null model yields a null path instead of throwing.
        /// </summary>
        private string GetHomeworkFilePath(homework hModel)
        {
            if (hModel == null)
                return null;
            return GetHomeworkFilePath(hModel.homework_id);
        }
        private string GetHomeworkFilePath(string homeworkId)
        {
            return Path.Combine(GlobalVariant.Instance.UserHomeworksDir,homeworkId);
        }
        static string GenerateTableID()
        {
            string result = "";
            result = MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
            return result;
        }

        /// <summary>
        /// Returns an empty string when no user is set.
        /// </summary>
        private string UserID
        {
            get
            {
                if (GlobalVariant.Instance.User != null)
                    return GlobalVariant.Instance.User.id;
                return "";
            }
        }

        #endregion

        #region IDispose
        public void Dispose()
        {
            // Downloads are cancelled before _downloadingHomeworks is nulled. CancelDownloading
            // skips its work when the list is null, so reversing this order would leave transfers
            // running.
            CancelDownloading();
            CancelTokeSource();
            NewHomeworkMessaging = null;
            _downloadingHomeworks = null;
            _errorrsSyncContext = null; 
            _instance = null;
        }
        #endregion


        #region 线程管理

        /// <summary>
        /// Must be called before any ExecuteTasck overload, because they read _tokenSource.Token.
        /// </summary>
        private void InitialTokeSource()
        {
            _tokenSource = new System.Threading.CancellationTokenSource();
        }

        private void CancelTokeSource()
        {
            if (_tokenSource != null)
                _tokenSource.Cancel();
        }

        private void ExecuteTasck(Action function)
        {
            var tf = new TaskFactory();
            var token = _tokenSource.Token;
            // Passing the token to StartNew keeps a task from starting if cancellation comes
            // first. The inner check catches cancellation between scheduling and running, and the
            // thrown OperationCanceledException leaves the task cancelled. This overload discards
            // the Task, so an exception from function never reaches the caller.
            tf.StartNew(() =>
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                function();
            }, token);
        }

        private Task<TResult> ExecuteTasck<TResult>(Func<TResult> function)
        {
            var tf = new TaskFactory();
            var token = _tokenSource.Token;
            return tf.StartNew(() =>
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                return function();
            }, token);
        }

        private Task<TResult> ExecuteTasck<TResult>(Func<object, TResult> function, object param)
        {
            var tf = new TaskFactory();
            var token = _tokenSource.Token;
            // param travels as the task's state object and is handed to function unchanged.
            return tf.StartNew(p =>
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                return function(p);
            }, param, token);
        }
        #endregion

        #region 错题本
        public void SaveErrorNote(string curSubjectId, string resPath, string jsonString)
        {
            ExcepionHandler.TryCatchBussinessLayer(() =>
            {
                _logger.DebugFormat("保存错题本:{0}", curSubjectId);
                InteranlSaveErrorNote(curSubjectId, resPath, jsonString);
            }, ErrorCode.ERROR_SAVE_WRONGANSWER);
        }

        public void DeleteTopic(string subjectId, string errorItemId)
        {
            ExcepionHandler.TryCatchBussinessLayer(() =>
            {
                _logger.DebugFormat("删除错题项:{0}-{1}", subjectId, errorItemId);
                InternalDeleteTopic(subjectId, errorItemId);
            }, ErrorCode.ERROR_DELETE_WRONGANSWER);
        }

        public void SyncErrorNote()
        {
            // A non-null context means a sync is already in progress, so a second call returns at
            // once without an error.
            if (_errorrsSyncContext != null)
                return;
            _errorrsSyncContext = CreateSyncContext();
            ExcepionHandler.TryCatchBussinessLayer(() =>
            {
                _logger.DebugFormat("同步错题本开始");
                InternalSyncErrorNote();
            }, ErrorCode.ERROR_SYNCHRONOUS_WRONGANSWER, null, () =>
            {
                // This teardown is passed as the final argument to TryCatchBussinessLayer. It
                // copies TempSyncPath to TempDir\synclog\<yyMMddHHmm> only when the "syclogEnable"
                // setting is true, then deletes TempSyncPath and closes the FTP connection.
                try
                {
                    if (DorlaTo.Common.CharHelper.ConfigAppSettingsHelper.GetBooleanValue("syclogEnable", false))
                    {
                        FileHelper.CopyDirectory(TempSyncPath, Path.Combine(TempDir, "synclog\\" + DateTime.Now.ToString("yyMMddHHmm")));
                    }
                    FileHelper.DeletePath(TempSyncPath);
                    if (_errorrsSyncContext.FtpDao != null)
                    {
                        _errorrsSyncContext.FtpDao.Close();
                    }
                }
                catch (Exception e)
                {
                    _logger.ErrorFormat("结束错题本同步出现错误！", e);
                }
                finally
                {
                    // The finally block disposes the context and resets it to null even when
                    // cleanup failed, so a later SyncErrorNote call is not blocked by the guard
                    // above.
                    _errorrsSyncContext.Dispose();
                    _errorrsSyncContext = null;
                    DorlaTo.Common.CharHelper.Win32Helper.ClearMemorySafe();
                }
            });
        }
        public void CheckErrorInfo()
        {
            // Unlike the other error-note methods, this call has no TryCatchBussinessLayer
            // wrapper, so exceptions go straight to the caller.
            InternalCheckErrorInfo();
        }
        #endregion
    }
}
