/*
 * Keeps a local error note per subject under the user's directory and syncs it with the
 * organisation file server. The fixed _subjects table drives both paths. InternalCheckErrorInfo
 * recounts each subject into info.json. InternalSyncErrorNote merges each subject with its server
 * copy through ErrorNoteFtpDao, and saves info.json and version.json only after every subject has
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DorlaTo.Common.Global;
using DorlaTo.ICore.Bus;
using DorlaTo.ICore.ITransfer;
using log4net;
using Newtonsoft.Json.Linq;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 作业服务：各部分共用的成员，错题本的目录、检查与同步
    /// </summary>
    public partial class HomeworkService : IHomeworkBus, IDisposable
    {
        #region 成员

        private readonly ILog _logger = LogManager.GetLogger("moduleHomework");
        /// <summary>
        /// Set by the constructor, so it points at the most recently constructed service.
        /// </summary>
        private static HomeworkService _instance;
        private List<ResourceFileTaskInf> _downloadingHomeworks;
        private CancellationTokenSource _tokenSource;
        private ErrorNoteContext _errorrsSyncContext;

        /// <summary>
        /// 自测记录的目录名和文件名
        /// </summary>
        private const string historyRecords = "historyRecords";
        private const string hrecourdfile = "records.json";

        /// <summary>
        /// 错题本的科目：id、名称、目录名
        /// </summary>
        private static readonly string[,] _subjects =
        {
            { "1", "语文", "chinese" }, { "2", "数学", "math" }, { "3", "英语", "english" },
            { "4", "物理", "physics" }, { "5", "化学", "chemistry" }, { "6", "生物", "biology" },
            { "7", "历史", "history" }, { "8", "地理", "geography" }, { "9", "政治", "politics" }
        };

        public HomeworkService()
        {
            _instance = this;
            InitialTokeSource();
        }

        /// <summary>
        /// 本地作业数据更新后通知界面
        /// </summary>
        public event Action NewHomeworkMessaging;

        private void UpdateUINewHomework()
        {
            Action handler = NewHomeworkMessaging;
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the call.
            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region 错题本

        private string ErrorNoteRoot
        {
            get { return Path.Combine(GlobalVariant.Instance.UserDir, "errornote"); }
        }

        /// <summary>
        /// 同步时的临时目录，同步结束后删除
        /// </summary>
        private string TempSyncPath
        {
            get { return Path.Combine(TempDir, "errornotesync"); }
        }

        private ErrorNoteContext CreateContext()
        {
            return new ErrorNoteContext(ErrorNoteRoot);
        }

        private ErrorNoteContext CreateSyncContext()
        {
            return new ErrorNoteContext(ErrorNoteRoot);
        }

        private void CheckErrorNoteDir(string subName)
        {
            Directory.CreateDirectory(Path.Combine(ErrorNoteRoot, subName));
        }

        /// <summary>
        /// 科目表中column列等于value的一行的resultColumn列，没有时返回null
        /// </summary>
        private string GetSubjectValueByCriteria(int column, string value, int resultColumn)
        {
            // Example: column 2, value "math" and resultColumn 0 return "2"; matching is exact and
            // case-sensitive.
            for (var i = 0; i <= _subjects.GetUpperBound(0); i++)
            {
                if (_subjects[i, column] == value)
                {
                    return _subjects[i, resultColumn];
                }
            }
            return null;
        }

        private JArray JArrayFromJsonString(string text)
        {
            // Blank or whitespace text gives null instead of a parse error; malformed JSON still
            // throws from JArray.Parse.
            return string.IsNullOrWhiteSpace(text) ? null : JArray.Parse(text);
        }

        private void CopyFile(string source, string dest, string title)
        {
            _logger.DebugFormat("复制文件{0}:{1}->{2}", title, source, dest);
            File.Copy(source, dest, true);
        }

        /// <summary>
        /// 按各科目的错题文件（除去删除的）重算info.json中的错题数
        /// </summary>
        private void InternalCheckErrorInfo()
        {
            var context = CreateContext();
            var infoJson = ReadErrorsInfo(context.InfoPath);
            var infoList = new List<ErrorNoteSubjectInfoViewModel>();
            for (var i = 0; i <= _subjects.GetUpperBound(0); i++)
            {
                context.SubjectName = _subjects[i, 2];
                var info = GetErrorsInfo(infoJson, _subjects[i, 0]);
                // id, title and name are rewritten from the table every time, so edits to them in
                // info.json do not survive.
                info.id = _subjects[i, 0];
                info.title = _subjects[i, 1];
                info.name = _subjects[i, 2];
                // Only errors.json and delete.txt feed the count; add.txt is not read here.
                var errors = ReadErrorsNewJson(context.ErrosJsonOldPath) ?? new JArray();
                MergeDeleteTopic(errors, context.ErrosJsonDeletePath);
                info.errorCount = errors.Count;
                infoList.Add(info);
            }
            // Makes sure the root exists before info.json is written, for example on a first run
            // with no error note yet.
            Directory.CreateDirectory(context.RootPath);
            SaveErrorsInfo(context, infoList);
        }

        /// <summary>
        /// 与机构文件服务器同步每个科目的错题：服务器上的错题加上本地的出错次数，
        /// 再加上服务器没有的本地错题，去掉删除的，存到本地并上传；之后清空加入和删除记录
        /// </summary>
        private void InternalSyncErrorNote()
        {
            att_UploadCollections servers;
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            {
                servers = mgr.att_Upload(UserID, GlobalVariant.Instance.User.user_type.ToString(), GlobalVariant.Instance.User.org_id);
            }
            // A null reply, a null result or an empty list all abort the sync before any file is
            // touched; only the first server entry is used.
            if (servers == null || servers.result == null || servers.result.Count == 0)
            {
                throw new InvalidOperationException("获取不到机构服务器错题本信息");
            }
            _errorrsSyncContext.FtpDao = new ErrorNoteFtpDao(servers.result[0]);
            Directory.CreateDirectory(TempSyncPath);

            var verJson = ReadErrorsVersion(_errorrsSyncContext.VersionPath);
            var infoJson = ReadErrorsInfo(_errorrsSyncContext.InfoPath);
            var versionList = new Dictionary<string, SyncVersion>();
            var infoList = new List<ErrorNoteSubjectInfoViewModel>();
            for (var i = 0; i <= _subjects.GetUpperBound(0); i++)
            {
                var local = CreateContext();
                local.SubjectName = _subjects[i, 2];
                CheckErrorNoteDir(local.SubjectName);
                local.Version = GetErrorsVersion(verJson, _subjects[i, 0]);
                local.Info = GetErrorsInfo(infoJson, _subjects[i, 0]);
                local.Info.id = _subjects[i, 0];
                local.Info.title = _subjects[i, 1];
                local.Info.name = _subjects[i, 2];
                // Entries are added before the skip below, so a subject with no data keeps its old
                // version and info in the saved files.
                versionList.Add(_subjects[i, 0], local.Version);
                infoList.Add(local.Info);

                // Example: UserID "u1" and subject "math" give the remote name
                // "errornote/u1/math.json" and a temp file math.json in TempSyncPath.
                var remoteName = string.Format("errornote/{0}/{1}.json", UserID, local.SubjectName);
                var tempFile = Path.Combine(TempSyncPath, local.SubjectName + ".json");
                // A failed or missing download counts as no server data, so the local list is
                // uploaded on its own.
                var serverErrors = _errorrsSyncContext.FtpDao.Download(remoteName, tempFile) ? ReadErrorsNewJson(tempFile) : null;
                var localErrors = ReadErrorsNewJson(local.ErrosJsonOldPath);
                if (serverErrors == null && localErrors == null)
                {
                    continue;
                }
                var merged = new JArray();
                if (serverErrors != null)
                {
                    // Runs before the merge, so the server items, which win on id clashes, carry
                    // the local counts.
                    SetTopicCount(local, serverErrors);
                }
                var serverIds = new HashSet<string>();
                foreach (var item in serverErrors ?? new JArray())
                {
                    serverIds.Add(item["id"].Value<string>());
                }
                // Example: local ids A, B and server ids B, C give a merge of A, then B and C from
                // the server; the local B is dropped.
                foreach (var item in localErrors ?? new JArray())
                {
                    if (!serverIds.Contains(item["id"].Value<string>()))
                    {
                        merged.Add(item);
                    }
                }
                merged.Add((serverErrors ?? new JArray()).ToArray());
                MergeDeleteTopic(merged, local.ErrosJsonDeletePath);

                SaveErrorsNewJson(tempFile, merged);
                // A failed upload throws before the local file is replaced and the add and delete
                // records are cleared, so both are kept for the next sync. In that case no info or
                // version file is written for any subject.
                if (!_errorrsSyncContext.FtpDao.Upload(tempFile, remoteName))
                {
                    throw new IOException("上传错题本失败－" + remoteName);
                }
                SaveErrorsNewJson(local.ErrosJsonOldPath, merged);
                // File.Delete does not throw when the file is absent, and the subject directory
                // was already created above.
                File.Delete(local.ErrosJsonNewPath);
                File.Delete(local.ErrosJsonDeletePath);
                // SyncNumber rises only after a successful upload.
                local.Version.SyncNumber++;
                local.Version.UpdateNumber = 0;
                local.Info.errorCount = merged.Count;
            }
            SaveErrorsInfo(_errorrsSyncContext, infoList);
            SaveErrorsVersion(_errorrsSyncContext.VersionPath, versionList);
        }

        #endregion
    }
}
