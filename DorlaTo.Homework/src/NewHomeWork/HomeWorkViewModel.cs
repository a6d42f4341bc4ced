/*
 * Backs the homework pages: it loads one homework for a class and hands it to EventHwHandler
 * subscribers, publishes homework after uploading its attachments one at a time, and marks a
 * student's completion. It also downloads, opens and scores students' submitted work. Server calls
 * open a short-lived HomeworkSvrManager per operation and dispose it, while file transfers go
 * through the HomeworkService from the bus layer. Downloaded work is kept per student and
 * completion under the user's homework folder, so a file must be downloaded before
 * ViewStudentProduce can open it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Model.NetworkModel;
using DorlaTo.ModelService;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;
using log4net;

namespace DorlaTo.Homework.NewHomeWork
{
    /// <summary>
    /// 作业视图模型：取作业数据交给页面，取学生答案并下载学生作品
    /// </summary>
    public class HomeWorkViewModel
    {
        private readonly ILog _logger = LogManager.GetLogger("moduleHomework");

        /// <summary>
        /// 作业模式
        /// </summary>
        public EnumHomeWork HwModel { get; set; }

        /// <summary>
        /// 查看的作业
        /// </summary>
        public string HomeworkId { get; set; }

        /// <summary>
        /// 查看的班级
        /// </summary>
        public string ClassId { get; set; }

        /// <summary>
        /// 作业数据取到后触发（视图模型，作业模式，作业数据）
        /// </summary>
        public event Action<object, EnumHomeWork, object> EventHwHandler;

        /// <summary>
        /// 把child在parent中水平居中
        /// </summary>
        public void setcenter(Control parent, Control child)
        {
            // Integer division; a child wider than the parent gets a negative Left, e.g. parent
            // 100 and child 120 give -10.
            child.Left = (parent.Width - child.Width) / 2;
        }

        /// <summary>
        /// 页面就绪：在线时从服务器、离线时从本地取作业和班级数据，交给页面
        /// </summary>
        public void DoHw()
        {
            // A missing network context counts as offline, so the local store is used.
            bool online = MyApp.NetworkContext != null && MyApp.NetworkContext.CurrentNetworkState == NetworkStatFlag.Connected;
            IHomeWorkService service = HomeWorkFactory.GetInstance().CreateFactorySrv(online ? "net" : "local");
            GetComHomeWorkInfoByUserResult homework = service.GetHomeWorkDataByIdAndClass(HomeworkId, ClassId);
            if (homework == null)
            {
                _logger.WarnFormat("取不到作业数据:{0}-{1}", HomeworkId, ClassId);
                return;
            }
            // Copied to a local so that a subscriber removed on another thread between the check
            // and the call cannot leave a null delegate.
            Action<object, EnumHomeWork, object> handler = EventHwHandler;
            if (handler != null)
            {
                handler(this, HwModel, homework);
            }
        }

        /// <summary>
        /// 学生的作业答案和作品附件
        /// </summary>
        public CheckHomeWork GetUserHomeworkAnswerNModel(string userId, string homeworkId, string classId)
        {
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            {
                return mgr.hw_GetComHomeWorkInfoByUser(homeworkId, classId, userId);
            }
        }

        /// <summary>
        /// 作业业务（错题本、自测记录、附件上传下载）
        /// </summary>
        public HomeworkService Service
        {
            // Read anew from the facade on every access; the cast requires the bus to be a
            // HomeworkService.
            get { return (HomeworkService)FacadeExtension.BusLayer(MyApp.Facade).HomeworkBus; }
        }

        /// <summary>
        /// 老师发布的作业的一页
        /// </summary>
        public List<HomeWorkCourse> GetHomeworkList(int cpage, int cpagesize)
        {
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            {
                // Always lists the signed-in user's own homework; cpage and cpagesize pass through
                // unchanged.
                return mgr.GetCourseHomeworkList(GlobalVariant.Instance.User.id, cpage, cpagesize);
            }
        }

        /// <summary>
        /// 发布作业：附件依次上传到机构文件服务器，都上传后发布。上传失败时published(false)；
        /// 超过10MB的附件由上传提示，两个回调都不调用，作业不发布
        /// </summary>
        public void PublishHomework(HomeWork homework, string[] files, Action<bool> published)
        {
            // The owner is overwritten with the signed-in user, whatever the caller set.
            homework.ownerId = GlobalVariant.Instance.User.id;
            homework.owner = GlobalVariant.Instance.User.name;
            UploadAttachments(homework, files, new List<HomeWorkDisAtt>(), published);
        }

        private void UploadAttachments(HomeWork homework, string[] files, List<HomeWorkDisAtt> atts, Action<bool> published)
        {
            // Recursion ends when every file has a record. atts grows by one per successful upload
            // and indexes the next file, so three files upload as 0, 1, 2 in order and Publish
            // runs after the third callback. With no files, Publish runs at once.
            if (atts.Count == files.Length)
            {
                using (HomeworkSvrManager mgr = new HomeworkSvrManager())
                {
                    published(mgr.Publish(homework, atts, ""));
                }
                return;
            }
            string file = files[atts.Count];
            // The next upload starts only from the success callback, so uploads never overlap. On
            // failure, published(false) ends the chain and nothing is published.
            Service.UpLoadHomeWork(file, Path.GetFileName(file), task =>
            {
                // 服务器上的相对路径即上传的远程文件名
                atts.Add(new HomeWorkDisAtt { filename = Path.GetFileName(file), title = Path.GetFileNameWithoutExtension(file),
                    relativeUrl = task.FileTransferInf.RemoteFileName.Trim('/'), size = new FileInfo(file).Length.ToString() });
                UploadAttachments(homework, files, atts, published);
            }, task => published(false));
        }

        /// <summary>
        /// 批阅本作业中一个学生的作业；学生没有完成记录（未完成）时不批阅，返回false
        /// </summary>
        public bool Mark(string studentId, string rank, string comment)
        {
            CheckHomeWork answer = GetUserHomeworkAnswerNModel(studentId, HomeworkId, ClassId);
            if (answer == null || answer.homeWorkComplete == null)
            {
                return false;
            }
            // Only the three ids are copied into a fresh record for hw_Mark; rank and comment
            // travel as separate arguments.
            HomeWorkComplete complete = new HomeWorkComplete { completeId = answer.homeWorkComplete.completeId,
                homeworkId = answer.homeWorkComplete.homeworkId, studentId = answer.homeWorkComplete.studentId };
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            {
                return mgr.hw_Mark(rank, comment, complete);
            }
        }

        /// <summary>
        /// 后台把学生的作品附件下载到本地作品目录
        /// </summary>
        public Task asycDownStudentProduce(string userId, string completeId, List<HomeworkAttModel> attList)
        {
            return Task.Factory.StartNew(() =>
            {
                // A null list still gives a finished task, and no folder is created.
                if (attList == null)
                {
                    return;
                }
                string dir = GetProduceDir(userId, completeId);
                Directory.CreateDirectory(dir);
                HomeworkService service = Service;
                using (HomeworkSvrManager mgr = new HomeworkSvrManager())
                {
                    foreach (HomeworkAttModel att in attList)
                    {
                        // 附件类型2：学生提交的作品
                        att_DownCollections down = mgr.att_Down(att.attId, "2", userId, GlobalVariant.Instance.User.org_id);
                        // An attachment without download info is logged and skipped, so the rest
                        // still download.
                        if (down == null || down.result == null || down.result.Count == 0)
                        {
                            _logger.WarnFormat("取不到作品下载信息:{0}", att.attId);
                            continue;
                        }
                        // Only the first entry of the result is used, and success or failure is
                        // only logged.
                        service.DownLoadHomeWork(Path.Combine(dir, att.filename), att.title, down.result[0],
                            task => _logger.DebugFormat("作品下载完成:{0}", att.filename),
                            task => _logger.WarnFormat("作品下载失败:{0}", att.filename));
                    }
                }
            });
        }

        /// <summary>
        /// 打开已下载的学生作品
        /// </summary>
        public void ViewStudentProduce(string userId, string completeId, string fileName)
        {
            string file = Path.Combine(GetProduceDir(userId, completeId), fileName);
            // A missing file means it is not downloaded yet; the user sees nothing, and only a log
            // warning is written.
            if (!File.Exists(file))
            {
                _logger.WarnFormat("作品尚未下载:{0}", file);
                return;
            }
            // Process.Start opens the file with the program Windows associates with its extension.
            Process.Start(file);
        }

        /// <summary>
        /// 打开学生的成绩记录页
        /// </summary>
        public void ShowUserScore(string userId, string userName)
        {
            // The address is the host URI joined with the product's ScoreUrl, with userID as the
            // only query parameter.
            string url = string.Format("{0}?userID={1}", MyApp.HostUri.ToString() + GlobalVariant.Instance.ProductProject.Resource.ScoreUrl, userId);
            // ShowDialog blocks until the page closes, then the using block disposes the form.
            using (FrmWebPage page = new FrmWebPage(url))
            {
                page.Text = userName;
                page.ShowDialog();
            }
        }

        private static string GetProduceDir(string userId, string completeId)
        {
            return Path.Combine(GlobalVariant.Instance.UserHomeworksDir, userId, completeId);
        }
    }
}
