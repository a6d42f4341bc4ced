/*
 * Drives the class space, personal centre and classroom modules end to end against the shared
 * server fixture. The constructor starts the fixture once, with one teacher account, three classes
 * and two memberships for that teacher. It then signs in through the login view model for every
 * test and waits for the result. Each test builds its own main window with NewMain, which sends
 * posted callbacks to that window's thread until the window is disposed. OpenClassSpace and
 * OpenClassRoom click a module and then wait with Until. Class pages are fetched over HTTP, and
 * RunPage replays their window.external call. Classroom property requests and UDP broadcasts are
 * sent to the program directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Core.VModel;
using DorlaTo.DataAccess;
using DorlaTo.ModelService;
using DorlaTo.PersonalCenter;
using DorlaTo.PersonalCenter.View;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.ICore;
using DorlaTo.Start;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Personal centre, class space and classroom through the modules TeacherApp registers. The
    /// test plays the class pages' script: it fetches a page and calls its window.external.
    /// </summary>
    public class PersonalCenterTests : IClassFixture<PlatformServerFixture>
    {
        private static TeacherApp _app;
        /// <summary>
        /// Static because the broadcast receiver is started only once for all tests.
        /// </summary>
        private static bool _listening;

        public PersonalCenterTests(PlatformServerFixture server)
        {
            if (_app == null)
            {
                // Account pc1 (user 601) created 700001 and has joined 700001 and 700002. Class
                // 700003 has another creator and is joined later by a test.
                server.Start("{\"accounts\":[{\"account\":\"pc1\",\"password\":\"p\",\"user_id\":\"601\",\"name\":\"赵老师\",\"user_type\":27," +
                    "\"org_name\":\"一中\",\"deadline_end_date\":\"2099-01-01T00:00:00\"}]," +
                    "\"classes\":[{\"class_num\":\"700001\",\"class_name\":\"初一1班\",\"s_creator_id\":\"601\"}," +
                    "{\"class_num\":\"700002\",\"class_name\":\"初一2班\",\"s_creator_id\":\"999\"},{\"class_num\":\"700003\",\"class_name\":\"初二3班\",\"s_creator_id\":\"999\"}]," +
                    "\"classJoins\":[{\"class_num\":\"700001\",\"userId\":\"601\"},{\"class_num\":\"700002\",\"userId\":\"601\"}]}");
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
                _app = new TeacherApp();
            }
            MyApp.NetworkContext = new AppNetwork();
            // Resets the system configuration to its defaults before every sign-in.
            GlobalVariant.Instance.SystemConfig = DaoFactory.CreateUserConfigDao(RepositoryType.Database).GetDefaultSystemConfig();
            var vm = new LoginViewModel { Account = "pc1", Password = "p" };
            var done = new ManualResetEventSlim();
            // Signals the event when sign-in finishes; the wait below gives up after 20 seconds.
            vm.Logined += result => done.Set();
            vm.loginClick.Execute(new CommandContext(null, null));
            Assert.True(done.Wait(20000));
            // An empty ErrorMessage means the sign-in succeeded; otherwise its text becomes the
            // failure message.
            Assert.True(string.IsNullOrEmpty(vm.ErrorMessage), vm.ErrorMessage);
        }

        private static HostBase Host(string name) => (HostBase)MyApp.ServiceLocator.GetInstance<IHost>(name);

        private static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Pumps messages every 20 ms for up to 10 seconds, then asserts so that a timeout
            // fails the test.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Opens the class space module and waits until its navigation shows the first class.
        /// </summary>
        private static UCNavigateTeacher OpenClassSpace(FrmMain main)
        {
            main.PerformClick("moduleClassSpace");
            // The navigation control sets SelectClassNum once its class list has loaded, so the
            // test waits for that.
            var nav = (UCNavigateTeacher)((FrmClassSpace)Host("moduleClassSpace").View).ClassRoom.ucNavigate;
            Until(() => nav.SelectClassNum != null);
            return nav;
        }

        /// <summary>
        /// Fetches a class page with the session cookie and runs its window.external.AddClass.
        /// </summary>
        private static string RunPage(object external, string page)
        {
            var client = new System.Net.WebClient { Encoding = Encoding.UTF8 };
            // Sends the CAS ticket-granting cookie of the signed-in session, so the server answers
            // as this teacher.
            client.Headers.Add(HttpRequestHeader.Cookie, "CASTGC=" + global::DorlaTo.Platform.Core.App.WebClient.GetCasCook("CASTGC"));
            var html = client.DownloadString(global::DorlaTo.Platform.Core.App.WebClient.MainboUri + page);
            // Finds the first window.external.AddClass("a","b") call in the page. The non-greedy
            // groups stop at their own closing quotes.
            var call = Regex.Match(html, "window\\.external\\.AddClass\\(\"(.*?)\",\"(.*?)\"\\)");
            if (call.Success)
            {
                // Calls AddClass by reflection, as the browser would, so any script object with
                // that method works. A page without such a call is only returned.
                external.GetType().GetMethod("AddClass").Invoke(external, new object[] { call.Groups[1].Value, call.Groups[2].Value });
            }
            return html;
        }

        /// <summary>
        /// Class numbers of teacher 601, in the order the server lists them.
        /// </summary>
        private static string[] MyClasses() =>
            new ClassSpaceSvrManager().GetJoinClassNameAndNumResult("601").result.Select(c => c.class_num).ToArray();

        /// <summary>
        /// Mono posts every WindowsFormsSynchronizationContext to one control, made by the first thread
        /// to build a window (the test thread that started the program, maybe ended by now), so
        /// BackgroundWorker completions would never arrive; while a main window is open they go to its thread.
        /// </summary>
        private sealed class MainWindowContext : SynchronizationContext
        {
            private readonly Control _main;

            public MainWindowContext(Control main) => _main = main;

            /// <summary>
            /// Only Post is redirected, and Send keeps the base behaviour. BeginInvoke queues the
            /// callback on the main window's thread, which the Until loops pump.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _main.BeginInvoke(d, new[] { state });
        }

        internal static FrmMain NewMain()
        {
            var main = new FrmMain();
            // Registers this window as the main view service, so modules resolve the current
            // test's window.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IMainViewService>(() => main);
            main.Show();
            var before = SynchronizationContext.Current;
            // With AutoInstall off, creating controls no longer installs a Windows Forms context
            // over the one set next.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new MainWindowContext(main));
            // Restores the previous context and AutoInstall when the window is disposed, so the
            // next test starts from the same state.
            main.Disposed += (s, e) =>
            {
                SynchronizationContext.SetSynchronizationContext(before);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            };
            return main;
        }

        [Fact]
        public void HeadPictureInClassSpaceOpensThePersonalCentre()
        {
            using (var main = NewMain())
            {
                var nav = OpenClassSpace(main);
                var head = nav.Controls.Find("pbxUserHead", true).Single();
                // OnClick is protected, so it is invoked by reflection to raise Click on the
                // picture box the way a user's click would.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(head, new object[] { EventArgs.Empty });
                var view = Host("modulePersonal").View;
                Assert.IsType<FrmNewPerson>(view);
                Assert.True(view.Visible);
                // Opening the personal centre must hide the class space window.
                Assert.False(Host("moduleClassSpace").View.Visible);
            }
        }

        [Fact]
        public void ClassSpaceListsMyClassesAndOpensTheFirst()
        {
            using (var main = NewMain())
            {
                var nav = OpenClassSpace(main);
                Assert.Equal("700001", nav.SelectClassNum);
                Assert.Equal("初一1班", nav.SelectClassName);
                // Take(2) because another test adds classes on the same server.
                Assert.Equal(new[] { "700001", "700002" }, MyClasses().Take(2));
                Assert.IsType<ScriptManager>(nav.WebBrowser1.ObjectForScripting);
            }
        }

        [Fact]
        public void CreatedAndJoinedClassesAreListedAndOpened()
        {
            using (var main = NewMain())
            {
                var nav = OpenClassSpace(main);
                nav.SetParams("createclass");
                // The page must show the teacher's organisation name from the account data.
                var page = RunPage(nav.WebBrowser1.ObjectForScripting, "class/getOrgName.do");
                Assert.Contains("一中", page);
                // The creation page's AddClass call must create a class owned by 601 and select it
                // in the navigation.
                RunPage(nav.WebBrowser1.ObjectForScripting, "class/createClass.do?className=" + Uri.EscapeDataString("初三新班"));
                var created = new ClassSpaceSvrManager().GetJoinClassNameAndNumResult("601").result.Single(c => c.class_name == "初三新班");
                Assert.Equal("601", created.s_creator_id);
                Assert.Equal(created.class_num, nav.SelectClassNum);

                nav.SetParams("joinclass");
                // Searching the grade name lists 700003 with its join link while the teacher is
                // not yet a member.
                Assert.Contains("joinClass.do?classNum=700003", RunPage(nav.WebBrowser1.ObjectForScripting, "class/searchClass.do?keyword=" + Uri.EscapeDataString("初二")));
                Assert.DoesNotContain("700003", MyClasses());
                RunPage(nav.WebBrowser1.ObjectForScripting, "class/joinClass.do?classNum=700003");
                Assert.Contains("700003", MyClasses());
                Assert.Equal("700003", nav.SelectClassNum);
            }
        }

        [Fact]
        public void ClassMenuOpensSharingQuestionsAndNoticesOfTheCurrentClass()
        {
            using (var main = NewMain())
            {
                var nav = OpenClassSpace(main);
                Func<string, ButtonEx> button = n => (ButtonEx)nav.Controls.Find(n, true).Single();
                foreach (var name in new[] { "btnClassShares", "btnClassNote", "btnclassQU" })
                {
                    // Keeps the script object from before the click, because each menu page must
                    // get a new one.
                    var before = nav.WebBrowser1.ObjectForScripting;
                    button(name).PerformClick();
                    Assert.True(button(name).Selected);
                    Assert.Equal("700001", nav.SelectClassNum);
                    // A page was opened: a fresh script object, and only this menu item selected.
                    Assert.NotSame(before, nav.WebBrowser1.ObjectForScripting);
                    Assert.Single(new[] { "btnClassShares", "btnclassQU", "btnClassNote", "btnClassmanage" }, n => button(n).Selected);
                }
            }
        }

        /// <summary>
        /// Sends a property request as the page would, with the property name in argument 1, and
        /// returns argument 2 of the reply. The handler is removed right after the send, so a reply
        /// that arrives later is not counted.
        /// </summary>
        private static string AskProperty(CefWebBrowser browser, string name)
        {
            string answer = null;
            Action<CefProcessMessage> page = m => answer = m.Arguments.GetString(2);
            browser.RendererMessage += page;
            var message = CefProcessMessage.Create("dorlato_getProperty");
            message.Arguments.SetString(0, "");
            message.Arguments.SetString(1, name);
            Assert.True(browser.SendProcessMessageFromPage(message));
            browser.RendererMessage -= page;
            return answer;
        }

        private static CefWebBrowser OpenClassRoom(FrmMain main)
        {
            // Refreshes the class cache before opening, so the page's class list matches what the
            // server returns.
            ClassSpaceSvrManager.UpdateCache();
            main.PerformClick("moduleClassRoom");
            var view = Host("moduleClassRoom").View;
            // Waits until one of the view's browsers exists; Single then requires that the view
            // holds exactly one.
            Until(() => view.Controls.OfType<CefWebBrowser>().Any(b => b.Browser != null));
            return view.Controls.OfType<CefWebBrowser>().Single();
        }

        [Fact]
        public void ClassroomSettingsPageGetsItsProperties()
        {
            using (var main = NewMain())
            {
                var browser = OpenClassRoom(main);
                Assert.EndsWith("tool/ClassRoom/settings.html#autoCommit=true", browser.Address);
                // gids lists every class of teacher 601 in server order, separated by commas.
                Assert.Equal("uid=601&displayName=赵老师&sex=m&role=teacher&gids=" + string.Join(",", MyClasses()), AskProperty(browser, "loginQueryString"));
                Assert.StartsWith("[{\"id\":\"700001\",\"displayName\":\"初一1班\"},{\"id\":\"700002\"", AskProperty(browser, "classList"));
                // An unknown property gets a null answer.
                Assert.Null(AskProperty(browser, "unknown"));
            }
        }

        /// <summary>
        /// Finds the lock window by a label containing the lock-screen text; the result is null
        /// while no such window is open.
        /// </summary>
        private static Form LockScreen() => Application.OpenForms.Cast<Form>()
            .FirstOrDefault(f => f.Controls.OfType<Label>().Any(l => l.Text.Contains("锁屏")));

        [Fact]
        public void ClassroomBroadcastSetsTheHostAndLocksAndUnlocksTheScreen()
        {
            // UDP socket on a free loopback port that plays the teacher's machine sending
            // broadcasts.
            using (var main = NewMain())
            using (var teacher = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var browser = OpenClassRoom(main);
                // The receiver is static state, so it is started only once for the whole class.
                if (!_listening)
                {
                    ClassSpaceSvrManager.StartReceiveBroadcast();
                    _listening = true;
                }
                var port = ((IPEndPoint)teacher.Client.LocalEndPoint).Port;
                Action<string, bool> send = (group, locked) =>
                {
                    // Broadcast JSON with the teacher, the target class as group, the start time
                    // in ticks and the lock flag, sent to loopback port 43001.
                    var data = Encoding.UTF8.GetBytes("{\"teacher\":\"t\",\"group\":\"" + group + "\",\"startTime\":" + DateTime.Now.Ticks + ",\"isLocked\":" + (locked ? "true" : "false") + "}");
                    teacher.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, 43001));
                };

                // The teacher does not belong to this group, so after half a second no classroom
                // host may be set.
                send("notmine", true);
                Thread.Sleep(500);
                Assert.Null(ClassSpaceSvrManager.GetCurrentClassRoomHost());

                send("700001", true);
                Until(() => "127.0.0.1" == AskProperty(browser, "currentClassRoomHost"));
                Until(() => LockScreen() != null && LockScreen().Visible);
                var screen = LockScreen();

                // The same class with isLocked false must unlock and hide the same lock window.
                send("700001", false);
                Until(() => !ClassSpaceSvrManager.IsCurrentClassLocked());
                Until(() => !screen.Visible);
            }
        }
    }
}
