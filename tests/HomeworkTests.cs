/*
 * Drives the homework window end to end. The constructor starts the shared server fixture and
 * builds the program only for the first test; the fixture data holds two students of one class and
 * the FTP settings of two organisations. Every test gets a signed-in teacher and a new main
 * window, which Dispose closes. Open waits for the window's browser and collects each message the
 * window posts back into _page. FromPage sends a page action, and Answer waits for and removes the
 * oldest reply with a given action. Other tests call the manager or service directly and check the
 * files written under the fixture's folder or the user's folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Homework.NewHomeWork;
using DorlaTo.Model.Database;
using DorlaTo.ModelService;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Util;
using DorlaTo.Start;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Homework (DorlaTo.Homework, DorlaTo.ModelService): the three modules as TeacherApp registers them open the homework window from
    /// the main window; the tests play its page through the browser stand-in.
    /// </summary>
    public class HomeworkTests : IClassFixture<PlatformServerFixture>, IDisposable
    {
        /// <summary>
        /// Static so that the server is started and the program is built only once, because xUnit
        /// creates a new instance of the class for every test.
        /// </summary>
        private static TeacherApp _app;
        private readonly PlatformServerFixture _server;
        /// <summary>
        /// Used to set up and read homework through the manager instead of through the page.
        /// </summary>
        private readonly HomeworkSvrManager _mgr = new HomeworkSvrManager();
        private readonly FrmMain _main;
        /// <summary>
        /// Holds the window's replies since Open. The browser's message event fills it and Answer
        /// drains it, and every access takes the lock.
        /// </summary>
        private readonly List<JObject> _page = new List<JObject>();
        /// <summary>
        /// Set by Open once its browser exists, so FromPage and Answer only work after Open has
        /// run.
        /// </summary>
        private CefWebBrowser _web;

        public HomeworkTests(PlatformServerFixture server)
        {
            _server = server;
            // Only the first construction starts the server. Organisation 902 has an FTP prefix
            // and 900 does not, which the publish test relies on.
            if (_app == null)
            {
                server.Start("{classMembers:[{classId:'c1',className:'一班',userId:'s1',userName:'张三'},{classId:'c1',className:'一班',userId:'s2',userName:'李四'}]," +
                    "orgDevices:[{orgID:'900',ftpUser:'u',ftpPWD:'p',relativeURL:'homework'},{orgID:'902',ftpUser:'u',ftpPWD:'p',ftpRelativeURL:'/org/',relativeURL:'homework'}]}");
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
                _app = new TeacherApp();
            }
            // Each test starts as teacher 501 of organisation 900. Tests that change the id or the
            // organisation change this object, and the next construction replaces it.
            GlobalVariant.Instance.User = new app_user { id = "501", org_id = "900", user_type = 27 };
            MyApp.NetworkContext = new AppNetwork();
            // Main window built by NewMain, so posted callbacks run on this thread while Until
            // pumps messages.
            _main = PersonalCenterTests.NewMain();
        }

        public void Dispose() => _main.Dispose();

        /// <summary>
        /// Casts the homework bus to its concrete service so that tests can call its zip and
        /// error-note methods directly.
        /// </summary>
        private static HomeworkService Service => (HomeworkService)FacadeExtension.BusLayer(MyApp.Facade).HomeworkBus;
        /// <summary>
        /// Looks up a module host by its registered name; its View is the window that module
        /// opened.
        /// </summary>
        private static HostBase Host(string name) => (HostBase)MyApp.ServiceLocator.GetInstance<IHost>(name);
        /// <summary>
        /// Path under the user's errornote folder. Note() is the folder itself, and Note("math",
        /// "errors.json") is the math errors file.
        /// </summary>
        private static string Note(params string[] parts) => Path.Combine(new[] { GlobalVariant.Instance.UserDir, "errornote" }.Concat(parts).ToArray());
        /// <summary>
        /// Builds the error list the page sends, with each count at zero. For example,
        /// Errors("t1","t2") gives [{id:'t1',errorTimes:0},{id:'t2',errorTimes:0}].
        /// </summary>
        private static string Errors(params string[] ids) => "[" + string.Join(",", ids.Select(i => "{id:'" + i + "',errorTimes:0}")) + "]";

        /// <summary>
        /// Publishes to class c1 with one attachment record and returns the new id by looking up
        /// the title. Titles must differ between tests that share the server, or First may return
        /// another homework.
        /// </summary>
        private string PublishToClass(string title)
        {
            var hw = new HomeWork { title = title, ownerId = "501", owner = "王老师", sState = "1", subject = "数学", subjectId = "2",
                deadLine = DateTime.Now.AddDays(3).ToString("yyyy-MM-dd HH:mm:ss"), targetClasses = "一班;", targetClassIds = "c1;", topicCount = 5 };
            Assert.True(_mgr.Publish(hw, new List<HomeWorkDisAtt> { new HomeWorkDisAtt { filename = "a.doc", title = "讲义", relativeUrl = "homework/a.doc", size = "12" } }, "dev1"));
            return _mgr.GetCourseHomeworkList("501", 1, 100).First(h => h.title == title).homeworkId;
        }

        [Fact]
        public void HomeworkWindowOpensInItsThreeModesFromMainWindowAndBookshelf()
        {
            _main.PerformClick("moduleHomework");
            _main.PerformClick("moduleErrorQuestion");
            // the bookshelf opens an exercise book through the homework UI service
            FacadeExtension.UILayer(MyApp.Facade).HomeWorkUI.OpenXtzView();
            // Reads the mode that each host's window was opened in. All three hosts hold the same
            // window class, and only the mode tells them apart.
            EnumHomeWork Mode(string name) => ((FrmNHomeWork)Host(name).View).HwModel;
            Assert.Equal(EnumHomeWork.StudentHomeWork, Mode("moduleHomework"));
            Assert.Equal(EnumHomeWork.errorXt, Mode("moduleErrorQuestion"));
            Assert.Equal(EnumHomeWork.Xt, Mode("moduleOpenXtz"));
            Assert.True(Host("moduleOpenXtz").View.Visible);
        }

        /// <summary>
        /// Opens a homework module from the main window and plays its page: once the web view is
        /// there, the page side of the browser stand-in sends the messages, and the answers the
        /// window posts back are kept.
        /// </summary>
        private void Open(string module)
        {
            _main.PerformClick(module);
            // Single fails if no control or more than one control is named panel2.
            var panel = Host(module).View.Controls.Find("panel2", true).Single();
            // Waits until the browser inside the panel has been created, because all messages go
            // through it.
            Until(() => (_web = panel.Controls.OfType<CefWebBrowser>().FirstOrDefault())?.Browser != null);
            // The first argument of each reply is JSON text of the form {action, arguments}; it is
            // parsed here so that Answer can match on action.
            _web.RendererMessage += m => { lock (_page) _page.Add(JObject.Parse(m.Arguments.GetString(0))); };
        }

        private void FromPage(string action, params object[] arguments)
        {
            // Builds the message a page script sends. For example, FromPage("getHomeworkList", 1,
            // 100) sends {"action":"getHomeworkList","arguments":[1,100]}.
            var message = CefProcessMessage.Create(UcCefClient.WebPageMessageName);
            message.Arguments.SetString(0, JsonConvert.SerializeObject(new { action, arguments }));
            // Only checks that the browser accepted the message; the reply arrives later through
            // RendererMessage.
            Assert.True(_web.SendProcessMessageFromPage(message));
        }

        /// <summary>
        /// The first answer not read yet of that action (the arguments it posted).
        /// </summary>
        private JToken Answer(string action)
        {
            JObject found = null;
            // Polls under the lock because the event handler adds to the list. FirstOrDefault
            // takes the oldest reply with that action.
            Until(() => { lock (_page) return (found = _page.FirstOrDefault(m => (string)m["action"] == action)) != null; });
            // Removing the reply lets a second call for the same action wait for the next one.
            lock (_page) _page.Remove(found);
            return found["arguments"];
        }

        private static void Until(Func<bool> done)
        {
            // Pumps Windows messages every 10 ms for up to 20 seconds, so the window's handlers
            // and posted callbacks run on this thread while the test waits.
            for (var watch = Stopwatch.StartNew(); !done() && watch.ElapsedMilliseconds < 20000; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            // Checks once more so that a timeout fails the test instead of returning quietly.
            Assert.True(done());
        }

        [Fact]
        public void HomeworkListShowsTheTeachersHomework()
        {
            PublishToClass("单元练习");
            Open("moduleHomework");
            FromPage("getHomeworkList", 1, 100);
            Assert.Contains("单元练习", Answer("showHomeworkList")[0].Select(h => (string)h["title"]));
        }

        [Fact]
        public void HomeworkIsPublishedWithItsAttachmentButOneOver10MBIsNot()
        {
            // The big file is one byte over 10 MB, 10 485 761 bytes, which is just past the limit
            // named in the refusal message.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt"), big = file + ".big";
            File.WriteAllText(file, "lesson notes");
            File.WriteAllBytes(big, new byte[10 * 1024 * 1024 + 1]);
            // Serialised as the page's homework JSON; the file paths are sent as a separate
            // argument.
            var hw = new { title = "附件作业", sState = "1", subject = "数学", subjectId = "2", deadLine = "2099-01-01 00:00:00", targetClasses = "一班", targetClassIds = "c1" };
            Open("moduleHomework");
            FromPage("publishHomework", hw, new[] { file });
            Assert.True((bool)Answer("publishHomework")[0]);
            // With organisation 900 the upload goes to homework, that organisation's relativeURL,
            // under the fixture's files folder.
            Assert.Equal("lesson notes", File.ReadAllText(Path.Combine(_server.Folder, "files", "homework", Path.GetFileName(file))));
            string id = _mgr.GetCourseHomeworkList("501", 1, 100).First(h => h.title == "附件作业").homeworkId;
            Assert.Equal(Path.GetFileName(file), _mgr.hw_QueryHomeWorkById(id).attList.Single().filename);
            // an organisation whose FTP folder has a prefix stores the file in the prefix, then the folder
            GlobalVariant.Instance.User.org_id = "902";
            FromPage("publishHomework", new { title = "分级目录作业", hw.targetClasses, hw.targetClassIds }, new[] { file });
            Assert.True((bool)Answer("publishHomework")[0]);
            Assert.True(File.Exists(Path.Combine(_server.Folder, "files", "org", "homework", Path.GetFileName(file))));

            // the refusal is a modal message; a timer on this thread answers it
            var shown = new List<string>();
            using (var answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Each tick collects the label text of every visible message dialog and closes it
                // with OK, which lets the modal call inside FromPage return.
                answer.Tick += (s, e) => Application.OpenForms.OfType<MessageBoxDlg>().Where(d => d.Visible).ToList()
                    .ForEach(d => { shown.Add(string.Concat(d.Controls.OfType<Label>().Select(l => l.Text))); d.DialogResult = DialogResult.OK; });
                answer.Start();
                FromPage("publishHomework", new { title = "大附件作业", hw.targetClasses, hw.targetClassIds }, new[] { big });
            }
            // Deleted before the asserts, so a failing assert does not leave the 10 MB file in
            // temp.
            File.Delete(big);
            Assert.Contains("单个附件大小不能超过10MB！", shown.Single());
            Assert.DoesNotContain(_mgr.GetCourseHomeworkList("501", 1, 100), h => h.title == "大附件作业");
            // The two earlier replies were already removed by Answer, so any publishHomework reply
            // left here would have come from the refused upload.
            Assert.Empty(_page.Where(m => (string)m["action"] == "publishHomework"));
        }

        [Fact]
        public void StudentResultIsOpenedWithItsAttachmentMarkedAndCountedButAnUnfinishedOneIsNotMarked()
        {
            string id = PublishToClass("批阅练习"), file = Guid.NewGuid().ToString("N") + ".txt";
            // Puts the student's file where the server keeps homework files, so the window can
            // download it later.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(_server.Folder, "files", "homework")).FullName, file), "my work");
            // Finds the distribute record that publishing created for student s1 in the fixture's
            // data file, because submitting as that student needs its id.
            var distribute = JObject.Parse(File.ReadAllText(_server.DataFile))["homeworkDistributes"].First(d => (string)d["homeworkId"] == id && (string)d["studentId"] == "s1");
            // Submits as s1 with the file attached. As a result s1 has a completion and s2 has
            // none.
            Assert.True(_mgr.DoHomework(new HomeWorkDistribute { distributeId = (string)distribute["distributeId"], homeworkId = id, studentId = "s1" },
                new List<HomeWorkDisAtt> { new HomeWorkDisAtt { filename = file, title = "作品", relativeUrl = "homework/" + file, size = "7" } }, "d2"));
            // The completion id of s1's submission, which the page passes when it asks for the
            // answer.
            string completeId = _mgr.hw_GetComHomeWorkInfoByUser(id, "c1", "s1").homeWorkComplete.completeId;

            Open("moduleHomework");
            FromPage("showHomeworkResult", id, "c1");
            Assert.Equal("批阅练习", (string)Answer("setStudentHomeworkContent")[0]["homeWork"]["title"]);
            FromPage("getUserHomeworkAnswer", id, "s1", "", "c1", completeId);
            Assert.Equal(completeId, (string)Answer("setUserHomeworkAnswer")[0]["completeId"]);
            // Expected local copy: the user's homework folder, then the student, the completion id
            // and the file name.
            string produce = Path.Combine(GlobalVariant.Instance.UserHomeworksDir, "s1", completeId, file);
            // The download finishes in the background, so the test waits until the whole content
            // is present.
            Until(() => File.Exists(produce) && File.ReadAllText(produce) == "my work");

            // s2 never submitted, so marking s2 is refused and only marking s1 succeeds.
            FromPage("markHomework", "s2", "A", "好");
            Assert.False((bool)Answer("markHomework")[0]);
            FromPage("markHomework", "s1", "A", "好");
            Assert.True((bool)Answer("markHomework")[0]);
            // Reopening the result after marking checks that the statistics still belong to this
            // homework.
            FromPage("showHomeworkResult", id, "c1");
            Assert.Equal(id, (string)Answer("setStudentHomeworkContent")[0]["homeWorkSta"]["homeworkId"]);
        }

        [Fact]
        public void HomeworkPackageIsZippedEncryptedAndUnzippedButAnEntryOutsideTheFolderIsRefused()
        {
            // Creates a new temp folder with a src subfolder and keeps the parent folder as root.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "src")).Parent.FullName;
            File.WriteAllText(Path.Combine(root, "src", "作业.json"), "{}");
            string package = Path.Combine(root, "hw.zip"), bad = Path.Combine(root, "bad.zip");
            Service.ZipHomework(Path.Combine(root, "src"), package);
            // A plain zip file starts with the bytes PK, so a first byte other than P shows the
            // package is not stored as a plain zip.
            Assert.NotEqual((byte)'P', File.ReadAllBytes(package)[0]);
            Service.UnZipHomeWork(Path.Combine(root, "out"), package);
            Assert.Equal("{}", File.ReadAllText(Path.Combine(root, "out", "作业.json")));

            using (var zip = new ZipFile())
            {
                // Extracted into out2, the entry ../evil.txt would resolve to root/evil.txt,
                // outside the target folder.
                zip.AddEntry("../evil.txt", "x");
                zip.Save(bad);
            }
            // The extraction must throw, and the next assert checks that nothing was written at
            // root.
            Assert.Throws<InvalidDataException>(() => Service.UnZipHomeWork(Path.Combine(root, "out2"), bad, false));
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }

        [Fact]
        public void ErrorNotesCountRepeatsAreDeletedAndAnUnknownSubjectChangesNothing()
        {
            // Uses a user id that no other run has, so the counts below start from zero.
            GlobalVariant.Instance.User.id = "err" + Guid.NewGuid().ToString("N");
            Open("moduleErrorQuestion");
            // Subject 2 is stored under math. Sending t1 twice must give it a count of 2, while t2
            // is sent once.
            FromPage("appendErrorTopics", "2", Path.GetTempPath(), Errors("t1", "t2"));
            FromPage("appendErrorTopics", "2", Path.GetTempPath(), Errors("t1"));
            var errors = JArray.Parse(File.ReadAllText(Note("math", "errors.json")));
            Assert.Equal(2, (int)errors.Single(e => (string)e["id"] == "t1")["errorTimes"]);

            // After deleting t2 and refreshing, info.json must show one math error.
            FromPage("delTopic", "2", "t2");
            FromPage("refreshErrorData");
            var info = JObject.Parse(File.ReadAllText(Note("info.json")));
            Assert.Equal(1, (int)info["subjects"].Single(s => (string)s["name"] == "math")["errorCount"]);

            // Subject 99 is unknown, so no file under the errornote folder may contain t3.
            FromPage("appendErrorTopics", "99", Path.GetTempPath(), Errors("t3"));
            Assert.DoesNotContain("t3", Directory.GetFiles(Note(), "*", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        [Fact]
        public void ExerciseBookKeepsTheBestSelfTestResultOfASection()
        {
            // A new folder, so records.json starts from nothing.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Open("moduleOpenXtz");
            // The first call seeds unit u1 with section s1 and an empty errorCount.
            FromPage("saveSelfTestResult", dir, JArray.Parse("[{id:'u1',sections:[{id:'s1',errorCount:''}]}]"));
            // Saves results with 2 and then 3 errors. The stored count stays 2, so the worse
            // result that came later does not replace the better one.
            foreach (var errors in new[] { 2, 3 })
            {
                FromPage("saveSelfTestResult", dir, new { pId = "u1", id = "s1", errorCount = errors, topicCount = 5, time = "60", answer = "", rate = "60" });
            }
            var records = JArray.Parse(File.ReadAllText(Path.Combine(dir, "historyRecords", "records.json")));
            Assert.Equal(2, (int)records[0]["sections"][0]["errorCount"]);
        }

        [Fact]
        public void ErrorNotesSyncAddsLocalRepeatsToTheServerCopy()
        {
            // A new user id gives a new server path files/homework/errornote/<id>.
            string user = GlobalVariant.Instance.User.id = "sync" + Guid.NewGuid().ToString("N");
            // Subject 3 is stored as english.json on the server.
            Service.SaveErrorNote("3", Path.GetTempPath(), Errors("e1"));
            Service.SyncErrorNote();
            Service.SaveErrorNote("3", Path.GetTempPath(), Errors("e1", "e2"));
            Service.SyncErrorNote();
            var onServer = JArray.Parse(File.ReadAllText(Path.Combine(_server.Folder, "files", "homework", "errornote", user, "english.json")));
            // After the second sync, e1 is counted 2 and the new e2 is counted 1, and e2 is listed
            // first.
            Assert.Equal(new[] { "e2:1", "e1:2" }, onServer.Select(e => e["id"] + ":" + e["errorTimes"]));
            Assert.Contains("1.1.2.0", File.ReadAllText(Note("version.json")));

            // Organisation 901 has no entry in the fixture's device list. Syncing under it must
            // leave version.json unchanged.
            GlobalVariant.Instance.User.org_id = "901";
            Service.SyncErrorNote();
            Assert.Contains("1.1.2.0", File.ReadAllText(Note("version.json")));
        }
    }
}
