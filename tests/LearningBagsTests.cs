/*
 * Drives the learning-bag form end to end through the main window. The shared fixture server is
 * seeded once with one class, a device and twelve bags; each test then opens the form, sends
 * function messages into its browser control as the page would, and waits for the script calls the
 * form sends back. Open must run first in every test, because it sets _page, which Call needs, and
 * it hooks the handler that fills _calls. Answer then polls that queue, pumping the message loop,
 * until a call with the wanted action and predicate appears. Downloads, deletions and file listing
 * are checked through those answers and also on disk under the user's learning path.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.DataAccess;
using DorlaTo.ICore.ITransfer;
using DorlaTo.LearningBags.View;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Util;
using DorlaTo.Start;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Learning bags (DorlaTo.LearningBags) opened from the main window as TeacherApp registers them. The test plays the bag
    /// page: it sends the form function messages over the browser stand-in and reads the script calls the
    /// form answers with.
    /// </summary>
    public class LearningBagsTests : IClassFixture<PlatformServerFixture>
    {
        /// <summary>
        /// Static, so the application and the seeded server data are created only once for the
        /// whole class even though xUnit builds a new instance per test; the user and network
        /// context are still reset on every construction.
        /// </summary>
        private static TeacherApp _app;
        private readonly PlatformServerFixture _server;
        /// <summary>
        /// Holds every script call the form sends, parsed to JSON. It is never drained, so Answer
        /// matches against all calls seen since Open, and repeated calls with the same action must
        /// be told apart by a predicate.
        /// </summary>
        private readonly ConcurrentQueue<JObject> _calls = new ConcurrentQueue<JObject>();
        private CefWebBrowser _page;
        /// <summary>
        /// Message id counter: each Call takes the next value (m1, m2, …), so a bag-list answer can
        /// be paired with the request that caused it.
        /// </summary>
        private int _id;

        public LearningBagsTests(PlatformServerFixture server)
        {
            _server = server;
            if (_app == null)
            {
                // Bags L1 to L12 get send_time equal to their number and file /lb/f{i}.bin; even
                // numbers get subject 9801 and odd ones 9803, so L5 is 9803 with /lb/f5.bin.
                // Single quotes are swapped for double quotes at the end, so the JSON can be
                // written inline.
                server.Start(("{'classes':[{'class_num':'710001','class_name':'初三1班','s_creator_id':'99'}],'classJoins':[{'class_num':'710001','userId':'lb1'}]," +
                    "'learningBagDevice':{'deviceType':2},'learningBags':[" + string.Join(",", Enumerable.Range(1, 12).Select(i => "{'file_id':'L" + i + "','file_url':'/lb/f" + i +
                    ".bin','subject_id':'" + (i % 2 == 0 ? "9801','subject':'语文'" : "9803','subject':'英语'") + ",'target_class_id':'710001','send_time':" + i + "}")) + "]}").Replace('\'', '"'));
                _app = new TeacherApp();
                // Seeds the local dictionary with four subjects under parent_id 97; BindBaseData
                // builds its subject list from these ids.
                Func<long, string, sys_dic> dic = (id, name) => new sys_dic { id = id, parent_id = 97, dic_name = name };
                DaoFactory.CreateSysdicDao(RepositoryType.Sqlite).AddSys_dics(new[] { dic(9801, "语文"), dic(9803, "英语"), dic(9810, "思想品德"), dic(9820, "音乐") });
            }
            GlobalVariant.Instance.User = new app_user { id = "lb1", name = "孙老师", user_type = 27 };
            MyApp.NetworkContext = new AppNetwork();
        }

        /// <summary>
        /// Polls for up to 20 seconds and calls Application.DoEvents between tries, so form events
        /// and browser callbacks still run on this thread. It then asserts the condition once more,
        /// so a timeout fails the test.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Depth-first search: returns the control itself when it is a T, otherwise the first match
        /// among its children in order, or null when there is none.
        /// </summary>
        private static T Find<T>(Control c) where T : Control => c as T ?? c.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);

        private static string Local(string hw, string name) => Path.Combine(GlobalVariant.Instance.UserLearningPath, hw, name);

        private static string Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Main window → learning bags; records the script calls the form sends the page.
        /// </summary>
        private FrmLearningBags Open(FrmMain main)
        {
            // Registers this main window as the IMainViewService before the click, so the module
            // opened by the click uses it.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IMainViewService>(() => main);
            main.Show();
            main.PerformClick("moduleXuexidai");
            // The module host registered under moduleXuexidai holds the bag form as its View.
            var form = (FrmLearningBags)((HostBase)MyApp.ServiceLocator.GetInstance<IHost>("moduleXuexidai")).View;
            Assert.True(form.Visible);
            _page = Find<CefWebBrowser>(form);
            // Each renderer message carries a script line. The regex takes the single-quoted
            // argument inside the trailing ('...'); and the second replace drops every backslash
            // escape, turning {\"action\":…} into {"action":…}, before the result is parsed.
            _page.RendererMessage += m => _calls.Enqueue(JObject.Parse(Regex.Replace(Regex.Match(m.Arguments.GetString(0), @"\('(.*)'\);").Groups[1].Value, @"\\(.)", "$1")));
            return form;
        }

        private string Call(string action, params string[] args)
        {
            var message = CefProcessMessage.Create(UcCefClient.FunctionMessageName);
            var id = "m" + ++_id;
            // Same payload shape the page sends: an id, the action name and a string array of
            // arguments.
            message.Arguments.SetString(0, JsonConvert.SerializeObject(new { id, action, arguments = args }));
            Assert.True(_page.SendProcessMessageFromPage(message));
            return id;
        }

        private JObject Answer(string action, Func<JObject, bool> match = null)
        {
            JObject found = null;
            // Scans the whole queue on each try, so an older matching call satisfies the wait at
            // once. The lambda keeps the hit in found.
            Until(() => (found = _calls.FirstOrDefault(c => (string)c["action"] == action && (match == null || match(c)))) != null);
            return found;
        }

        private static string Arg(JObject call, int i = 0) => (string)call["arguments"][i];

        private JObject BagPage(string classId, string page, string subject, string scope)
        {
            var id = Call("GetLearningBagListByClassID", classId, page, subject, scope);
            // The form answers with the list JSON as the first argument and the request id as the
            // second; matching on the id keeps earlier list answers from being taken.
            return JObject.Parse(Arg(Answer("BindLearningBagListByClass", c => Arg(c, 1) == id)));
        }

        /// <summary>
        /// Page 1 with scope 1 and no class or subject gives the files in the user's own bag; only
        /// their ids are returned.
        /// </summary>
        private string[] MyBag() => BagPage("", "1", "", "1")["dataList"].Select(d => (string)d["file_id"]).ToArray();

        [Fact]
        public void HomeListsSubjectsAndClasses()
        {
            using (var main = new FrmMain())
            {
                Open(main);
                Call("Ready");
                var data = JObject.Parse(Arg(Answer("BindBaseData")));
                Assert.Equal("初三1班", (string)data["classInfo"].Single()["class_name"]);
                Func<string, string> subject = name => (string)data["subjectList"].First(s => (string)s["subjectName"] == name)["subjectID"];
                Assert.Equal("9801", subject("语文"));
                // The dictionary names 9810 思想品德, yet the form must list it as 政治. 其他 is a
                // comma-joined id list that holds 9820 but not 9803.
                Assert.Equal("9810", subject("政治"));
                Assert.Contains("9820", subject("其他").Split(','));
                Assert.DoesNotContain("9803", subject("其他").Split(','));
            }
        }

        [Fact]
        public void ChoosingAClassListsItsBags()
        {
            using (var main = new FrmMain())
            {
                Open(main);
                // Class 710001 with scope 0 must include L12, the bag with the highest send_time.
                Assert.Contains("L12", BagPage("710001", "1", "", "0")["dataList"].Select(d => (string)d["file_id"]));
            }
        }

        [Fact]
        public void FileDownloadsWithProgressPausesResumesCancelsAndIsSaved()
        {
            // 24 << 20 = 25,165,824 bytes of seeded random data, big enough that the pause below
            // lands while the .temp file is still partial.
            var bytes = new byte[24 << 20];
            new Random(5).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(_server.Folder, "f5.bin"), bytes);
            File.WriteAllBytes(Path.Combine(_server.Folder, "f7.bin"), bytes);
            using (var main = new FrmMain())
            {
                var form = Open(main);
                Call("StartTask", "/lb/f5.bin", "hw5", "L5", "讲义5", bytes.Length.ToString(), "0", "0", "");
                // The form's manager now holds the task; its transfer ID, not the file id, is what
                // the pause, resume and cancel messages take.
                var task = form.Manager.FileTaskInfList.Single(t => t.FileId == "L5");
                string tid = task.FileTransferInf.ID, file = Local("hw5", "f5.bin");
                Call("PauseTask", tid);
                // A SetState call whose text contains 停止 confirms the pause has reached the page.
                Answer("SetState", c => Arg(c).Contains("停止"));
                Until(() => task.FileTransferInf.FileTransferState == FileTransferState.Paused);
                // Bytes go to name.temp until the download finishes, so a paused file is still
                // short.
                Assert.True(new FileInfo(file + ".temp").Length < bytes.Length);

                Call("ResumeTask", tid);
                Answer("setLoadGrey", c => Arg(c) == "L5");
                // Waits for a progress call on this transfer reporting percent 1. By then the
                // .temp file must have been renamed to the final name with the full contents.
                Answer("proHandle", c => (string)JObject.Parse(Arg(c))["tid"] == tid && (double)JObject.Parse(Arg(c))["percent"] == 1);
                Assert.True(File.ReadAllBytes(file).SequenceEqual(bytes));
                Assert.False(File.Exists(file + ".temp"));
                Assert.Contains("L5", MyBag());

                Call("StartTask", "/lb/f7.bin", "hw7", "L7", "讲义7", bytes.Length.ToString(), "0", "0", "");
                // Cancel is sent at once with the new task's transfer ID; the task must leave the
                // list, and neither the final nor the .temp file may remain.
                Call("CancelTask", form.Manager.FileTaskInfList.Single(t => t.FileId == "L7").FileTransferInf.ID);
                Until(() => !form.Manager.FileTaskInfList.Any(t => t.FileId == "L7"));
                Assert.False(File.Exists(Local("hw7", "f7.bin") + ".temp") || File.Exists(Local("hw7", "f7.bin")));
                Assert.DoesNotContain("L7", MyBag());
            }
        }

        [Fact]
        public void DownloadedFileOpens()
        {
            // the shell and chmod are no Mono processes: they get the path as MONO_IOMAP stores it
            var file = Local("hw9", "open.sh");
            var unix = file.Replace('\\', '/');
            Write(file, "#!/bin/sh\necho opened > \"" + unix + ".opened\"\n");
            Process.Start("chmod", "+x \"" + unix + "\"").WaitForExit();
            using (var main = new FrmMain())
            {
                Open(main);
                Call("OpenFile", "hw9", "/lb/open.sh", "0");
                Until(() => File.Exists(file + ".opened"));
            }
        }

        [Fact]
        public void MyFileIsDeleted()
        {
            // The file already exists locally with one byte, so StartTask with size 1 adds L3 to
            // the user's bag, as MyBag confirms.
            var file = Write(Local("hw3", "f3.bin"), "3");
            using (var main = new FrmMain())
            {
                Open(main);
                Call("StartTask", "/lb/f3.bin", "hw3", "L3", "讲义3", "1", "0", "1", "");
                Assert.Contains("L3", MyBag());
                Call("DeleteMyFile", "L3", "hw3", "/lb/f3.bin");
                Assert.False(File.Exists(file));
                Assert.DoesNotContain("L3", MyBag());
            }
        }

        [Fact]
        public void DeleteLeavesFilesOutsideTheBagAndFilesTheServerDidNotDelete()
        {
            // Lies one directory above UserLearningPath; deleting with folder ".." must drop the
            // bag entry but leave this file.
            var outside = Write(Path.GetFullPath(Path.Combine(GlobalVariant.Instance.UserLearningPath, "..", "f4.bin")), "4");
            var kept = Write(Local("hw6", "f6.bin"), "6");
            using (var main = new FrmMain())
            {
                Open(main);
                Call("StartTask", "/lb/f4.bin", "hw4", "L4", "讲义4", "1", "0", "1", "");
                Call("DeleteMyFile", "L4", "..", "/lb/f4.bin");
                Assert.DoesNotContain("L4", MyBag());
                Assert.True(File.Exists(outside));
                // L6 was never started in this test, so deleting it must leave its local file in
                // place.
                Call("DeleteMyFile", "L6", "hw6", "/lb/f6.bin");
                Assert.True(File.Exists(kept));
            }
        }

        [Fact]
        public void LocalFileListShowsTheFilesButNotTempFiles()
        {
            Write(Local("hw8", "a.doc"), "a");
            // A .temp suffix marks a partial download, so the listing must skip this file.
            Write(Local("hw8", "b.doc.temp"), "b");
            using (var main = new FrmMain())
            {
                Open(main);
                Call("SetFileList");
                // The answer's first argument is a JSON array of file paths.
                var files = JArray.Parse(Arg(Answer("SetFileList"))).Select(f => (string)f).ToList();
                Assert.Contains(files, f => f.EndsWith("a.doc"));
                Assert.DoesNotContain(files, f => f.EndsWith(".temp"));
            }
        }
    }
}
