/*
 * Runs the teacher application's bookshelf against a local platform server fixture. The first test
 * constructed starts the server and builds the app in a static field; every test gets a new Probe
 * main window registered as the main view. Books are created and imported into the local database
 * through the commodity action for their type, then shelf tiles, dialogs and services are driven
 * through reflection. A 50 ms timer answers windows: message boxes get _reply and their first
 * label goes to _asked, video players are closed after their file is noted in _played, the
 * lesson-book picker runs _picker, and the open-file dialog gets _pick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorlaTo.Bookshelf;
using DorlaTo.Bookshelf.BDWX;
using DorlaTo.Bookshelf.MicroClassroomTeacher;
using DorlaTo.Bookshelf.SXMove;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Controls.TrunPage;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.CustomControl.AudioVideoCtl;
using DorlaTo.Define;
using DorlaTo.ICore.IBookPack;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.UI;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using DorlaTo.Start;
using WeifenLuo.WinFormsUI.AudioVideoCtl;
using Xunit;

namespace Teacher.DorlaTo.Tests;

/// <summary>Bookshelf (DorlaTo.Bookshelf) and book packages (DorlaTo.BookPack) in the program.</summary>
public class BookshelfTests : IClassFixture<PlatformServerFixture>, IDisposable
{
    /// <summary>
    /// Lets Get and Call reach public and non-public instance members alike.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static TeacherApp _app;
    readonly PlatformServerFixture _server;
    readonly Probe _main;
    readonly Timer _answer = new Timer { Interval = 50 };
    readonly List<string> _asked = new List<string>(), _played = new List<string>();
    DialogResult _reply = DialogResult.OK;
    string _pick;
    /// <summary>
    /// Answer clears this before running it, so the picker window is handled only once even if the
    /// timer ticks during the callback.
    /// </summary>
    Action<FrmUseBookList> _picker;

    // the main window, noting modules asked for (the shop and the reader have their own tests)
    class Probe : FrmMain, IMainViewService
    {
        public readonly List<string> Clicks = new List<string>();
        /// <summary>
        /// Every requested module name is recorded. Shop and reader requests are not opened, so
        /// tests check the recorded name only.
        /// </summary>
        public new void PerformClick(string n) { Clicks.Add(n); if (!n.StartsWith("moduleShop") && n != "moduleReader") base.PerformClick(n); }
    }

    public BookshelfTests(PlatformServerFixture server)
    {
        _server = server;
        if (_app == null)
        {
            // The server starts with one micro-class video record for entity E3, which the
            // micro-class test's book uses.
            server.Start("{'weikeVideos':[{'pid':'v1','comId':'E3','path':'download/v1.mp4'}]}".Replace('\'', '"'));
            _app = new TeacherApp();
            _app.ExceSteps.ResumeSetups();
        }
        GlobalVariant.Instance.User = new app_user { id = "7001", account = "svc" };
        _ = CommityService.Instance;
        _main = new Probe();
        // Whenever the main view is built, this test's Probe is returned.
        Service<IObjectBuilder>(null).AddBuilder<IMainViewService>(() => _main);
        MyApp.NetworkContext = new AppNetwork { MainView = _main };
        _main.Show();
        _answer.Tick += (s, e) => Answer();
        _answer.Enabled = true;
    }

    public void Dispose()
    {
        _answer.Dispose();
        _main.Dispose();
        // A fresh network context keeps later code from reaching the disposed window.
        MyApp.NetworkContext = new AppNetwork();
    }

    void Answer()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
        {
            if (f is MessageBoxDlg) { _asked.Add(f.Controls.OfType<Label>().First().Text); f.DialogResult = _reply; }
            else if (f is FrmVlcVideoPlayer p) { _played.Add(p.MediaFile); f.Close(); }
            else if (f is FrmUseBookList u && _picker != null) { var pick = _picker; _picker = null; pick(u); }
            else if (f.GetType().Name == "DialogForm") // Mono's open-file dialog
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = _pick;
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }
            else if (f.GetType().Name == "MessageBoxForm") f.Close();
        }
    }

    /// <summary>
    /// Tries a field first, then a property. If neither exists, GetProperty returns null and the
    /// call throws.
    /// </summary>
    static T Get<T>(object o, string n) => (T)(o.GetType().GetField(n, Any) is FieldInfo f ? f.GetValue(o) : o.GetType().GetProperty(n, Any).GetValue(o));
    static void Call(object o, string n, params object[] a) => o.GetType().GetMethod(n, Any).Invoke(o, a);
    static void Click(object o) => Call(o, "OnClick", EventArgs.Empty);
    /// <summary>
    /// Waits up to 400 rounds of 25 ms, about ten seconds, pumping messages each round.
    /// </summary>
    static void Pump(Func<bool> done) { for (int i = 0; i < 400 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); } Assert.True(done()); }
    /// <summary>
    /// Walks the control tree depth-first, yielding a child's descendants before the child itself.
    /// </summary>
    static IEnumerable<T> All<T>(Control c) => c.Controls.Cast<Control>().SelectMany(x => All<T>(x).Concat(x is T t ? new[] { t } : new T[0]));
    static HostBase Host(string n) => (HostBase)Service<IHost>(n);
    /// <summary>
    /// Creates the book's resource folder if needed and writes chapter.xml into it.
    /// </summary>
    static void Chapter(BookModel b, string xml) => File.WriteAllText(Directory.CreateDirectory(b.GetResurceCommidityIDDir()) + "/chapter.xml", xml);
    static T Service<T>(string n) => MyApp.ServiceLocator.GetInstance<T>(n);

    static BookModel Book(long type, string name, Action<BookModel> more = null)
    {
        // Type 1 books land on the main shelf, 3 under resources and 24 under teaching aids, as
        // the first test checks. more runs before the database insert, so its changes are stored.
        var a = ActionFactory.CreateCommidityAction(type);
        var b = a.CreateInstance(name);
        more?.Invoke(b);
        a.AddDB(b);
        a.ImportData(b);
        return b;
    }

    UCLessonCenterTeacher _c;

    void OpenShelf()
    {
        // Disposing an existing view makes the module build a new one that lists the books just
        // added.
        if (Host("moduleShelf").ViewExist) Host("moduleShelf").View.Dispose();
        _main.PerformClick("moduleShelf");
        Pump(() => (_c = Host("moduleShelf").View.Controls.OfType<UCLessonCenterTeacher>().FirstOrDefault()) != null);
    }

    /// <summary>
    /// Switches tabs by calling the label click handler with that label as the sender.
    /// </summary>
    void Tab(string label) => Call(_c, "lblMywwstudy_Click", Get<Label>(_c, label), EventArgs.Empty);
    IEnumerable<UcShowBookTeacher> Tiles(string shelf = "ucBookshelf") => All<UcShowBookTeacher>(Get<Control>(_c, shelf));
    /// <summary>
    /// Matches tiles by commodity id. Tiles without a Book are skipped by the null-conditional.
    /// </summary>
    UcShowBookTeacher Tile(BookModel b, string shelf = "ucBookshelf") => Tiles(shelf).FirstOrDefault(t => t.Book?.commidity.id == b.commidity.id);

    [Fact]
    public void ShelfListsBooksByKindAndMoreOpensTheShopTab()
    {
        BookModel text = Book(1, "T1"), aid = Book(24, "A1"), video = Book(3, "V1");
        OpenShelf();
        Assert.NotNull(Tile(text));
        Tab("lblMyResource");
        Assert.NotNull(Tile(video, "ucExcResource"));
        Tab("lblTeachAss");
        Assert.NotNull(Tile(aid, "ucTeachAss"));
        var more = Get<UcShowShopTeacher>(Get<Control>(_c, "ucTeachAss"), "_ucShowShop");
        more.ViewType = ShopViewType.TASS;
        Call(more, "btnGotoShop_LinkClicked", more.btnGotoShop, null);
        // With the TASS view type, the "more" link asks for the shop module with type=tass.
        Assert.Equal("moduleShop?type=tass", _main.Clicks.Last());
    }

    [Fact]
    public void DoubleClickReadsTheBookAndUpdateOpensItInTheShop()
    {
        BookModel book = Book(1, "T2"), busy = Book(1, "T3");
        OpenShelf();
        Call(Tile(book).pbxBookimag, "OnDoubleClick", EventArgs.Empty);
        // Double-clicking makes the book the current one and asks for the reader.
        Assert.Same(book, CommityService.Instance.CurrentCommidity.TeachMatlModel);
        Assert.Equal("moduleReader", _main.Clicks.Last());
        // a book being downloaded again is not opened: the current book stays and the user is told
        Tile(busy).Book.ReDownLoading = true;
        Call(Tile(busy).pbxBookimag, "OnDoubleClick", EventArgs.Empty);
        Assert.Same(book, CommityService.Instance.CurrentCommidity.TeachMatlModel);
        Assert.Contains("无法打开", _asked.Last());
        OpenShelf();
        Click(Tile(book).pbxBookimag);
        Pump(() => Application.OpenForms.OfType<FrmNewBookInfoTeacher>().Any());
        All<Button>(Application.OpenForms.OfType<FrmNewBookInfoTeacher>().Single()).Single(b => b.Text == "更新").PerformClick();
        // A single click opens the info window. Its update button asks for the shop's detail page
        // with the book's platform id.
        Assert.Equal("moduleShop?shop/toCommidityDetail.do?id=" + book.commidity.platform_id, _main.Clicks.Last());
    }

    [Fact]
    public void BookIsDeletedAfterConfirmAndItsPackageImportsBackAskingFirst()
    {
        var book = Book(1, "T4", b => Chapter(b, "<book/>"));
        // Saves the book's package to a temporary file and stores that path in _pick for the later
        // open-file dialog.
        Assert.True(CommityService.Instance.Save(book, null, null, _pick = Path.GetTempFileName(), null));
        OpenShelf();
        // Cancel keeps the book; OK then removes it from the service and the shelf.
        _reply = DialogResult.Cancel;
        Tile(book).DeleteUcShowBook(book);
        Assert.NotNull(Tile(book));
        _reply = DialogResult.OK;
        Tile(book).DeleteUcShowBook(book);
        Assert.DoesNotContain(book, CommityService.Instance.TeachMatlModelList);
        Assert.Null(Tile(book));
        // The import goes through the open-file dialog, which picks _pick, and the tile comes
        // back.
        MyApp.Facade.UILayer().Get<IBookshelfUI>().ImportBook();
        Assert.NotNull(Tile(book));
        _reply = DialogResult.Cancel;
        MyApp.Facade.UILayer().Get<IBookshelfUI>().ImportBook();
        // Three questions in all: the two delete confirmations and the overwrite question on the
        // second import, which Cancel declines.
        Assert.Equal(3, _asked.Count);
        Assert.Contains("覆盖", _asked.Last());
    }

    [Fact]
    public void DownloadShowsAsATileAndCanBeCancelled()
    {
        OpenShelf();
        var ftp = new List<object> { new FtpServerInf { FtpHost = "127.0.0.1", FtpHostPort = 1 } };
        // A download task with id "task7" shows as a tile on the shelf. Clicking its delete icon
        // removes it.
        Service<IBookTaskManager>("BookTaskManager").StartBookTask("", ftp, "task7", 100, "D", true, new commidity { com_type = 1, platform_id = "P7" }, "E7", out _);
        UcShowBookTeacher Loading() => Tiles().FirstOrDefault(t => t.FileTransferInf?.ID == "task7");
        Pump(() => Loading() != null);
        Click(Loading().pboxBookDDel);
        Pump(() => Loading() == null);
    }

    [Fact]
    public void LessonPrepPickerFiltersAndPagesByFive()
    {
        // The tick-based key keeps books from earlier runs out of the search. Six books at five
        // per page give two pages, and page 2 has only one row.
        var key = "K" + DateTime.Now.Ticks;
        for (int i = 0; i < 6; i++) Book(1, key + i);
        BookModel shown = null;
        _picker = f =>
        {
            var search = Get<UCSearch>(f, "UCSearch");
            search.tbxSearchKey.Text = key;
            Click(search.pbxSearch);
            Assert.Equal(2, Get<CustomPaging>(f, "customPaging1").PageCount);
            Call(Get<CustomPaging>(f, "customPaging1"), "GoTo", 2);
            Assert.Null(Get<DorlaToDetailInList>(f, "dorlaToDetailInList2").Book);
            var row = Get<DorlaToDetailInList>(f, "dorlaToDetailInList1");
            shown = row.Book;
            Click(row);
        };
        // SelectTeachBook returns the book whose row was clicked in the picker.
        var picked = MyApp.Facade.UILayer().Get<IBookshelfUI>().SelectTeachBook();
        Assert.Same(shown, picked);
    }

    [Fact]
    public void MicroClassAndPartnerVideosOpenTheirPlayers()
    {
        // The image is saved in the server folder, which the thumb attribute reaches under
        // download/.
        using (var bmp = new Bitmap(8, 8)) bmp.Save(Path.Combine(_server.Folder, "t.png"));
        // Builds one chapter node; more adds extra attributes to it.
        string Node(string p, string n, string more = "") => $"<node parentid='{p}' label='{n}' level='1' name='{n}' ordernum='1' pageNumber='1' startIndex='0' endIndex='1' {more}/>";
        BookModel Video(long type, string cell) => Book(3, "W" + type, b =>
        {
            // ID_ENTITY E3 matches the fixture's video record. content_type chooses the kind: 1
            // and 198 are used below.
            b.commidity.ID_ENTITY = "E3"; b.commidity.content_type = type; b.commidity.shelf_time = "2016-01-01";
            Chapter(b, "<book>" + Node("-1", "u1") + Node("u1", "v1", cell) + "</book>");
        });
        CommityService.Instance.OpenCommity(Video(1, "thumb='" + _server.Url + "download/t.png'"));
        var cell = All<UCCell>(_main).Single();
        Call(cell, "pictureBox1_Click", null, null);
        // The player receives the server URL plus the record's path.
        Assert.Equal(_server.Url + "download/v1.mp4", Assert.Single(_played));

        CommityService.Instance.OpenCommity(Video(198, "cid='C9' Video='djEuZmx2' type='flv'"));
        var partner = All<UCCellBDWX>(_main).Single();
        Call(partner, "pictureBox1_Click", null, null);
        // The partner player's media URL carries the node's cid.
        Assert.Contains("cid=C9", FrmBDWXNewPlayer.Instance.MediaUrl);
    }

    [Fact]
    public void SXMovePageOpensAndReturnsToTheShelf()
    {
        CommityService.Instance.CurrentCommidity.TeachAssModel = (TeachAssModel)Book(24, "S");
        _main.PerformClick("moduleSXMove");
        var content = Host("moduleSXMove").View.Controls.OfType<UCSXMoveContent>().Single();
        // Going back asks for the shelf module and disposes the content view.
        content.BackSelf();
        Assert.Equal("moduleShelf", _main.Clicks.Last());
        Assert.True(content.IsDisposed);
    }

    [Fact]
    public void ResourcePackOfAnotherBookOrWithEscapingPathIsRefused()
    {
        BookModel a = Book(1, "RA"), b = Book(1, "RB");
        string pack = Path.GetTempFileName(), zip = Path.GetTempFileName();
        // The packed resource belongs to book A.
        var res = new List<resource> { new resource { id = "r1", commidity_id = a.commidity.id, res_format = "resource", filename = "x", path = "x" } };
        Assert.True(Service<IBookExport>("BookExport").PackResource(res, pack, null));
        var import = Service<IBookImport>("BookImport");
        // Importing A's pack into book B throws a message naming RA, while importing it into A
        // returns an empty result.
        Assert.Contains("RA", Assert.ThrowsAny<Exception>(() => import.ImportResourcePackFile(b, pack, null)).Message);
        Assert.Empty(import.ImportResourcePackFile(a, pack, null));
        // An entry whose path climbs out with "../" makes the import throw instead of writing
        // outside the book's folder.
        using (var z = new Ionic.Zip.ZipFile()) { z.AddEntry("../../evil.txt", "x"); z.Save(zip); }
        Assert.Contains("路径", Assert.ThrowsAny<Exception>(() => import.ImportResourcePackFile(a, zip, null)).Message);
    }
}
