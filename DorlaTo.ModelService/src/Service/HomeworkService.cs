/*
 * Keeps a student's local homework tables in step with the server and moves homework files over
 * FTP in both directions. Downloads and uploads build an FtpServerInf from server-supplied
 * settings and pass it to the resource file manager resolved from the Unity container. The sync
 * walks the server's homework list and downloads packages one at a time, blocking until each
 * completion callback has unzipped the package and queued its rows. It then queues statistics for
 * rows that are already present. All inserts and deletes are gathered in one HomeworkBatch and
 * written only once the loop and the completion-statistics pass are finished, so the sync must run
 * in that order.
 */
using Ionic.Zip;
using log4net;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Controls;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.ICore.Bus;
using DorlaTo.ICore.Dao;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.Database;
using DorlaTo.Model.Database.Extension;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Model.ServerModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.ServiceLocator;
using DorlaTo.Platform.Error;
using DorlaTo.Platform.Util;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 作业业务类
    /// </summary>
    public partial class HomeworkService : IDisposable, IHomeworkBus
    {
        #region 作业下载

        /// <summary>
        /// 下载老师作业压缩文件，已重构
        /// </summary>
        /// <param name="path"></param>
        /// <param name="title"></param>
        /// <param name="model"></param>
        /// <param name="handler"></param>
        /// <param name="canclehandler"></param>
        public void DownLoadHomeWork(string path, string title, HomeWorkPublished model,
            ResourceFileTaskComHandler handler,
            ResourceFileTaskComHandler canclehandler)
        {
            // Starts an FTP download of one published homework package. The work runs inside the
            // business-layer wrapper under the upload error code. The delegate given after the
            // error code calls the cancel handler with an empty task info.
            ExcepionHandler.TryCatchBussinessLayer(() =>
            {
                // The local target name joins the optional FTP relative directory and the file
                // path. For example, "/org/" and "/hw/a.zip" give "/org/org/hw/a.zip"? No: the
                // trailing slash is removed first, so they give "/org/hw/a.zip".
                string bfile = model.filePath;
                if (model.ftp_relativeurl != null)
                {
                    bfile = model.ftp_relativeurl.TrimEnd('/') + bfile;
                }
                FileInfo info = new FileInfo(bfile);

                // The manager is looked up by the registration name "ResourceTaskManager". Uploads
                // use the same lookup, so both directions go through one named registration.
                IResourceFileManager downloader = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");

                FtpServerInf tranFile = new FtpServerInf();
                tranFile.FtpUsername = model.ftp_user;
                tranFile.FtpPassword = model.ftp_pwd;
                tranFile.FtpHost = model.ftp_host;
                // int.Parse throws when ftp_port is null or is not a number, and in that case no
                // download is started.
                tranFile.FtpHostPort = int.Parse(model.ftp_port);

                // The storage key comes only from filePath with its outer slashes removed, so
                // "/hw/a.zip" becomes "hw/a.zip". Unlike bfile, it leaves out the relative
                // directory.
                tranFile.Key = model.filePath.Trim('/');
                tranFile.Bucket = model.http_url;
                tranFile.TransTp = model.device_type;
                // The handler passed here is the completion handler. The cancel handler is not
                // handed to the manager, so it is only reached through the wrapper's delegate.
                downloader.StartftpDownload(tranFile, bfile, path, title, handler, "xiazai");

            },
            ErrorCode.EC_UPLOAD_ERROR,
            () =>
            {
                canclehandler(new ResourceFileTaskInf());
            });

        }

        #endregion

        #region 学生提交作业

        /// <summary>
        /// 学生提交作业
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="title"></param>
        /// <param name="handler"></param>
        /// <param name="canclehandler"></param>
        public void UpLoadHomeWork(string filename, string title,
            ResourceFileTaskComHandler handler, ResourceFileTaskComHandler canclehandler)
        {
            // Uploads a student's attachment through the organisation's FTP settings. The settings
            // are fetched on every call and the service manager is disposed when the method ends.
            using (HomeworkSvrManager homework_post = new HomeworkSvrManager())
            {
                // The upload settings are requested for the current user's id, user type and
                // organisation.
                att_UploadCollections collecations = homework_post.att_Upload(
                    GlobalVariant.Instance.User.id, GlobalVariant.Instance.User.user_type.ToString(),
                    GlobalVariant.Instance.User.org_id);

                // Only the first result is used. Host, port, password and user must all be
                // non-null, and any missing one sends control to the warning branch.
                if ((collecations != null) && (collecations.result != null) &&
                    (collecations.result.Count > 0) &&
                    (collecations.result[0].ftpHost != null) &&
                    (collecations.result[0].ftpPort != null) &&
                    (collecations.result[0].ftpPWD != null) &&
                    (collecations.result[0].ftpUser != null))
                {
                    FileInfo info = new FileInfo(filename);

                    // The limit is 10 * 1024 * 1024 = 10,485,760 bytes. A larger file shows a
                    // dialog and returns without calling either handler, so the caller gets no
                    // completion or cancel callback.
                    if (info.Length > 10 * 1024 * 1024)
                    {
                        using (var dlg = new MessageBoxDlg())
                        {
                            dlg.InitialData("单个附件大小不能超过10MB！", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                            dlg.ShowDialog();
                            return;
                        }
                    }

                    FtpServerInf tranFile = new FtpServerInf();
                    tranFile.FtpUsername = collecations.result[0].ftpUser;
                    tranFile.FtpPassword = collecations.result[0].ftpPWD;
                    tranFile.FtpHost = collecations.result[0].ftpHost;
                    tranFile.FtpHostPort = int.Parse(collecations.result[0].ftpPort);
                    tranFile.Bucket = collecations.result[0].httpURL;
                    tranFile.TransTp = collecations.result[0].deviceType;
                    // 机构含有分级子目录，要拼接成存储目录
                    string ftpDir = "";
                    string dir = "";
                    // Either directory part may be null. It then stays empty and drops out of the
                    // joined path built below.
                    if (collecations.result[0].ftpRelativeURL != null)
                    {
                        // Only the trailing slash is removed here. The leading slash of the FTP
                        // directory is later removed by the Trim on the joined string.
                        ftpDir = collecations.result[0].ftpRelativeURL.TrimEnd('/');
                    }
                    if (collecations.result[0].relativeURL != null)
                    {
                        dir = collecations.result[0].relativeURL.Trim('/');
                    }
                    IResourceFileManager downloader = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
                    // ftpDir and dir are joined with one separator and the outer slashes removed.
                    // For example, "/org" plus "sub" gives "/org/sub/file.doc", and when both are
                    // empty the result is "//file.doc".
                    var bfile = string.Format("/{0}/{1}", (ftpDir + "/" + dir).Trim('/'), Path.GetFileName(filename));
                    // The key is the same path without its outer slashes, for example
                    // "org/sub/file.doc".
                    tranFile.Key = bfile.Trim('/');

                    // Unlike the download, the upload receives the cancel handler directly. The
                    // task is labelled with the file's own name, not with the title parameter.
                    downloader.StartftpUpload(tranFile, bfile, filename, info.Name, handler, "上传", null, canclehandler);
                }
                else
                {
                    // Missing settings are logged and reported through the cancel handler with an
                    // empty task info.
                    _logger.Warn("获取不到机构服务器作业上传信息");
                    canclehandler(new ResourceFileTaskInf());
                }
            }
        }

        #endregion

        #region 作业内部分离数据操作

        /// <summary>
        /// 内部作业同步数据：更新本地作业数据
        /// </summary>
        private void InternalSyncStudentHomework()
        {
            // Fetches the student's homework list for a date window, brings each homework's local
            // files and rows up to date, and writes every queued change in one batch at the end.
            // It finishes by refreshing the UI.
            _logger.DebugFormat("获取作业列表数据开始.........");
            // The list of in-progress downloads is replaced on every sync. Each completion
            // callback gets the instance that was current when its download started, through the
            // parameter tuple.
            _downloadingHomeworks = new List<ResourceFileTaskInf>();
            // The window starts homeworkDay days from now, default -14, and ends one day ahead.
            // With the default, a sync now covers the last fourteen days up to tomorrow.
            int day = ConfigAppSettingsHelper.GetIntValue("homeworkDay", -14);
            DateTime start = DateTime.Now.AddDays(day);
            DateTime end = DateTime.Now.AddDays(1);

            StudentHomeworkConllectionNModel collection = FacadeExtension.DaoLayer(MyApp.Facade)
                .CreateNetworkDao().GetHomeWorkStudentList(start, end, UserID);
            List<string> completeIdList = new List<string>();

            HomeworkBatch batch = new HomeworkBatch();
            _logger.DebugFormat("下载作业数据");
            bool bPackageDown = false;
            if(collection != null)
            {
				
				// The server may return the same distribution more than once. Only the first entry
				// for each distribute_id is kept, so later duplicates are ignored.
				Dictionary<String ,StudentHomeworkNModel> uniqueHomework = new Dictionary<string,StudentHomeworkNModel>();
				
				foreach(var homework in collection.result.dataList) {
					if(!uniqueHomework.Keys.Contains(homework.distribute_id)){
						uniqueHomework.Add(homework.distribute_id,homework);
					}
				}
				
                // Homework is processed one item at a time. A new package is downloaded and fully
                // handled before the next item starts.
                foreach (StudentHomeworkNModel homeworkEntity in uniqueHomework.Values)
                {
                    string completeId = "";
                    homework homeworkModel = null;
                    // True when there is no local row, or when the row's file directory is
                    // missing. In that case the package is fetched again even if the row exists.
                    if (CheckHomeworkNew(homeworkEntity, out homeworkModel))
                    {
                        // The event is signalled by the completion callback and lets this loop
                        // wait for one download at a time.
                        AutoResetEvent waitHandler = new AutoResetEvent(false);
                        ResourceFileTaskComHandler CompleteHander = new ResourceFileTaskComHandler((taskInf) =>
                            {
                                // The callback reads its state from the tuple in taskInf.Param.
                                // The same four values are passed to DownloadHomeworkFile below.
                                var paramArr = taskInf.Param as Tuple<StudentHomeworkNModel, AutoResetEvent, HomeworkBatch, List<ResourceFileTaskInf>>;
                                var homeworkEntity1 = paramArr.Item1;
                                var waitHandler1 = paramArr.Item2;
                                var batch1 = paramArr.Item3;
                                var _downloadingHomeworks1 = paramArr.Item4;

                                // The list is shared with the download machinery, so the finished
                                // task is removed under a lock on the list itself.
                                lock (_downloadingHomeworks1)
                                {
                                    if (_downloadingHomeworks1.Contains(taskInf))
                                    {
                                        _downloadingHomeworks1.Remove(taskInf);
                                    }
                                }

                                // Steps run in order: unzip, queue the homework row, queue the
                                // answer row, then delete the package. An exception skips the
                                // remaining steps and is only logged.
                                try
                                {
									PrintString(">>>>>>>>>>>>>>>1 UnZipHomeworkFile:{0}-{1}-{2}", homeworkEntity1.homework_id, homeworkEntity1.class_id,taskInf.LocalFullFileName);
                                    UnZipHomeworkFile(homeworkEntity1, taskInf.LocalFullFileName);
                                    homework model1 = null;
									
									PrintString(">>>>>>>>>>>>>>>2 AddHomeworkTable:{0}-{1}-{2}", homeworkEntity1.homework_id, homeworkEntity1.class_id,taskInf.LocalFullFileName);
                                    // AddHomeworkTable supplies the row whose id the statistics
                                    // step below uses to link the answer row.
                                    AddHomeworkTable(homeworkEntity1, out model1, batch1);
									
									PrintString(">>>>>>>>>>>>>>>3 UpdateHomeworkStatisticsData:{0}-{1}-{2}", homeworkEntity1.homework_id, homeworkEntity1.class_id,taskInf.LocalFullFileName);
                                    UpdateHomeworkStatisticsTable(homeworkEntity1, model1, batch1);
									
                                    // The zip is deleted only after its contents and rows have
                                    // been handled. A failure earlier leaves the file on disk.
                                    FileHelper.DeleteFile(taskInf.LocalFullFileName);
                                    _logger.DebugFormat("更新新作业成功:{0}", paramArr.Item1.homework_id);
                                }
                                catch (Exception ex)
                                {
                                    _logger.ErrorFormat("解压文件失败：{0}——{1}", taskInf.LocalFullFileName, ex.Message);
                                }
                                finally
                                {
                                    // The event is set in finally, so the loop is released even
                                    // when unzipping or queueing fails.
                                    waitHandler1.Set();
                                }
                            });                        

                        // The wait happens only when the download was actually started. On a false
                        // return the loop moves on without blocking. bPackageDown is always false
                        // in this method.
                        if (DownloadHomeworkFile(homeworkEntity, CompleteHander, Tuple.Create(homeworkEntity, waitHandler, batch, _downloadingHomeworks), bPackageDown))
                        {
                            // The batch is executed after the loop, so the wait lasts until the
                            // callback has written into it, or the download has failed or been
                            // cancelled.
                            waitHandler.WaitOne();
                        }
                    }
                    else
                    {
                        // The homework is already present locally, so only its answer row is
                        // refreshed. The returned completion id is collected once each for the
                        // statistics pass after the loop.
                        completeId = UpdateHomeworkStatisticsTable(homeworkEntity, homeworkModel, batch);
                        if (!string.IsNullOrEmpty(completeId) && !completeIdList.Contains(completeId))
                        {
                            completeIdList.Add(completeId);
                        }
                    }
                }
                _logger.DebugFormat("等待作业数据线程完成");
            }

            // Fetches full completion statistics for the collected ids and queues them in the same
            // batch before anything is written.
            UpdateHomeworkAnswerStatisticsTable(completeIdList, batch);
            // Nothing in the batch reaches the database before this call.
            ExecuteHomeworkBatchTable(batch);
            UpdateUINewHomework();
        }

        /// <summary>
        /// 执行作业数据操作
        /// </summary>
        /// <param name="batch"></param>
        private void ExecuteHomeworkBatchTable(HomeworkBatch batch)
        {
            // Writes one batch to the homework, answer and topic tables. All deletes are written
            // before all adds.
            _logger.DebugFormat("更新作业数据表开始");
            IHomeworkDao homeworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkDao();
            IHomeworkAnswerDao answerDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkAnswerDao();
            IHomeworkTopicDao topicDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkTopicDao();

            // 删除model
            homeworkDao.DeleteMultiModelSafe(batch._homeworkDelete.ToArray());
            // An update is queued as a delete of the old row and an add of a row with the same id.
            // Running the deletes first makes room for the replacement rows.
            answerDao.DeleteMultiModelSafe(batch._homeworkAnswerDelete.ToArray());
            topicDao.DeleteMultiModelSafe(batch._homeworkTopicDelete.ToArray());

            //新增model
            homeworkDao.AddMultiModelSafe(batch._homeworkAdd.ToArray());
            answerDao.AddMultiModelSafe(batch._homeworkAnswerAdd.ToArray());
            topicDao.AddMultiModelSafe(batch._homeworkTopicAdd.ToArray());

            _logger.DebugFormat("更新作业数据表完成");
        }

        /// <summary>
        /// 学生作业数据操作
        /// </summary>
        /// <param name="batch"></param>
        private void AddHomeworkTable(StudentHomeworkNModel homeworkEntity, out homework hModel, HomeworkBatch batch)
        {
            // Queues the homework row for a downloaded package and returns it through hModel, so
            // later steps can link to its id.
            IHomeworkDao studenthomeworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkDao();

            hModel = new homework();
            homework deleteModel = null;
            // The local row is matched by homework id, class id and the current user.
            studenthomeworkDao.TryGetModel(h => h.homework_id == homeworkEntity.homework_id
                && h.class_id == homeworkEntity.class_id && h.user_id == UserID, out deleteModel);
            if (deleteModel != null)
            {
                batch.Add_HomeworkDeletedModel(deleteModel);
                // Keeping the old id means answer and topic rows that refer to this homework stay
                // linked after the replacement.
                hModel.id = deleteModel.id;
            }
            else
            {
                // No local row exists yet, so the homework gets a freshly generated table id.
                hModel.id = GenerateTableID();
            }
            // 映射
            MapToHomework(homeworkEntity, hModel);

            // 添加数据操作
            batch.Add_HomeworkAddedModel(hModel);
        }

        /// <summary>
        /// 更新作业数据表
        /// </summary>
        /// <param name="homeworkstatistics"></param>
        /// <returns></returns>
        private homework UpdateHomeworkTable(HomeworkCompleteNModel homeworkstatistics, HomeworkBatch batch)
        {
            // Applies server completion statistics to the local homework row. It returns that row,
            // or null when the homework has no local row, and then nothing is queued.
            IHomeworkDao homeworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkDao();

            // 获取model
            homework hModel = null;
            // Matching uses the homework and class ids inside homeWorkComplete. A null
            // homeWorkComplete would throw inside the lookup.
            HomeworkAnswerNModel answerNModel = homeworkstatistics.homeWorkComplete;
            // The same object is queued for delete and then, after mapping, for add. The write
            // therefore replaces the row with its updated contents under the same id.
            if (
                homeworkDao.TryGetModel(
                    h => h.homework_id == answerNModel.homeworkId && h.class_id == answerNModel.classId && h.user_id == UserID, out hModel))
            {
                //作业自有数据
                batch.Add_HomeworkDeletedModel(hModel);
                // 映射
                MapToHomework(homeworkstatistics, hModel);

                // 添加数据操作
                batch.Add_HomeworkAddedModel(hModel);

                return hModel;
            }

            return null;
        }

        /// <summary>
        /// 检查班级课后作业是否有新的数据
        /// </summary>
        /// <param name="homeworkEntity"></param>
        /// <param name="hModel"></param>
        /// <returns></returns>
        private bool CheckHomeworkNew(StudentHomeworkNModel homeworkEntity, out homework hModel)
        {
            // 检查数据
            IHomeworkDao homeworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkDao();

            // Decides whether a homework must be downloaded. The existing row is returned through
            // hModel whenever one is found, even when the result is true.
            homework homeworkModel;
            bool isNew = true;

            // 获取model
            if (homeworkDao.TryGetModel(h => h.homework_id == homeworkEntity.homework_id && h.class_id == homeworkEntity.class_id && h.user_id == UserID, out homeworkModel))
            {
                // A row exists, but the file check below can still mark the homework as new.
                isNew = false;
            }

            // 检查文件存在
            string filepath = GetHomeworkFilePath(homeworkModel);
            // A missing or empty path, or a missing directory, forces a new download. This
            // rebuilds local files that were deleted while the row stayed.
            if (string.IsNullOrEmpty(filepath) || !Directory.Exists(filepath))
            {
                isNew = true;
            }

            hModel = homeworkModel;

            return isNew;
        }

        /// <summary>
        /// 获取本地作业的数据
        /// </summary>
        /// <param name="homework_ClassId"></param>
        /// <returns></returns>
        private homework GetHomeworkInfo(string homework_ClassId, string user_id)
        {
            // Looks up a homework row by its row id and a given user, and returns null when none
            // matches.
            IHomeworkDao homeworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkDao();

            homework hModel = null;
            homeworkDao.TryGetModel(h => h.id == homework_ClassId && h.user_id == user_id, out hModel);
            return hModel;
        }

        /// <summary>
        /// 学生作业映射到模型
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="homeworkModel"></param>
        private void MapToHomework(StudentHomeworkNModel entity, homework homeworkModel)
        {
            // Copies one list entry from the server onto a homework row. The id is left alone, so
            // the caller decides whether the row is new or replaces an old one.
            homeworkModel.homework_id = entity.homework_id;

            // The state comes only from whether complete_id is present: empty means Uncomplete,
            // anything else means Complete.
            if (string.IsNullOrEmpty(entity.complete_id))
                SetHomeworkState(homeworkModel, HomeworkState.Uncomplete);
            else
                SetHomeworkState(homeworkModel, HomeworkState.Complete);

            homeworkModel.subject_id = entity.subject_id;
            homeworkModel.subject = entity.subject;
            homeworkModel.title = entity.title;
            homeworkModel.publish_time = GetDateTimeValue(entity.publish_time);
            homeworkModel.dead_line = GetDateTimeValue(entity.dead_line);
            homeworkModel.teacher_id = entity.teacher_id;
            homeworkModel.teacher_name = entity.teacher;
            homeworkModel.class_id = entity.class_id;
            homeworkModel.class_name = entity.class_name;
            homeworkModel.user_id = UserID;
            // The file path is set to the homework id, and the file check in CheckHomeworkNew
            // relies on this value.
            homeworkModel.filePath = entity.homework_id;
        }

        /// <summary>
        /// 作业统计数据映射到模型
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="homeworkModel"></param>
        private void MapToHomework(HomeworkCompleteNModel entity, homework homeworkModel)
        {
            // Copies statistics onto a homework row. Sections whose server part is null leave the
            // matching fields unchanged.
            HomeworkAnswerNModel completeEntity = entity.homeWorkComplete;
            HomeworkNModel homeworkEntity = entity.homeWork;
            HomeWorkStaNModel homeworkstaEntity = entity.homeWorkSta;
            List<HomeworkStudentNModel> ontiemeMem = entity.ontimeMem;
            List<HomeworkStudentNModel> unfinishedMem = entity.unfinishedMem;
            List<HomeworkStudentNModel> timeoutMem = entity.timeoutMem;
            List<HomeworkClassesNModel> classList = entity.classList;

            if (homeworkEntity != null)
            {
                homeworkModel.homework_id = homeworkEntity.homeworkId;
                homeworkModel.subject_id = homeworkEntity.subjectId;
                homeworkModel.subject = homeworkEntity.subject;
                homeworkModel.title = homeworkEntity.title;
                homeworkModel.memo = homeworkEntity.memo;
                homeworkModel.topics_count = GetLongValue(homeworkEntity.topiccount);
                homeworkModel.create_time = GetDateTimeValue(homeworkEntity.createTime);
                homeworkModel.publish_time = GetDateTimeValue(homeworkEntity.publishTime);
                homeworkModel.dead_line = GetDateTimeValue(homeworkEntity.deadLine);
            }

            if (homeworkstaEntity != null)
            {
                homeworkModel.class_correct_rate = GetDoubleValue(homeworkstaEntity.classCorrectRate);
                homeworkModel.a_count = GetLongValue(homeworkstaEntity.aCount);
                homeworkModel.b_count = GetLongValue(homeworkstaEntity.bCount);
                homeworkModel.c_count = GetLongValue(homeworkstaEntity.cCount);
                homeworkModel.d_count = GetLongValue(homeworkstaEntity.dCount);
            }

            // The class size is taken from the entry whose class id matches the completion
            // record's. Without such an entry class_number keeps its old value.
            var temp = classList.FirstOrDefault(c => c.classId == completeEntity.classId);
            if (temp != null)
            {
                homeworkModel.class_number = GetIntValue(temp.classMembers);
            }

            // Students on time and late both count as finished. Names are joined with ";" and a
            // trailing ";". For example, on time [A, B] and late [C] give finished_number 3 and
            // finished_name "A;B;C;".
            int unfinished = 0;
            string unfinishedname = "";
            int finished = 0;
            string finishedname = "";
            if (unfinishedMem != null)
            {
                unfinished += unfinishedMem.Count;
                foreach (HomeworkStudentNModel student in unfinishedMem)
                {
                    unfinishedname = unfinishedname + student.userName + ";";
                }
            }
            if (ontiemeMem != null)
            {
                finished += ontiemeMem.Count;
                foreach (HomeworkStudentNModel student in ontiemeMem)
                {
                    finishedname = finishedname + student.userName + ";";
                }
            }
            if (timeoutMem != null)
            {
                finished += timeoutMem.Count;
                foreach (HomeworkStudentNModel student in timeoutMem)
                {
                    finishedname = finishedname + student.userName + ";";
                }
            }
            homeworkModel.unfinished_number = unfinished;
            homeworkModel.unfinished_name = unfinishedname;
            homeworkModel.finished_number = finished;
            homeworkModel.finished_name = finishedname;

            // The row is always reassigned to the signed-in user, whatever the server data holds.
            homeworkModel.user_id = UserID;
        }

        /// <summary>
        /// 回答作业传参映射到模型
        /// </summary>
        /// <param name="doParamEntity"></param>
        /// <param name="homeworkModel"></param>
        /// <param name="answerModel"></param>
        private void MapToHomeworkDoParam(HomeworkDoParamNModel doParamEntity,
            homework homeworkModel, homework_answer answerModel)
        {
            // Fills a request model from the local homework row and its answer row. Numbers are
            // turned into strings with ToString.
            doParamEntity.classId = homeworkModel.class_id;
            doParamEntity.className = homeworkModel.class_name;
            doParamEntity.homeworkId = homeworkModel.homework_id;
            doParamEntity.teacherId = homeworkModel.teacher_id;
            doParamEntity.teacher = homeworkModel.teacher_name;
            doParamEntity.title = homeworkModel.title;
            // The memo is always sent empty, even when the local row has one.
            doParamEntity.memo = "";
            doParamEntity.subject = homeworkModel.subject;
            doParamEntity.subjectId = homeworkModel.subject_id;

            DateTime dtime;
            // When TryParse fails, dtime is DateTime.MinValue. A null or malformed dead_line is
            // therefore sent as "0001-01-01 00:00:00". The publish time below works the same way.
            DateTime.TryParse(homeworkModel.dead_line, out dtime);
            doParamEntity.deadLine = dtime.ToString("yyyy-MM-dd HH:mm:ss");
            DateTime dut;
            DateTime.TryParse(homeworkModel.publish_time, out dut);
            doParamEntity.publishTime = dut.ToString("yyyy-MM-dd HH:mm:ss");

            doParamEntity.distributeId = answerModel.homework_distributeId;
            doParamEntity.studentId = answerModel.student_id;
            doParamEntity.student = answerModel.student_name;

            doParamEntity.completeStatus = answerModel.c_status.ToString();
            doParamEntity.correctRate = answerModel.correctRate.ToString();
            doParamEntity.errorCount = answerModel.error_count.ToString();
            doParamEntity.correctCount = answerModel.correct_count.ToString();
            doParamEntity.starLevel = answerModel.star_level.ToString();
            doParamEntity.objectiveErrorCount = answerModel.objective_error_count.ToString();
            doParamEntity.subjectiveErrorCount = answerModel.subjective_error_count.ToString();
            doParamEntity.usedTimes = answerModel.used_times.ToString();
            doParamEntity.content = answerModel.content;
            doParamEntity.topicId = answerModel.topicId;
            doParamEntity.result = answerModel.topicResult;

        }

        /// <summary>
        /// 更新学生作业统计表
        /// </summary>
        /// <param name="homeworkstatistics"></param>
        /// <param name="hModel"></param>
        /// <returns></returns>
        private homework_answer UpdateHomeworkAnswerTable(HomeworkCompleteNModel homeworkstatistics,
            homework hModel, HomeworkBatch batch)
        {
            // Refreshes the current user's answer row for a homework from completion statistics.
            // It only replaces an existing row and never creates one.
            IHomeworkAnswerDao homeworkanswerDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkAnswerDao();

            homework_answer answerModel = null;
            // homeWorkComplete is checked for null first, so the completion-id check that follows
            // can read its field.
            if (homeworkstatistics.homeWorkComplete != null && CheckHomeworkAnswerStatisticsNew(homeworkstatistics))
            {
                // The answer row is found through the homework row's id, not through the
                // distribution id.
                if (homeworkanswerDao.TryGetModel(h => h.homework_classId == hModel.id
                    && h.user_id == UserID, out answerModel))
                {
                    batch.Add_HomeworkAnswerDeletedModel(answerModel);
                    // 映射
                    MapToHomeworkAnswer(homeworkstatistics, answerModel, hModel.id);

                    // 添加数据操作
                    batch.Add_HomeworkAnswerAddedModel(answerModel);
                }
            }
            // Returns null when there is no completion data or no existing answer row.
            return answerModel;
        }

        /// <summary>
        /// 检查是否有作业统计数据新数据
        /// </summary>
        /// <param name="distributeId"></param>
        /// <param name="aModel"></param>
        /// <returns></returns>
        private bool CheckHomeworkAnswerNew(string distributeId, out homework_answer aModel)
        {
            // 检查数据
            IHomeworkAnswerDao homeworkanswerDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkAnswerDao();

            // Reports whether the current user has no answer row for a distribution id. Any row
            // found is returned through aModel.
            bool isNew = true;
            homework_answer homeworkanswerModel;
            // 获取model
            if (homeworkanswerDao.TryGetModel(h => h.homework_distributeId == distributeId
                && h.user_id == UserID, out homeworkanswerModel))
            {
                isNew = false;
            }

            aModel = homeworkanswerModel;
            return isNew;
        }

        /// <summary>
        /// 获取学生作业统计表
        /// </summary>
        /// <param name="homeworkClassId"></param>
        /// <returns></returns>
        private homework_answer GetHomeworkAnswerInfo(string homeworkClassId)
        {
            // Looks up the current user's answer row by the homework row id, and returns null when
            // none exists.
            IHomeworkAnswerDao homeworkanswerDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkAnswerDao();

            homework_answer answerModel = null;
            homeworkanswerDao.TryGetModel(h => h.homework_classId == homeworkClassId
                && h.user_id == UserID, out answerModel);
            return answerModel;
        }

        /// <summary>
        /// 作业统计数据映射到模型
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="answerModel"></param>
        private void MapToHomeworkAnswer(HomeworkCompleteNModel entity, homework_answer answerModel, string classId)
        {
            // Copies completion statistics onto an answer row. The classId parameter is not used,
            // so the row's homework link and id keep their values.
            HomeworkAnswerNModel completeEntity = entity.homeWorkComplete;

            answerModel.homework_completeId = completeEntity.completeId;
            answerModel.used_times = GetLongValue(completeEntity.usedTimes);
            answerModel.content = completeEntity.content;
            answerModel.c_status = GetLongValue(completeEntity.completeStatus);
            answerModel.error_count = GetLongValue(completeEntity.errorCount);
            answerModel.correct_count = GetLongValue(completeEntity.correctCount);
            answerModel.correctRate = GetDoubleValue(completeEntity.correctRate);
            answerModel.objective_error_count = GetLongValue(completeEntity.objectiveErrorCount);
            answerModel.subjective_error_count = GetLongValue(completeEntity.subjectiveErrorCount);
            answerModel.star_level = GetLongValue(completeEntity.starLevel);
            answerModel.user_id = UserID;
        }

        /// <summary>
        /// 更新学生作业题目统计数
        /// </summary>
        /// <param name="homeworkstatistics"></param>
        /// <param name="hModel"></param>
        private List<homework_topic> UpdateHomeworkTopicTable(HomeworkCompleteNModel homeworkstatistics,
            homework hModel, HomeworkBatch batch)
        {
            // Queues a topic row for every topic statistic that belongs to this homework's class
            // and homework id, and returns the rows it queued. Entries for other classes or
            // homework are skipped.
            IHomeworkTopicDao homeworktopicDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkTopicDao();
            List<homework_topic> topics = new List<homework_topic>();
            if (homeworkstatistics.homeWorkTopicSta != null)
            {
                foreach (HomeworkTopicStaNModel topicEntity in homeworkstatistics.homeWorkTopicSta)
                {
                    if (hModel.class_id == topicEntity.classId && hModel.homework_id == topicEntity.homeworkId)
                    {
                        homework_topic topicModel;
                        // A topic already stored locally is queued for delete and re-added after
                        // mapping. Otherwise a blank row is created, and the mapper gives it an
                        // id.
                        if (CheckHomeworkTopicNew(topicEntity, hModel, out topicModel))
                        {
                            topicModel = new homework_topic();
                        }
                        else
                        {
                            batch.Add_HomeworkTopicsDeletedModel(topicModel);
                        }
                        // 映射
                        MapToHomeworkTopic(homeworkstatistics, topicEntity, topicModel, hModel.id);

                        // 添加数据操作
                        batch.Add_HomeworkTopicsAddedModel(topicModel);
                        topics.Add(topicModel);
                    }
                }
            }
            return topics;
        }

        /// <summary>
        /// 检查是否有作业题目统计数据新数据
        /// </summary>
        /// <param name="topicEntity"></param>
        /// <param name="hModel"></param>
        /// <returns></returns>
        private bool CheckHomeworkTopicNew(HomeworkTopicStaNModel topicEntity,
            homework hModel, out homework_topic tModel)
        {
            // 检查数据
            IHomeworkTopicDao homeworktopicDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkTopicDao();
            // Matches a topic row by topic id, homework row id and user, and returns it through
            // tModel when found.
            bool isNew = true;
            homework_topic topicModel;

            // 获取model
            if (homeworktopicDao.TryGetModel(h => h.topic_id == topicEntity.topicId
                && h.homework_classId == hModel.id && h.user_id == UserID, out topicModel))
            {
                isNew = false;
            }
            tModel = topicModel;

            return isNew;
        }

        /// <summary>
        /// entity to model
        /// </summary>
        /// <param name="homeworkstatistics"></param>
        /// <param name="topicEntity"></param>
        /// <param name="topicModel"></param>
        /// <param name="homework_classId"></param>
        private void MapToHomeworkTopic(HomeworkCompleteNModel homeworkstatistics,
            HomeworkTopicStaNModel topicEntity, homework_topic topicModel, string homework_classId)
        {
            // A row that already has an id keeps it, so replacing a stored topic does not change
            // its key.
            if (string.IsNullOrEmpty(topicModel.id))
            {
                topicModel.id = GenerateTableID();
            }

            topicModel.homework_classId = homework_classId;
            topicModel.topic_id = topicEntity.topicId;
            topicModel.rate = GetDoubleValue(topicEntity.rate);
            // answer_count is the number of on-time plus late students. For example, 12 on time
            // and 3 late give 15. Unfinished students are not counted.
            int c = 0;
            if (homeworkstatistics.ontimeMem != null)
            {
                c += homeworkstatistics.ontimeMem.Count;
            }
            if (homeworkstatistics.timeoutMem != null)
            {
                c += homeworkstatistics.timeoutMem.Count;
            }
            topicModel.answer_count = c;
            topicModel.user_id = UserID;
        }

        /// <summary>
        /// 作业统计信息表
        /// </summary>
        /// <param name="homeworkEntity"></param>
        /// <param name="hModel"></param>
        /// <returns></returns>
        private string UpdateHomeworkStatisticsTable(StudentHomeworkNModel homeworkEntity,
            homework hModel, HomeworkBatch batch)
        {
            // Builds or refreshes the student's answer row for one distribution and returns the
            // completion id to fetch full statistics for, which can be empty.
            homework_answer answerModel = null;
            IHomeworkAnswerDao homeworkanswerDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateHomeworkAnswerDao();

            // A non-empty complete_id means the student has submitted. The row is then rebuilt
            // from the list entry with c_status 1.
            if (CheckHomeworkStatisticsNew(homeworkEntity))
            {
                _logger.DebugFormat("获取作业统计数据 distribute_id:{0}", homeworkEntity.distribute_id);
                // An existing row is queued for delete and reused with its id, so the later add
                // replaces it.
                if (!CheckHomeworkAnswerNew(homeworkEntity.distribute_id, out answerModel))
                {
                    batch.Add_HomeworkAnswerDeletedModel(answerModel);
                }
                else
                {
                    answerModel = new homework_answer();
                    answerModel.id = GenerateTableID();
                }
                // hModel must be non-null here because its id links the answer to the homework
                // row.
                answerModel.homework_classId = hModel.id;
                answerModel.homework_distributeId = homeworkEntity.distribute_id;
                answerModel.student_id = homeworkEntity.student_id;
                answerModel.student_name = homeworkEntity.student;

                answerModel.used_times = GetLongValue(homeworkEntity.used_times);
                answerModel.c_status = 1;
                answerModel.error_count = GetLongValue(homeworkEntity.error_count);
                answerModel.correct_count = GetLongValue(homeworkEntity.correct_count);
                answerModel.correctRate = GetLongValue(homeworkEntity.correct_rate);
                answerModel.objective_error_count = GetLongValue(homeworkEntity.objective_error_count);
                answerModel.subjective_error_count = GetLongValue(homeworkEntity.subjective_error_count);
                answerModel.star_level = GetLongValue(homeworkEntity.star_level);
                answerModel.homework_completeId = homeworkEntity.complete_id;
                answerModel.user_id = UserID;
            }
            else
            {
                // Without a submission, a row is created only when none exists. It gets c_status 0
                // and no score fields.
                if (!homeworkanswerDao.TryGetModel(a => a.homework_distributeId == homeworkEntity.distribute_id && a.user_id == UserID, out answerModel))
                {
                    answerModel = new homework_answer();
                    answerModel.id = GenerateTableID();
                    answerModel.homework_classId = hModel.id;
                    answerModel.homework_distributeId = homeworkEntity.distribute_id;
                    answerModel.student_id = homeworkEntity.student_id;
                    answerModel.student_name = homeworkEntity.student;
                    answerModel.c_status = 0;
                    answerModel.user_id = UserID;
                }
                else
                {
                    // An existing row is left untouched and nothing is queued. Its stored
                    // completion id is still returned, so a homework completed earlier has its
                    // statistics refreshed.
                    return answerModel.homework_completeId;
                }
            }

            // Reached for a submitted homework and for a newly created unsubmitted row.
            batch.Add_HomeworkAnswerAddedModel(answerModel);

            return answerModel.homework_completeId;
        }

        /// <summary>
        /// 检查是否有统计信息新数据
        /// </summary>
        /// <param name="homeworkEntity"></param>
        /// <returns></returns>
        private bool CheckHomeworkStatisticsNew(StudentHomeworkNModel homeworkEntity)
        {
            // True exactly when the list entry carries a non-empty complete_id.
            return string.IsNullOrEmpty(homeworkEntity.complete_id) == false;
        }

        /// <summary>
        /// 作业回答统计数据
        /// </summary>
        /// <param name="completeIdList"></param>
        private void UpdateHomeworkAnswerStatisticsTable(List<string> completeIdList, HomeworkBatch batch)
        {
            // For each collected completion id, fetches the full statistics from the server and
            // queues updates for the homework, answer and topic rows.
            homework hModel = null;
            INetworkDao newtworkDao = FacadeExtension.DaoLayer(MyApp.Facade).CreateNetworkDao();
            foreach (var completeId in completeIdList)
            {
                // An id the server does not resolve gives null and is skipped.
                HomeworkCompleteNModel entity = newtworkDao.QueryHomeWorkComById(completeId);
                if (entity != null)
                {
                    _logger.DebugFormat("获取作业回答统计数据 completeId:{0}", completeId);
                    // Answer and topic rows are refreshed only when the homework already has a
                    // local row. They need its id to find and link their records.
                    hModel = UpdateHomeworkTable(entity, batch);
                    if (hModel != null)
                    {
                        UpdateHomeworkAnswerTable(entity, hModel, batch);
                        UpdateHomeworkTopicTable(entity, hModel, batch);
                    }
                    hModel = null;
                }
            }
        }

        /// <summary>
        /// 检查作业回答统计拓展新数据
        /// </summary>
        /// <param name="answerEntity"></param>
        /// <returns></returns>
        private bool CheckHomeworkAnswerStatisticsNew(HomeworkCompleteNModel answerEntity)
        {
            // True when the completion record carries a non-empty completion id. The caller has
            // already checked homeWorkComplete for null.
            return string.IsNullOrEmpty(answerEntity.homeWorkComplete.completeId) == false;
        }
        #endregion
    }
}
