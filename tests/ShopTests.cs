/*
 * Runs the shop, as the teacher app opens it, against a local platform server seeded once with
 * dictionaries and commodities. The constructor seeds the server and builds the app only on first
 * use, because both are static, then resets the signed-in user, the network context and the
 * dictionary list before every test. Each test opens a main window, triggers the shop through it
 * and waits with Pump on a condition over the control tree. The tests check filtering, paging, the
 * empty result, package-dependent tabs, the book detail, browsing history, window stacking and
 * download to the shelf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using DorlaTo.Shop;
using DorlaTo.Shop.Control;
using DorlaTo.Shop.Controls;
using DorlaTo.Shop.View;
using DorlaTo.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>The shop (DorlaTo.Shop) as TeacherApp joins it, against the server stand-in.</summary>
    public class ShopTests : IClassFixture<PlatformServerFixture>
    {
        /// <summary>
        /// Static, so one app and one seeded server serve every test in the class; the null check
        /// makes the constructor's seeding run only once.
        /// </summary>
        private static TeacherApp _app;
        private readonly PlatformServerFixture _server;

        public ShopTests(PlatformServerFixture server)
        {
            // xUnit builds a new instance per test, so this constructor body runs before each
            // test, while the seeding block below runs only for the first one.
            _server = server;
            if (_app == null)
            {
                // Each space-separated entry is "id:parent:name" and becomes a dictionary row
                // whose order equals its id; a parent of 0 marks a root, so grade 8311 hangs under
                // level 8301, which hangs under root 8300.
                var dics = new JArray(("8000:0:学科 8001:8000:数学 8002:8000:语文 8100:0:出版社 8101:8100:人教社 8102:8100:北师大 8200:0:微课网年级 8201:8200:七年级微课 " +
                    "8300:0:学段 8301:8300:初中 8311:8301:七年级 8312:8301:八年级 8400:0:电子教辅 470:8400:数学动画 904:8400:习题集").Split(' ').Select(d => d.Split(':'))
                    .Select(d => new JObject { { "dicID", int.Parse(d[0]) }, { "parentId", int.Parse(d[1]) }, { "dicName", d[2] }, { "dicOrderBy", int.Parse(d[0]) } }));
                // DL1 is the only commodity with an entity id and a file name, so the download
                // test can find its package on the server as dl1.ucb.
                var shop = new JArray(Com("DL1", "下载用书", 1, "8312"));
                shop[0]["ID_ENTITY"] = "E-DL1";
                shop[0]["filename"] = "dl1.ucb";
                // Twenty-five grade-8311 books, five more than one page of twenty, so the paging
                // test gets a full first page and five on the second.
                for (int i = 1; i <= 25; i++)
                {
                    shop.Add(Com("M" + i, "数学七年级第" + i + "册", 1, "8311"));
                }
                shop.Add(Com("D1", "详情用书", 1, "8312"));
                // D1 names D2, D3 and T1 as related; the detail test expects only the two
                // textbooks among the related items.
                shop.Last["relation_com_id"] = "D2,D3,T1";
                // T1 and T2 are type 24 with content types 470 and 904, which the tass test
                // expects to be hidden or shown according to the user's packages.
                foreach (var c in new[] { Com("D2", "相关教材甲", 1, "8312"), Com("D3", "相关教材乙", 1, "8312"), Com("T1", "相关教辅", 24, "8312", 470), Com("T2", "习题集一", 24, "8311", 904) })
                {
                    shop.Add(c);
                }
                // The whole seed goes to the server as one JSON document before the app is
                // created.
                server.Start(new JObject { { "dicVersion", 8000 }, { "dics", dics }, { "commodities", shop } }.ToString());
                _app = new TeacherApp();
            }
            // Tests that need separate history or shelf state overwrite the id with a unique one;
            // this resets it to the default user.
            GlobalVariant.Instance.User = new app_user { id = "8101", org_id = "900", user_type = 27 };
            MyApp.NetworkContext = new AppNetwork();
            // Reloads the dictionary list after the user and network context are set, so each
            // test's shop sees the seeded dictionaries.
            new global::DorlaTo.ModelService.ServerDataService.Dic_SvrManager().GetDic_SvrList();
        }

        /// <summary>
        /// Publisher and subject follow the grade: 8311 gives 8101 and 8001, and any other grade
        /// gives 8102 and 8002, so all M books share one publisher and subject, and the D books
        /// share the others.
        /// </summary>
        private static JObject Com(string id, string name, int type, string grade, int content = 0) => new JObject
        {
            { "com_id", id }, { "com_name", name }, { "com_type", type }, { "com_type_name", type == 24 ? "电子教辅" : "电子教材" }, { "grade_level_id", grade },
            { "publisher_id", grade == "8311" ? "8101" : "8102" }, { "subject_id", grade == "8311" ? "8001" : "8002" }, { "content_type", content }, { "price", 0 }
        };

        /// <summary>
        /// Depth-first walk over the whole control tree, each parent listed before its children;
        /// the root itself is left out.
        /// </summary>
        private static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private static void Pump(Func<bool> done)
        {
            // Pumps the message queue every 20 ms for up to 30 seconds. The final assert re-checks
            // the condition, so a timeout fails the test instead of letting it run on.
            for (var end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
            Assert.True(done());
        }

        /// <summary>A main window whose thread gets the completions (see PersonalCenterTests).</summary>
        private static FrmMain NewMain() => PersonalCenterTests.NewMain();

        /// <summary>Opens the shop from the main window as the shelf's link does (its own button without a type).</summary>
        private static FrmCommidityInfoView OpenShop(FrmMain main, string type)
        {
            // The shelf's link passes the tab as a query; a null type clicks the plain module
            // button.
            main.PerformClick(type == null ? "moduleShop" : "moduleShop?type=" + type);
            var view = MyApp.ServiceLocator.GetInstance<ShopFactory>("ShopFactory").GetShopView();
            // Waits until the first search has finished, meaning either books are listed or the
            // single empty panel is shown.
            Pump(() => All(view).OfType<FrmCommidityInfoView>().Any(i => Items(i).Any() || All(i).OfType<EmptyItemPanel>().Single().Visible));
            return All(view).OfType<FrmCommidityInfoView>().Single();
        }

        /// <summary>
        /// Reads the shown titles from each book item's title label, in control order.
        /// </summary>
        private static List<string> Items(Control info) => All(info).OfType<BookItem>().Select(b => All(b).Single(c => c.Name == "titleLbl").Text).ToList();

        private static List<string> Labels(Control info) => All(info).OfType<ListLabel>().Select(l => l.Text).ToList();

        /// <summary>
        /// Selecting a filter label starts a new search; First picks the earliest label when
        /// several share the text.
        /// </summary>
        private static void Choose(Control info, string label) => All(info).OfType<ListLabel>().First(l => l.Text == label).Selected = true;

        private static T Named<T>(Control info, string name) where T : Control => All(info).OfType<T>().Single(c => c.Name == name);

        [Fact]
        public void ShopOpensOnTheNamedTabWithTheDictionaries()
        {
            using (var main = NewMain())
            {
                var info = OpenShop(main, "tass");
                Assert.True(Named<TwoTypeButton>(info, "tassBtn").Selected);
                Assert.False(Named<TwoTypeButton>(info, "bookBtn").Selected);
                Assert.Subset(new HashSet<string>(Labels(info)), new HashSet<string> { "七年级", "八年级", "人教社", "北师大", "数学", "语文" });
                // The module host and the shop factory must hand out the same view instance.
                Assert.Same(((HostBase)MyApp.ServiceLocator.GetInstance<IHost>("moduleShop")).View, MyApp.ServiceLocator.GetInstance<ShopFactory>("ShopFactory").GetShopView());
            }
            using (var main = NewMain())
            {
                // the video tab filters by the video lesson grades
                var info = OpenShop(main, "video");
                // The grade labels come from the 8200 tree on this tab, so the 8300 grades are
                // missing.
                Assert.Contains("七年级微课", Labels(info));
                Assert.DoesNotContain("八年级", Labels(info));
            }
        }

        [Fact]
        public void SearchByFiltersAndKeywordListsTwentyAPageAndPagesOn()
        {
            using (var main = NewMain())
            {
                var info = OpenShop(main, null);
                Choose(info, "七年级");
                // Only the 25 M books have grade 8311, so the first page holds twenty of them.
                Pump(() => Items(info).Count == 20 && Items(info).All(n => n.StartsWith("数学七年级")));
                Named<ButtonEx>(info, "nextpageBtn").PerformClick();
                // The second page holds the remaining five (25 − 20).
                Pump(() => Items(info).Count == 5);
                Assert.Equal(2, All(info).OfType<TurnPage>().Single().CurrentIndex);
                // Setting the text alone does not search. The keyword takes effect when the
                // publisher label below is chosen.
                Named<TextBox>(info, "keywordTxt").Text = "第1";
                // the clear button, shown with the text, lies left of the search button, not over it
                Assert.True(Named<PictureBox>(info, "clearBtn").Visible && Named<PictureBox>(info, "clearBtn").Right <= Named<PictureBox>(info, "searchBtn").Left);
                Choose(info, "人教社");
                // The keyword matches 第1 and 第10 to 第19, which makes 11 books, and all M books
                // have publisher 8101.
                Pump(() => Items(info).Count == 11);
                // Titles come back in string order, so 第10 follows 第1.
                Assert.Equal(new[] { "数学七年级第1册", "数学七年级第10册" }, Items(info).Take(2));
            }
        }

        [Fact]
        public void SearchWithoutResultShowsTheEmptyPanel()
        {
            using (var main = NewMain())
            {
                var info = OpenShop(main, "book");
                Named<TextBox>(info, "keywordTxt").Text = "没有这本书";
                Choose(info, "八年级");
                // No title matches the keyword, so the empty panel replaces the list.
                Pump(() => All(info).OfType<EmptyItemPanel>().Single().Visible);
                Assert.Empty(Items(info));
                Assert.False(All(info).OfType<BookListPanel>().Single().Visible);
            }
        }

        [Fact]
        public void TassTypesAndMultimediaTabFollowTheRentedPackages()
        {
            using (var main = NewMain())
            {
                var info = OpenShop(main, "tass");
                // User 8101 has no packages on the server, so of the two content types only the
                // one under 904 is offered, and T1 (content 470) is not listed.
                Assert.Contains("习题集", Labels(info));
                Assert.Empty(Labels(info).Intersect(new[] { "数学动画", "全部类型" }));
                Assert.DoesNotContain("相关教辅", Items(info));
                Assert.False(Named<TwoTypeButton>(info, "Mbookbtn").Visible);
            }
            GlobalVariant.Instance.User.id = "8102";
            // Gives user 8102 packages for content 470 and type 2; the server keeps this seed for
            // later tests in the process.
            PlatformServer.Program.Seed(JObject.Parse("{'shopPackages':[{'userID':'8102','COM_TYPE':470},{'userID':'8102','COM_TYPE':2}]}"));
            using (var main = NewMain())
            {
                var info = OpenShop(main, "tass");
                Assert.Subset(new HashSet<string>(Labels(info)), new HashSet<string> { "全部类型", "数学动画", "习题集" });
                // With the 470 package, T1 is listed before T2.
                Assert.Equal(new[] { "相关教辅", "习题集一" }, Items(info));
                Assert.True(Named<TwoTypeButton>(info, "Mbookbtn").Visible);
            }
        }

        [Fact]
        public void BookDetailShowsRelatedBooksByTypeAndIsRemembered()
        {
            // A unique user id gives this test an empty browsing history, so the final check can
            // only pass through this detail view.
            string user = GlobalVariant.Instance.User.id = "d" + Guid.NewGuid().ToString("N");
            using (var detail = new FrmTeachShopbookDetail())
            {
                detail.Initialicontrol("D1");
                detail.Show();
                // The related items load asynchronously; D1 relates to three commodities, but only
                // the two textbooks appear here.
                Pump(() => All(detail).OfType<BookGuanLianItem>().Count() == 2);
                // Waits until every picture with a location has replaced its initial placeholder
                // image, meaning the covers have loaded.
                Pump(() => All(detail).OfType<PictureBox>().Where(p => !string.IsNullOrEmpty(p.ImageLocation)).All(p => p.Image != p.InitialImage));
                Assert.Equal("详情用书", All(detail).Single(c => c.Name == "lblName").Text);
                Assert.Equal(new[] { "电子教材", "电子教辅" }, All(detail).OfType<PictureButton>().Where(b => b.Parent.Name == "pnlTypes").Select(b => b.Text));
                Assert.Equal(new[] { "相关教材甲", "相关教材乙" }, All(detail).OfType<BookGuanLianItem>().Select(i => All(i).Single(c => c.Name == "lblbookname").Text));
            }
            // A fresh CommityData reads the stored history back, which shows that opening the
            // detail recorded D1 for this user.
            Assert.Contains(new CommityData(user).browserhistoryList, h => h.platform_id == "D1");
        }

        [Fact]
        public void BrowsingHistoryKeepsTheLastFivePerUser()
        {
            string h1 = "h1" + Guid.NewGuid().ToString("N"), h2 = "h2" + Guid.NewGuid().ToString("N");
            var history = new CommityData(h1);
            // Six records for one user, one more than the five kept.
            for (int i = 1; i <= 6; i++)
            {
                history.RecordCommity("B" + i, "B" + i, h1);
            }
            // Re-recording B6 replaces its title without adding an entry, so B1 is the one
            // dropped: B2 to B6 remain.
            history.RecordCommity("B6", "B6 again", h1);
            // A record under h2 must not displace any of h1's.
            new CommityData(h2).RecordCommity("B1", "other", h2);
            Assert.Equal(new[] { "B2", "B3", "B4", "B5", "B6" }, new CommityData(h1).browserhistoryList.Select(h => h.platform_id).OrderBy(s => s));
            Assert.Contains("B6 again", new CommityData(h1).ShowRecordCommity());
            Assert.Single(new CommityData(h2).browserhistoryList);
        }

        [DllImport("libX11")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        /// <summary>A control's X window under Mono ("whole_window", or "client_window" that holds its children's).</summary>
        private static IntPtr XWindow(Control control, string field)
        {
            // Reaches Mono's internal Hwnd type by reflection: ObjectFromHandle maps the control's
            // handle to its Hwnd, and the named private field holds the X window.
            var hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
            return (IntPtr)hwnd.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hwnd.GetMethod("ObjectFromHandle").Invoke(null, new object[] { control.Handle }));
        }

        [Fact]
        public void FirstPageCoverLiesAboveItsShadow()
        {
            using (var main = NewMain())
            {
                var item = All(OpenShop(main, null)).OfType<BookItem>().First();
                // The item's handle must exist before its X windows can be looked up.
                Pump(() => item.IsHandleCreated);
                // One more pump lets the pending stacking changes reach the X server before the
                // query.
                Application.DoEvents();
                // The X display connection is read from a private static field of Mono's X11
                // backend.
                var display = (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                XQueryTree(display, XWindow(item, "client_window"), out _, out _, out var children, out var count);
                // X lists the children bottom first
                var stack = Enumerable.Range(0, count).Select(i => Marshal.ReadIntPtr(children, i * IntPtr.Size)).ToList();
                // A higher index in the bottom-first list means the cover is stacked above its
                // shadow.
                Assert.True(stack.IndexOf(XWindow(Named<PictureBox>(item, "coverPic"), "whole_window")) > stack.IndexOf(XWindow(Named<PictureBox>(item, "shadowPic"), "whole_window")));
            }
        }

        [Fact]
        public void DownloadBringsTheBookToTheShelf()
        {
            // A unique user makes the book's id (derived from the user) new to the shelf.
            GlobalVariant.Instance.User.id = "s" + Guid.NewGuid().ToString("N");
            var shelf = CommityService.Instance;
            var action = ActionFactory.CreateCommidityAction(1);
            var book = (TeachMatlModel)action.CreateInstance("书城下载的书");
            // the package is the shop's commodity DL1, as the platform's packages are
            book.commidity.platform_id = "DL1";
            // The shelf id comes from the user and the shop id, so the downloaded package is
            // stored under the same id the test waits for.
            book.commidity.id = book.commidity_book.id = commidity.MakeId(GlobalVariant.Instance.User.id, "DL1");
            book.commidity_book.platform_id = "DL1";
            string pages = Directory.CreateDirectory(book.GetBookPageDir()).FullName;
            File.WriteAllText(Path.Combine(pages, "1.txt"), "page");
            // The page directory is encrypted in place, as a shelf book's pages are.
            new CommidityEncrypt().CryptDir(pages);
            File.WriteAllText(book.UserCurrentChapter, "<book/>");
            action.AddDB(book);
            action.ImportData(book);
            Directory.CreateDirectory(Path.Combine(_server.Folder, "files"));
            // Saving the book writes its package into the server's files folder as dl1.ucb, the
            // file name DL1 was seeded with, and the book is then deleted so only the download can
            // bring it back.
            Assert.True(shelf.Save(book, null, null, Path.Combine(_server.Folder, "files", "dl1.ucb"), null));
            Assert.True(shelf.DeletCommity(book));
            using (var main = NewMain())
            {
                var info = OpenShop(main, null);
                var item = All(info).OfType<BookItem>().Single(b => All(b).Any(c => c.Text == "下载用书"));
                Named<ButtonEx>(item, "downBtn").PerformClick();
                // Waits until the download has added a book with the same id to the shelf
                // service's list.
                Pump(() => shelf.TeachMatlModelList.Any(m => m.commidity.id == book.commidity.id));
                var shelfHost = (HostBase)MyApp.ServiceLocator.GetInstance<IHost>("moduleShelf");
                // An existing shelf view is disposed so that clicking the module builds it again
                // from the current shelf.
                if (shelfHost.ViewExist) shelfHost.View.Dispose();
                main.PerformClick("moduleShelf");
                Pump(() => All(shelfHost.View).OfType<global::DorlaTo.Bookshelf.UcShowBookTeacher>().Any(t => t.Book.commidity.id == book.commidity.id));
            }
        }
    }
}
