using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Homework.NewHomeWork;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.Database;
using DorlaTo.ModelService;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Util;
using DorlaTo.Start;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Homework (010, 002): modules as TeacherApp registers them, HomeworkService, HomevorkSvrManager, the result viewer.
    /// </summary>
    public class HomeworkTests : IClassFixture<PlatformServerFixture>
    {
        private static TeacherApp _app;
        private readonly PlatformServerFixture _server;
        private readonly HomevorkSvrManager _mgr = new HomevorkSvrManager();

        public HomeworkTests(PlatformServerFixture server)
        {
            _server = server;
            if (_app == null)
            {
                server.Start("{classMembers:[{classId:'c1',className:'一班',userId:'s1',userName:'张三'},{classId:'c1',className:'一班',userId:'s2',userName:'李四'}]," +
                    "orgDevices:[{orgID:'900',ftpUser:'u',ftpPWD:'p',relativeURL:'homework'}]}");
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
                _app = new TeacherApp();
            }
            GlobalVariant.Instance.User = new app_user { id = "501", org_id = "900", user_type = 27 };
            MyApp.NetworkContext = new AppNetwork();
        }

        private static HomeworkService Service => (HomeworkService)FacadeExtension.BusLayer(MyApp.Facade).HomeworkBus;
        private static HostBase Host(string name) => (HostBase)MyApp.ServiceLocator.GetInstance<IHost>(name);
        private static string Note(params string[] parts) => Path.Combine(new[] { GlobalVariant.Instance.UserDir, "errornote" }.Concat(parts).ToArray());
        private static string Errors(params string[] ids) => "[" + string.Join(",", ids.Select(i => "{id:'" + i + "',errorTimes:0}")) + "]";

        private string PublishToClass(string title, string file = "a.doc")
        {
            var hw = new HomeWork { title = title, ownerId = "501", owner = "王老师", sState = "1", subject = "数学", subjectId = "2",
                deadLine = DateTime.Now.AddDays(3).ToString("yyyy-MM-dd HH:mm:ss"), targetClasses = "一班;", targetClassIds = "c1;", topicCount = 5 };
            Assert.True(_mgr.Publish(hw, new List<HomeWorkDisAtt> { new HomeWorkDisAtt { filename = file, title = "讲义", relativeUrl = "homework/" + file, size = "12" } }, "dev1"));
            return _mgr.GetCourseHomeworkList("501", 1, 100).First(h => h.title == title).homeworkId;
        }

        [Fact]
        public void HomeworkWindowOpensInItsThreeModesFromMainWindowAndBookshelf()
        {
            using (var main = new FrmMain())
            {
                MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IMainViewService>(() => main);
                main.Show();
                main.PerformClick("moduleHomework");
                main.PerformClick("moduleErrorQuestion");
                // the bookshelf opens an exercise book through the homework UI service
                FacadeExtension.UILayer(MyApp.Facade).HomeWorkUI.OpenXtzView();
                EnumHomeWork Mode(string name) => ((FrmNHomeWork)Host(name).View).HwModel;
                Assert.Equal(EnumHomeWork.StudentHomeWork, Mode("moduleHomework"));
                Assert.Equal(EnumHomeWork.errorXt, Mode("moduleErrorQuestion"));
                Assert.Equal(EnumHomeWork.Xt, Mode("moduleOpenXtz"));
                Assert.True(Host("moduleOpenXtz").View.Visible);
            }
        }

        [Fact]
        public void PublishedHomeworkIsListedAndOneWithoutTitleIsRefused()
        {
            string id = PublishToClass("单元练习");
            var info = _mgr.hw_QueryHomeWorkById(id, "c1");
            Assert.Equal("a.doc", info.attList.Single().filename);
            Assert.Equal(2, info.unfinishedMem.Count);
            Assert.False(_mgr.Publish(new HomeWork { title = "", ownerId = "501", targetClasses = "", targetClassIds = "" }, new List<HomeWorkDisAtt>(), "dev1"));
        }

        [Fact]
        public void StudentResultIsShownInTheViewerMarkedAndCounted()
        {
            string id = PublishToClass("批阅练习");
            var distribute = JObject.Parse(File.ReadAllText(_server.DataFile))["homeworkDistributes"].First(d => (string)d["homeworkId"] == id && (string)d["studentId"] == "s1");
            Assert.True(_mgr.DoHomework(new HomeWorkDistribute { distributeId = (string)distribute["distributeId"], homeworkId = id, studentId = "s1" }, new List<HomeWorkDisAtt>(), "d2"));
            string completeId = _mgr.hw_GetComHomeWorkInfoByUser(id, "c1", "s1").homeWorkComplete.completeId;

            using (var form = new FrmViewStuHomeworkResult { HwModel = EnumHomeWork.ViewStuResult })
            {
                form.ViewModel.HomeworkId = id;
                form.ViewModel.ClassId = "c1";
                form.Show();
                CefWebBrowser web = null;
                for (int i = 0; i < 200 && web?.Browser == null; i++, Thread.Sleep(20))
                {
                    Application.DoEvents();
                    web = form.Controls.Find("panel2", true).Single().Controls.OfType<CefWebBrowser>().FirstOrDefault();
                }
                var page = new List<string>();
                web.RendererMessage += m => page.Add(m.Arguments.GetString(0));
                void FromPage(string body)
                {
                    var message = CefProcessMessage.Create(UcCefClient.WebPageMessageName);
                    message.Arguments.SetString(0, body);
                    Assert.True(web.SendProcessMessageFromPage(message));
                }
                FromPage("ready");
                FromPage("{action:'getUserHomeworkAnswer',arguments:['" + id + "','s1','','c1','" + completeId + "']}");
                Assert.Contains("setStudentHomeworkContent", page[0]);
                Assert.Contains("张三", JObject.Parse(page[0])["arguments"][0]["ontimeMem"].ToString());
                Assert.Contains(completeId, page[1]);
            }

            Assert.False(_mgr.hw_Mark("A", "好", new HomeWorkComplete { completeId = completeId, homeworkId = id, studentId = "s2" }));
            Assert.True(_mgr.hw_Mark("A", "好", new HomeWorkComplete { completeId = completeId, homeworkId = id, studentId = "s1" }));
            var sta = _mgr.hw_GetClassStaInfo(id, "c1").homeWorkSta;
            Assert.Equal(new[] { "1", "0", "1", "50" }, new[] { sta.aCount, sta.needMarkNumber, sta.unfinishedNumber, sta.completeRate });
            Assert.Empty(_mgr.hw_GetMemInfoList(id, "c1"));
        }

        private static bool Wait(Action<ResourceFileTaskComHandler, ResourceFileTaskComHandler> transfer)
        {
            bool ok = false;
            var done = new ManualResetEventSlim();
            transfer(t => { ok = true; done.Set(); }, t => done.Set());
            return done.Wait(20000) && ok;
        }

        [Fact]
        public void AttachmentIsUploadedAndDownloadedButOver10MBOrWithoutServerOrPortIsNot()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "lesson notes");
            Assert.True(Wait((done, cancel) => Service.UpLoadHomeWork(file, "notes", done, cancel)));
            string id = PublishToClass("附件作业", Path.GetFileName(file));
            var where = _mgr.att_Down(_mgr.hw_QueryHomeWorkById(id, null).attList.Single().attId, "1", "501", "900").result.Single();
            string local = file + ".down";
            Assert.True(Wait((done, cancel) => Service.DownLoadHomeWork(local, "notes", where, done, cancel)));
            Assert.Equal("lesson notes", File.ReadAllText(local));

            where.ftp_port = "x";
            Assert.False(Wait((done, cancel) => Service.DownLoadHomeWork(local, "notes", where, done, cancel)));
            File.WriteAllBytes(file, new byte[10 * 1024 * 1024 + 1]);
            bool shown = false, called = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
            {
                // closes the message the refusal shows (a modal dialog)
                timer.Tick += (s, e) => Application.OpenForms.OfType<MessageBoxDlg>().ToList().ForEach(d => { shown = true; d.Close(); });
                Service.UpLoadHomeWork(file, "big", t => called = true, t => called = true);
            }
            Assert.True(shown && !called);
            GlobalVariant.Instance.User.org_id = "901";
            Assert.False(Wait((done, cancel) => Service.UpLoadHomeWork(file, "notes", done, cancel)));
        }

        [Fact]
        public void HomeworkPackageIsZippedEncryptedAndUnzippedButAnEntryOutsideTheFolderIsRefused()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "src")).Parent.FullName;
            File.WriteAllText(Path.Combine(root, "src", "作业.json"), "{}");
            string package = Path.Combine(root, "hw.zip"), bad = Path.Combine(root, "bad.zip");
            Service.ZipHomework(Path.Combine(root, "src"), package);
            Assert.NotEqual((byte)'P', File.ReadAllBytes(package)[0]);
            Service.UnZipHomeWork(Path.Combine(root, "out"), package);
            Assert.Equal("{}", File.ReadAllText(Path.Combine(root, "out", "作业.json")));

            using (var zip = new ZipFile())
            {
                zip.AddEntry("../evil.txt", "x");
                zip.Save(bad);
            }
            Assert.Throws<InvalidDataException>(() => Service.UnZipHomeWork(Path.Combine(root, "out2"), bad, false));
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }

        [Fact]
        public void ErrorNotesCountRepeatsAreDeletedAndAnUnknownSubjectChangesNothing()
        {
            GlobalVariant.Instance.User.id = "err" + Guid.NewGuid().ToString("N");
            Service.SaveErrorNote("2", Path.GetTempPath(), Errors("t1", "t2"));
            Service.SaveErrorNote("2", Path.GetTempPath(), Errors("t1"));
            var errors = JArray.Parse(File.ReadAllText(Note("math", "errors.json")));
            Assert.Equal(2, (int)errors.Single(e => (string)e["id"] == "t1")["errorTimes"]);

            Service.DeleteTopic("2", "t2");
            Service.CheckErrorInfo();
            var info = JObject.Parse(File.ReadAllText(Note("info.json")));
            Assert.Equal(1, (int)info["subjects"].Single(s => (string)s["name"] == "math")["errorCount"]);

            Service.SaveErrorNote("99", Path.GetTempPath(), Errors("t3"));
            Assert.DoesNotContain("t3", Directory.GetFiles(Note(), "*", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        [Fact]
        public void ErrorNotesSyncAddsLocalRepeatsToTheServerCopy()
        {
            string user = GlobalVariant.Instance.User.id = "sync" + Guid.NewGuid().ToString("N");
            Service.SaveErrorNote("3", Path.GetTempPath(), Errors("e1"));
            Service.SyncErrorNote();
            Service.SaveErrorNote("3", Path.GetTempPath(), Errors("e1", "e2"));
            Service.SyncErrorNote();
            var onServer = JArray.Parse(File.ReadAllText(Path.Combine(_server.Folder, "files", "homework", "errornote", user, "english.json")));
            Assert.Equal(new[] { "e2:1", "e1:2" }, onServer.Select(e => e["id"] + ":" + e["errorTimes"]));
            Assert.Contains("1.1.2.0", File.ReadAllText(Note("version.json")));

            GlobalVariant.Instance.User.org_id = "901";
            Service.SyncErrorNote();
            Assert.Contains("1.1.2.0", File.ReadAllText(Note("version.json")));
        }
    }
}
