/*
 * Tests for sign-in, sign-out, network-state reporting and module opening in the main window, run
 * against the local server that PlatformServerFixture starts. Every test goes through the app's
 * own view models, forms and static globals such as GlobalVariant.Instance and MyApp. Because that
 * state is shared, the fixture's assembly attribute turns off parallel test runs. The constructor
 * reseeds the accounts and resets the system config before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Core.Models;
using DorlaTo.Core.View;
using DorlaTo.Core.VModel;
using DorlaTo.DataAccess;
using DorlaTo.Define;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.ICore;
using DorlaTo.Common.ICore;
using DorlaTo.Start;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Sign-in, sign-out, network state and the main window, through the classes the start
    /// (TeacherApp) joins, against the server stand-in.
    /// </summary>
    public class StartTests : IClassFixture<PlatformServerFixture>
    {
        private readonly PlatformServerFixture _server;

        public StartTests(PlatformServerFixture server)
        {
            _server = server;
            // t2's deadline is ten days ahead, which is what makes the expiry test see DeadStatus
            // 1. t1's far-off deadline gives 0.
            var soon = DateTime.Now.AddDays(10).ToString("s");
            // xUnit creates a new test-class instance for every test, so this seeding runs before
            // each one. Start only forwards the data once the server has started.
            server.Start("{\"accounts\":[" +
                "{\"account\":\"t1\",\"password\":\"p1\",\"user_id\":\"501\",\"user_type\":27,\"deadline_end_date\":\"2099-01-01T00:00:00\"}," +
                "{\"account\":\"t2\",\"password\":\"p2\",\"user_id\":\"502\",\"user_type\":27,\"deadline_end_date\":\"" + soon + "\"}]}");
            // The app is built once per process, and later tests reuse the existing MyApp
            // instance.
            if (MyApp.Instance == null)
            {
                new TeacherApp();
            }
            // Replacing the config with the one from GetDefaultSystemConfig keeps values such as
            // LastLoginUserAccount from carrying over between tests.
            GlobalVariant.Instance.SystemConfig = DaoFactory.CreateUserConfigDao(RepositoryType.Database).GetDefaultSystemConfig();
        }

        /// <summary>
        /// Runs the view model's login command and waits for its result.
        /// </summary>
        private static LoginViewModel SignIn(string account, string password, bool auto = false)
        {
            // The auto flag sets both Auto and RemberPassword, so an automatic sign-in also keeps
            // the password that the window-opening test relies on.
            var vm = new LoginViewModel { Account = account, Password = password, Auto = auto, RemberPassword = auto };
            var done = new ManualResetEventSlim();
            // Logined fires for refused sign-ins too, which is why the refusal tests can read
            // ErrorMessage after waiting.
            vm.Logined += result => done.Set();
            vm.loginClick.Execute(new CommandContext(null, null));
            // The twenty-second limit bounds a hung request, so a timeout fails the test instead
            // of blocking the run.
            Assert.True(done.Wait(20000));
            return vm;
        }

        [Fact]
        public void GoodAccountSignsInIsSavedAndGetsFolders()
        {
            var vm = SignIn("t1", "p1");
            Assert.True(string.IsNullOrEmpty(vm.ErrorMessage), vm.ErrorMessage);
            Assert.Equal(0, vm.LoginUser.DeadStatus);
            // The signed-in user is saved to the local repository with the server's user_id, 501.
            Assert.True(vm.Repository.TryGetUser(u => u.account == "t1", out var saved));
            Assert.Equal("501", saved.id);
            Assert.True(Directory.Exists(GlobalVariant.Instance.UserBookDir));
            Assert.Equal("t1", GlobalVariant.Instance.SystemConfig.LastLoginUserAccount);
        }

        [Fact]
        public void WrongPasswordUnknownAccountAndEmptyFieldsAreRefused()
        {
            // Each refusal case gets its own sign-in: wrong password, unknown account, an account
            // of only whitespace and an empty password. Each one checks the view model's exact
            // message.
            Assert.Equal("密码错误，请重新输入", SignIn("t1", "bad").ErrorMessage);
            Assert.Equal("账号不存在", SignIn("nobody", "x").ErrorMessage);
            Assert.Equal("请输入帐号", SignIn(" ", "x").ErrorMessage);
            Assert.Equal("请输入密码", SignIn("t1", "").ErrorMessage);
        }

        [Fact]
        public void AccountWithinFifteenDaysOfExpiryIsWarned()
        {
            var vm = SignIn("t2", "p2");
            Assert.True(string.IsNullOrEmpty(vm.ErrorMessage), vm.ErrorMessage);
            // DeadStatus 1 is the near-expiry state, while t1 gets 0.
            Assert.Equal(1, vm.LoginUser.DeadStatus);
        }

        [Fact]
        public void AutoLoginSignsInTheLastUserWhenTheWindowOpens()
        {
            SignIn("t1", "p1", true);
            // With the current user cleared, only the auto sign-in started by the window can set
            // it again.
            GlobalVariant.Instance.User = null;
            // the splash a sign-in shows is taken as already there: under Mono its second UI thread stalls other tests' windows
            typeof(Splash).GetField("_thread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Thread.CurrentThread);
            // Setting _ready in advance lets the sign-in go ahead without waiting for a splash
            // thread.
            typeof(Splash).GetField("_ready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ManualResetEvent(true));
            using (var login = new FrmLoginView(new LoginViewModel()))
            {
                login.Show();
                // No message loop runs here, so messages are pumped by hand until the form's
                // DialogResult is OK or twenty seconds pass.
                for (var watch = System.Diagnostics.Stopwatch.StartNew(); login.DialogResult != DialogResult.OK && watch.ElapsedMilliseconds < 20000; Thread.Sleep(20)) Application.DoEvents();
                Assert.Equal("501", GlobalVariant.Instance.User?.id);
            }
        }

        [Fact]
        public void BranchSignInGoesThroughItsOAuthServer()
        {
            // These OAuth accounts are seeded on top of the regular ones. The expected id 501
            // belongs to t1 in the regular list, not to this uid.
            _server.Start("{\"caldarioAccounts\":[{\"username\":\"t1\",\"password\":\"p1\",\"uid\":\"c501\",\"name\":\"t1\",\"roleId\":\"3\"}]}");
            var project = GlobalVariant.Instance.ProductProject;
            var branch = project.GetType().GetProperty("BranchType");
            var was = branch.GetValue(project);
            // BranchType is changed through reflection and restored in the finally block, so other
            // tests keep the original branch.
            branch.SetValue(project, BranchType.beldevio);
            try
            {
                var refused = SignIn("t1", "bad");
                // A refused OAuth sign-in leaves LoginUser null and sets a non-empty message.
                Assert.True(refused.LoginUser == null && refused.ErrorMessage.Length > 0);
                var vm = SignIn("t1", "p1");
                Assert.True(string.IsNullOrEmpty(vm.ErrorMessage), vm.ErrorMessage);
                Assert.Equal("501", vm.LoginUser.id);
            }
            finally
            {
                branch.SetValue(project, was);
            }
        }

        [Fact]
        public void SignOutEndsTheServerSession()
        {
            SignIn("t1", "p1");
            // The CASTGC cookie carries the session ticket. It appears in the server's data file
            // while the session lasts and must be gone after sign-out.
            var ticket = WebClient.GetCasCook("CASTGC");
            Assert.Contains(ticket, File.ReadAllText(_server.DataFile));
            ServerAuth.SendLogoOut();
            Assert.DoesNotContain(ticket, File.ReadAllText(_server.DataFile));
        }

        private class MainViewProbe : IMainViewService
        {
            /// <summary>
            /// Records each SetNetWorkState value in call order; the other members do nothing.
            /// </summary>
            public readonly List<int> States = new List<int>();
            public void SetNetWorkState(int online) => States.Add(online);
            public void PerformClick(string name) { }
            public void CloseModuleView(System.Windows.Forms.Form view) { }
            public void FuLLForm(System.Windows.Forms.Form view, bool fullScreen) { }
            public event Func<System.Windows.Forms.Form, System.Windows.Forms.Form, bool> HostChanging;
        }

        [Fact]
        public void NetworkStateFollowsTheServer()
        {
            var probe = new MainViewProbe();
            MyApp.NetworkContext = new AppNetwork { MainView = probe };
            try
            {
                // Nothing listens on port 1 of localhost, so this request fails and the state must
                // switch to offline.
                new WebClient("http://127.0.0.1:1/").Execute<JObject>(WebRequest.Create("", "student/registered/agreement.html", Method.POST));
                Assert.Equal(NetworkStatFlag.Offline, MyApp.NetworkContext.CurrentNetworkState);
                new WebClient(_server.Url).Execute<JObject>(WebRequest.Create("time_getServerTime", "appRequest", Method.POST));
                Assert.Equal(NetworkStatFlag.Online, MyApp.NetworkContext.CurrentNetworkState);
                // Exactly one report per change is expected: disconnection first, then connection.
                Assert.Equal(new[] { NetworkState.DisConnection, NetworkState.Connectioned }, probe.States);
            }
            finally
            {
                // Clearing NetworkContext stops later tests' requests from reporting to this
                // probe.
                MyApp.NetworkContext = null;
            }
        }

        private class ProbeView : FrmViewBase
        {
            public object Params;
            public override void SetParams(object param) => Params = param;
        }

        private class ProbeModule : HostBase
        {
            private ProbeView _view;
            public override string Name => "moduleProbe";
            /// <summary>
            /// The same view is returned until it is disposed, so repeated PerformClick calls reach
            /// one ProbeView instance.
            /// </summary>
            protected override FrmViewBase GetFormView() => _view == null || _view.IsDisposed ? _view = new ProbeView() : _view;
        }

        [Fact]
        public void PerformClickOpensTheRegisteredModuleWithItsParameters()
        {
            var module = new ProbeModule();
            // The module is registered under its Name, which is how PerformClick finds it by that
            // string.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => module, module.Name);
            using (var main = new FrmMain())
            {
                main.Show();
                // The text after "?" is what reaches SetParams, here "bookId=7".
                main.PerformClick("moduleProbe?bookId=7");
                var view = (ProbeView)module.View;
                Assert.True(view.Visible);
                // TopLevel false means the view is embedded in the main window rather than opened
                // as its own window.
                Assert.False(view.TopLevel);
                Assert.Equal("bookId=7", view.Params);
                Assert.True(module.ViewExist);
                // without parameters the view gets an empty one; the reader opens only with a book, so it has no button
                main.PerformClick("moduleProbe");
                Assert.Equal("", view.Params);
                // Collects the text of every button in the main form's flow panels to see which
                // modules got a button.
                var buttons = main.Controls.OfType<System.Windows.Forms.FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<System.Windows.Forms.Button>()).Select(b => b.Text).ToList();
                Assert.Contains("moduleProbe", buttons);
                Assert.NotNull(MyApp.ServiceLocator.GetInstance<IHost>("moduleReader"));
                Assert.DoesNotContain("moduleReader", buttons);
            }
            // Removes the probe module's builder so that later tests cannot resolve moduleProbe.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().RemoveBuidler<IHost>(module.Name);
        }
    }
}
