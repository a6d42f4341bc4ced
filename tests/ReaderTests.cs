/*
 * Opens seeded books in the reader through the main window and the shelf's commodity service, then
 * drives toolbar buttons, drag and drop and the resource centre. It does so by clicking buttons
 * and by invoking protected On* handlers through reflection. The server is seeded once with an
 * account, an org device, 25 physics resources, a purchase and a video. Each Open disposes the
 * previous main window, writes three encrypted PNG pages and an optional chapter file for a fresh
 * book, imports it and clicks the reader module. Helpers find controls by name or type, and Public
 * wraps the public resource search so result counts can be asserted.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.DataAccess;
using DorlaTo.ICore.IBookPack;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using DorlaTo.Read.Controls;
using DorlaTo.Read.Dao;
using DorlaTo.Read.ResourceManager;
using DorlaTo.Read.Service;
using DorlaTo.Read.ToolBar.View;
using DorlaTo.Read.View;
using DorlaTo.Resource.NetResource;
using DorlaTo.Start;
using Xilium.CefGlue.WindowsForms;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>Reader and resource centre (DorlaTo.Read), a book opened as the shelf does it.</summary>
    public class ReaderTests : IClassFixture<PlatformServerFixture>, IDisposable
    {
        /// <summary>
        /// Static, so the server is seeded and the application built once per class, while the user
        /// and config are reset for each test.
        /// </summary>
        private static TeacherApp _app;
        private FrmMain _main;

        public ReaderTests(PlatformServerFixture server)
        {
            if (_app == null)
            {
                // Resource i gets mediaType 1 when i is a multiple of five and 2 otherwise, so
                // exactly P5, P10, P15, P20 and P25 have type 1. Every title contains 实验, so a
                // keyword search for it finds all 25.
                var res = string.Join(",", Enumerable.Range(1, 25).Select(i => "{resource_id:'P" + i + "',title:'物理实验" + i + "',libId:'3',chapterId:'c9',mediaType:'" + (i % 5 == 0 ? 1 : 2) + "'}"));
                server.Start(("{accounts:[{user_id:'8101',name:'钱老师'}],orgDevices:[{orgID:'9300',ftpUser:'u',ftpPWD:'p'}],resources:[" + res + "]," +
                    "resourcePurchases:[{userId:'8101',shipperId:'77'}],videos:[{resId:'V1',title:'第一课视频'}]}").Replace('\'', '"'));
                _app = new TeacherApp();
                _app.ExceSteps.ResumeSetups();
            }
            var g = GlobalVariant.Instance;
            g.User = new app_user { id = "8101", org_id = "9300" };
            // A fresh config per test resets UploadType to private, so a test that switches it to
            // public does not affect later tests.
            g.UserConfig = new AppUserConfig { UploadType = "private" };
        }

        /// <summary>
        /// Disposes the main window from the last Open; xUnit also calls it after each test.
        /// </summary>
        public void Dispose() => _main?.Dispose();

        private FrmViewBase Open(string name, bool chapters = true)
        {
            // Closing any earlier main window first lets one test open a second book, as
            // ReaderShowsPagesOrTheMultimediaPage does.
            Dispose();
            var main = _main = new FrmMain();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IMainViewService>(() => main);
            main.Show();
            var service = CommityService.Instance;
            var action = ActionFactory.CreateCommidityAction(1);
            var book = (TeachMatlModel)action.CreateInstance(name);
            string dir = Directory.CreateDirectory(book.GetBookPageDir()).FullName;
            // Page i is a 10 × 10·i bitmap, so the pages are 10, 20 and 30 pixels high, and the
            // shown page can be identified by its image height.
            for (int i = 1; i <= 3; i++)
                using (var png = File.Create(Path.Combine(dir, i + ".png"))) new Bitmap(10, 10 * i).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            new CommidityEncrypt().CryptDir(dir);
            // Builds one chapter node: start is written as both ordernum and startIndex, and every
            // node has cid V1, the video the 微课 test expects.
            Func<string, string, int, int, int, string, string> n = (id, label, level, start, end, parent) => string.Format("<node name='{0}' label='{1}' level='{2}' " +
                "ordernum='{3}' pageNumber='1' startIndex='{3}' endIndex='{4}' parentid='{5}' cid='V1'/>", id, label, level, start, end, parent);
            // 第一章 covers indices 0 to 1, its section 第一节 sits at index 1, and 第二章 at index 2. A
            // book opened with chapters false is expected to come up in the multimedia reader.
            if (chapters) File.WriteAllText(book.UserCurrentChapter, "<b>" + n("c1", "第一章", 1, 0, 1, "-1") + n("c11", "第一节", 2, 1, 1, "c1") + n("c2", "第二章", 1, 2, 2, "-1") + "</b>");
            action.AddDB(book);
            action.ImportData(book);
            service.OpenCommity(book);
            main.PerformClick("moduleReader");
            // Returns whatever view the reader host holds; its type depends on the book, which is
            // why callers cast or assert it.
            return Host("moduleReader").View;
        }

        private static HostBase Host(string name) => (HostBase)MyApp.ServiceLocator.GetInstance<IHost>(name);

        /// <summary>
        /// Searches all descendants by control name and takes the first of type T; it throws when
        /// none exists.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control => root.Controls.Find(name, true).OfType<T>().First();

        /// <summary>
        /// Depth-first search over descendants only, never the root itself; returns null when
        /// nothing matches.
        /// </summary>
        private static T Of<T>(Control root) where T : Control => root.Controls.Cast<Control>().Select(c => c as T ?? Of<T>(c)).FirstOrDefault(c => c != null);

        private static void Click(Control root, string text) => Find<Button>(root, text).PerformClick();

        /// <summary>
        /// Calls a non-public instance method whose single parameter type is exactly e's runtime
        /// type, such as OnMouseDown(MouseEventArgs). This raises the control's event as real input
        /// would.
        /// </summary>
        private static void Raise(Control c, string m, EventArgs e) =>
            c.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        private static void Down(Control root, string name) => Raise(Find<Control>(root, name), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

        /// <summary>
        /// Page size is fixed at 20; a count of -1 skips the total check.
        /// </summary>
        private static ResourceSearchVo[] Public(int page, string keyword, string chapters = "", string media = "", int count = -1)
        {
            var result = ResourceSearchService.GetPublicResource(page, 20, "", keyword, chapters, "", "", "", "", media, "");
            Assert.True(count < 0 || count == result._APP_RESULT_COUNT);
            return result._APP_RESULT_LIST;
        }

        private static FrmResource DropAndOpenCentre(FrmViewBase reader, string title)
        {
            string file = Path.Combine(Path.GetTempPath(), title);
            File.WriteAllText(file, "笔记");
            // Dropping a file on pageBox adds it as a local resource of the current page. The 资源中心
            // button then opens the resource centre, taken as the single visible FrmResource.
            Raise(Find<PictureBox>(reader, "pageBox"), "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 5, 5, DragDropEffects.Copy, DragDropEffects.Copy));
            Click(reader, "资源中心");
            return Application.OpenForms.OfType<FrmResource>().Single(f => f.Visible);
        }

        [Fact]
        public void ReaderShowsPagesOrTheMultimediaPage()
        {
            var reader = Assert.IsType<FrmReadeView>(Open("语文"));
            Click(reader, "下一页");
            // After one next-page click the reader shows page index 1. The height of 20 confirms
            // it is the second bitmap, and that index belongs to the section and then its chapter.
            Assert.Equal(new[] { 1 }, reader.Pages);
            Assert.Equal(new[] { "第一节", "第一章" }, reader.GetCharpter(1, false, false).Select(c => c.NodeName));
            Assert.Equal(20, Find<PictureBox>(reader, "pageBox").Image.Height);
            var mm = Assert.IsType<FrmMuMediaReader>(Open("英语", false));
            // The multimedia reader loads a start page ending in index.html.
            Assert.EndsWith("index.html", Of<CefWebBrowser>(mm).StartUrl);
        }

        [Fact]
        public void BookmarksAreAddedListedUpdatedAndDeleted()
        {
            var reader = (FrmReadeView)Open("数学");
            string book = reader.CurrentCommidity.CurrentMatOrAssModel.commidity.id;
            var marks = new DalBookMark();
            // Two rounds of next page followed by bookmark leave two marks; the asserts below read
            // them through DalBookMark, not through the form.
            foreach (var tool in new[] { "下一页", "书签", "下一页", "书签" }) Click(reader, tool);
            Assert.Equal(2, marks.QueryMarks("8101", book, 0, 2).Count);
            Assert.Equal("第一节 第2页", marks.QueryMarks("8101", book, 1, 1).Single().label);
            Assert.Empty(marks.QueryMarks("8101", book, 2, 1));
            var mark = marks.QueryMark("8101", book, 2);
            mark.label = "复习";
            marks.UpdateMark(mark);
            Assert.Equal("复习", marks.QueryMark("8101", book, 2).label);
            // Pressing 书签 again on a page that already has a mark removes that mark, leaving one
            // entry in markList.
            Click(reader, "书签");
            Assert.Null(marks.QueryMark("8101", book, 2));
            Assert.Single(Find<ListView>(reader, "markList").Items);
        }

        [Fact]
        public void ResourcePackV2_1IsImportedIntoItsBookAndListedOnItsPage()
        {
            var reader = (FrmReadeView)Open("生物");
            var book = ReaderService.ResourceBook(reader.CurrentCommidity);
            // Serializes a resource, renames the root element to Ref and tags it with a
            // reference_type, giving one entry of the pack's BookRef list.
            Func<string, resource, XElement> reference = (type, res) =>
            {
                var doc = new XDocument();
                using (var w = doc.CreateWriter()) new XmlSerializer(typeof(resource)).Serialize(w, res);
                doc.Root.Name = "Ref";
                doc.Root.Add(new XAttribute("reference_type", type));
                return doc.Root;
            };
            Func<string, string> pack = ppid =>
            {
                string file = Path.GetTempFileName();
                Func<string, string, resource> res = (id, path) => new resource { id = id, title = id, path = path, res_format = "resource", index_id = 1, x = 1, y = 1, width = 9, height = 9, alpha = 1, layer = 1 };
                // Two content refs, a text file and an xpt exercise, plus one page-type ref with
                // nothing in it.
                var refs = new XElement("BookRef", reference("resource", res("细胞", "res/a.txt")), reference("xpt", res("练习", "res/b.xpt")), new XElement("Ref", new XAttribute("reference_type", "page")));
                using (var zip = new Ionic.Zip.ZipFile())
                {
                    // index.xml holds an empty User element and a Book whose ppid names the book
                    // the pack is meant for.
                    zip.AddEntry("index.xml", new XElement("Package", new XElement("User"), new XElement("Book", new XAttribute("ppid", ppid), refs)).ToString());
                    zip.AddEntry("res/a.txt", "细胞笔记");
                    zip.AddEntry("res/b.xpt", "题");
                    zip.Save(file);
                }
                return file;
            };
            var import = MyApp.ServiceLocator.GetInstance<IBookImport>("BookImport");
            // A pack whose ppid differs from the book's platform_id is refused, and the exception
            // message names the foreign id.
            Assert.Contains("P-other", Assert.ThrowsAny<Exception>(() => import.ImportResourcePackFile(book, pack("P-other"), null)).Message);
            var read = import.ImportResourcePackFile(book, pack(book.commidity.platform_id), null);
            // The import returns the read resources; they must also be stored through the local
            // resource dao before the page can list them.
            DaoFactory.CreateResourceDao(RepositoryType.Local).AddResources(read.Select(r => r.res).ToList());

            Click(reader, "下一页");
            var listed = Find<ListBox>(reader, "pageResources").Items.Cast<ResourceVo>().ToList();
            // Titles are sorted so the check does not depend on the list's order.
            Assert.Equal(new[] { "练习", "细胞" }, listed.Select(r => r.title).OrderBy(t => t));
            // The listed resource's file holds the text that was zipped as res/a.txt.
            Assert.Equal("细胞笔记", File.ReadAllText(ReaderService.GetResourceFile(listed.Single(r => r.title == "细胞"))));
        }

        [Fact]
        public void CentreSearchesAndPagesButIgnoresAnEmptyKeyword()
        {
            var centre = DropAndOpenCentre(Open("物理"), "a.txt");
            var box = Find<CustomTextBox>(centre, "searchBox");
            var search = Find<NetworkResourceManager>(centre, "searchLocalManager");
            // A keyword made only of whitespace must leave the search results hidden.
            box.Keywrod = "   ";
            Raise(box, "OnMouseEnter", EventArgs.Empty);
            Down(centre, "searchBtn");
            Assert.False(search.Visible);
            box.Keywrod = "实验";
            Down(centre, "searchBtn");
            Assert.True(search.Visible);
            // 25 matches with a page size of 20: page 1 shows 20, and the page 2 link shows the
            // remaining 5.
            Assert.Equal(20, search.Resources.Count);
            var two = Of<FlowLayoutPanel>(Find<Control>(centre, "pageCtrl")).Controls.OfType<LinkLabel>().Single(l => l.Text == "2");
            Raise(two, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(two.Links[0]));
            Assert.Equal(5, search.Resources.Count);
        }

        [Fact]
        public void LocalResourceIsUploadedPreviewedHiddenAndDeleted()
        {
            var reader = Open("化学");
            var centre = DropAndOpenCentre(reader, "notes.txt");
            var local = Find<LocalResourceManager>(centre, "resManager");
            string file = ReaderService.GetResourceFile(local.Resources.Single());
            var onPage = Find<ListBox>(reader, "pageResources");
            Assert.True(File.Exists(file) && onPage.Items.Count == 1);
            local.SelectedAllResource(true);
            Down(centre, "uploadBtn");
            // A private upload shows up in the user's private search but not in the public one.
            Assert.Single(ResourceSearchService.GetPrivateResource(1, 20, "", "notes", "", "", "", "", "", "", "")._APP_RESULT_LIST);
            Assert.Empty(Public(1, "notes"));

            // After switching to public, a second upload makes the resource public with shipper
            // 钱老师, the name of account 8101.
            GlobalVariant.Instance.UserConfig.UploadType = "public";
            Down(centre, "uploadBtn");
            Assert.Equal("钱老师", Public(1, "notes").Single().shiper);

            centre.ChangeViewType(ResourceViewType.PUBLIC);
            // A click on cell (1, 0) of the public grid opens a preview window, appended to
            // PreViewList.
            Raise(Of<DataGridView>(Find<Control>(centre, "netResManager")), "OnCellClick", new DataGridViewCellEventArgs(1, 0));
            var preview = (FrmPreView)GlobalVariant.Instance.PreViewList.Last();
            // The preview fills its text box asynchronously, so the loop pumps messages for up to
            // 20 seconds until it appears.
            for (var watch = Stopwatch.StartNew(); Of<TextBox>(preview) == null && watch.ElapsedMilliseconds < 20000; Thread.Sleep(20)) Application.DoEvents();
            Assert.Equal("笔记", Of<TextBox>(preview).Text);
            preview.Close();

            // The hide button toggles the page's resource list off and then back on.
            Down(centre, "hideBtn");
            Assert.False(onPage.Visible);
            Down(centre, "hideBtn");
            Assert.True(onPage.Visible);
            local.SelectedAllResource(true);
            // Deleting the selected local resource removes its record, its file and its entry on
            // the page.
            Down(centre, "deleteBtn");
            Assert.Empty(local.Resources);
            Assert.False(File.Exists(file));
            Assert.Empty(onPage.Items);
        }

        [Fact]
        public void VideoLessonPlayerPostsToTheVideoPage()
        {
            Click(Open("历史"), "微课");
            var web = Of<CefWebBrowser>(FrmVideoCR.Instance);
            // The video page is opened with a POST. The body of the last request carries resId and
            // userId, and replaying it to the same URL must return the video's title.
            var body = Encoding.UTF8.GetString(web.LastRequest.PostData.GetElements()[0].GetBytes());
            Assert.Contains("resId=V1&userId=8101", body);
            Assert.Contains("第一课视频", new System.Net.WebClient { Encoding = Encoding.UTF8 }.UploadString(web.LastRequest.Url, body));
            FrmVideoCR.Instance.Close();
        }

        [Fact]
        public void ArchiveNetResourcesAndScreenToolsOpenAndClose()
        {
            var reader = Open("地理");
            Click(reader, "网络资源");
            var net = Application.OpenForms.OfType<FrmNetRes>().Single();
            Assert.Equal("网络资源", FacadeExtension.UILayer(MyApp.Facade).ReaderUI.INetResSvr.Text);
            Click(reader, "网络资源");
            Assert.True(net.IsDisposed);
            // Each screen tool is clicked twice, on and then off, after which no searchlight or MB
            // process may remain.
            foreach (var tool in new[] { "探照灯", "探照灯", "黑屏", "黑屏" }) Click(reader, tool);
            Assert.Empty(Process.GetProcessesByName("searchlight").Concat(Process.GetProcessesByName("MB")));
            // The learning archive opens in its own module and lists the book just opened.
            Click(reader, "学习档案");
            var archive = Assert.IsType<FrmLearningArchives>(Host("modulearchive").View);
            Assert.Contains(Find<ListBox>(archive, "books").Items.Cast<BookModel>(), b => b.title == "地理");
        }

        [Fact]
        public void MediaTypeFilterNarrowsTheSearch()
        {
            // Adds media type id 1 under parent_id 267; choosing index 1 in the type list must
            // narrow the search to the five resources seeded with mediaType 1.
            DaoFactory.CreateSysdicDao(RepositoryType.Sqlite).AddSys_dics(new[] { new sys_dic { id = 1, parent_id = 267, dic_name = "视频" } });
            var centre = DropAndOpenCentre(Open("生物"), "m.txt");
            var box = Find<CustomTextBox>(centre, "searchBox");
            box.Keywrod = "实验";
            Raise(box, "OnMouseEnter", EventArgs.Empty);
            Down(centre, "searchBtn");
            Down(centre, "listBtn");
            var list = Of<ListBox>(Application.OpenForms.OfType<FrmMediaTypeList>().Single());
            list.SelectedIndex = 1;
            Raise(list, "OnClick", EventArgs.Empty);
            Assert.Equal(5, Find<NetworkResourceManager>(centre, "searchLocalManager").Resources.Count);
        }

        [Fact]
        public void ResourceDroppedOnAPageIsListedByItsTitle()
        {
            var reader = Open("音乐");
            DropAndOpenCentre(reader, "讲义.txt");
            var onPage = Find<ListBox>(reader, "pageResources");
            // The page lists the dropped file by its file name.
            Assert.Equal("讲义.txt", onPage.GetItemText(onPage.Items[0]));
        }
    }
}
