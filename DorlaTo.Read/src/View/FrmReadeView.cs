/*
 * Reader window for books with a catalogue. It decrypts the book's pages into a folder, sorts them
 * by the number in their file names, and shows one page at a time, with chapters on the left,
 * bookmarks on the right and the page's resources below. A random per-window key registers this
 * form and its local and network resource managers with BookReaderManager, and the same key
 * filters ReaderService change events so only this reader reacts. GoPage is the single path for
 * every page change: it clamps the index, swaps the image, and refreshes the bookmarks and
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.Global;
using DorlaTo.ICore.IReader;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using DorlaTo.Read.Dao;
using DorlaTo.Read.ResourceManager;
using DorlaTo.Read.Service;
using DorlaTo.Read.ToolBar.Services;
using Microsoft.Practices.Unity;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 阅读器（书有目录文件chapter.xml时用）：逐页显示解密后的书页，左边目录，右边书签；
    /// 页上的资源列在下方，可把文件或资源列表中的资源拖到页上。工具栏打开资源中心、网络资源、
    /// 微课、学习档案、探照灯和黑屏
    /// </summary>
    public class FrmReadeView : FrmViewBase, IReaderData
    {
        /// <summary>
        /// Key for this reader instance, as 32 hex digits without hyphens; every registration and
        /// every ReaderService call is made under it.
        /// </summary>
        private readonly string _readerbz = Guid.NewGuid().ToString("N");
        private readonly FlowLayoutPanel _tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label _pageLabel = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly ListBox _chapterList = new ListBox { Dock = DockStyle.Left, Width = 180, DisplayMember = "NodeName" };
        private readonly ListView _markList = new ListView { Name = "markList", Dock = DockStyle.Right, Width = 180, View = System.Windows.Forms.View.List, LabelEdit = true };
        private readonly PictureBox _pageBox = new PictureBox { Name = "pageBox", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
        private readonly ListBox _pageResources = new ListBox { Name = "pageResources", Dock = DockStyle.Bottom, Height = 80, FormattingEnabled = true };
        /// <summary>
        /// Taken from CommityService when the window is built and exposed to other components
        /// through IReaderData.
        /// </summary>
        private readonly CurrentCommidity _commidity;
        private readonly BookModel _book;
        private readonly List<Charpter> _chapters;
        /// <summary>
        /// Decrypted page files in reading order; empty when the book has no page folder.
        /// </summary>
        private readonly List<string> _pageFiles = new List<string>();
        private readonly DalBookMark _marks = new DalBookMark();
        private readonly LocalResourceManager _localRes;
        private readonly NetworkResourceManager _netRes;
        /// <summary>
        /// Resource centre window, created on first use and created again after it has been closed.
        /// </summary>
        private FrmResource _resource;
        /// <summary>
        /// Last selected resource seen by Service_ReaderChanged, so the page turns only when the
        /// selection changes.
        /// </summary>
        private ResourceVo _lastSelected;
        /// <summary>
        /// Toggle states of the network resource window, search light and black screen; the close
        /// callbacks given to these tools set them back to false.
        /// </summary>
        private bool _netResShown, _searchLightOn, _blackScreenOn;
        /// <summary>
        /// Zero-based index into _pageFiles of the page on screen.
        /// </summary>
        private int _page;

        public FrmReadeView()
        {
            Name = "FrmReadeView";
            _commidity = CommityService.Instance.CurrentCommidity.Clone();
            _book = _commidity.CurrentMatOrAssModel;
            Text = lblTitle.Text = _book.title;
            _chapters = CatelogHelper.GetInstance().LoadBookCatelogEx(_book.UserCurrentChapter);
            try
            {
                // Pages sort by the first run of digits in the file name and then ordinally by
                // path, so p10 follows p9 rather than p1. An IOException from decrypting or
                // listing, such as a missing folder, leaves _pageFiles empty.
                string dir = new CommidityDecrypt().DecryptBookPages(_book, null, null);
                _pageFiles.AddRange(Directory.GetFiles(dir).OrderBy(f => PageNumber(f)).ThenBy(f => f, StringComparer.Ordinal));
            }
            catch (IOException)
            {
                // 没有书页目录的书只显示目录
            }

            // Registers this window and both resource managers under _readerbz so other components
            // can look them up by key; Dispose removes them again with RemoveReader.
            BookReaderManager.Instance.RegisterInterface<IReaderData>(_readerbz, this);
            _localRes = new LocalResourceManager(LocalManagerType.NORMAL, _readerbz, 1);
            BookReaderManager.Instance.RegisterInterface<ILocalResourceManager>(_readerbz, _localRes);
            _netRes = new NetworkResourceManager(ManagerType.LOCAL_NETWORK, NetworkType.READER);
            BookReaderManager.Instance.RegisterInterface<INetworkResourceManager>(_readerbz, _netRes);
            // Removed in Dispose, so the long-lived service does not keep calling a closed form.
            ReaderService.Instance.ReaderChanged += Service_ReaderChanged;

            // The page buttons may pass out-of-range indices; GoPage clamps them, so 上一页 on the
            // first page stays on page 0.
            AddTool("上一页", () => GoPage(_page - 1));
            // The label sits between the two page buttons because FlowLayoutPanel places controls
            // in the order they are added.
            _tools.Controls.Add(_pageLabel);
            AddTool("下一页", () => GoPage(_page + 1));
            AddTool("书签", ToggleMark);
            AddTool("资源中心", ShowResourceCenter);
            AddTool("网络资源", ToggleNetResource);
            AddTool("微课", ShowVideoLesson);
            // 学习档案 asks the main view to click its archive module rather than opening a window
            // here.
            AddTool("学习档案", () => MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick("modulearchive"));
            AddTool("探照灯", ToggleSearchLight);
            AddTool("黑屏", ToggleBlackScreen);
            _chapterList.DataSource = _chapters;
            _chapterList.Click += (s, e) => { if (_chapterList.SelectedItem != null) GoPage(((Charpter)_chapterList.SelectedItem).startIndex); };
            // Each bookmark item's Tag holds its book_mark; a missing page_index opens page 0.
            _markList.DoubleClick += (s, e) => { if (_markList.SelectedItems.Count > 0) GoPage((int)((book_mark)_markList.SelectedItems[0].Tag).page_index.GetValueOrDefault()); };
            _markList.AfterLabelEdit += MarkList_AfterLabelEdit;
            // The items are ResourceVo objects, and Format shows their title.
            _pageResources.Format += (s, e) => e.Value = ((ResourceVo)e.ListItem).title;
            _pageResources.DoubleClick += (s, e) => { if (_pageResources.SelectedItem != null) new ReadBookServiceHelper(_readerbz).OpenResource((ResourceVo)_pageResources.SelectedItem); };
            _pageBox.AllowDrop = true;
            _pageBox.DragEnter += PageBox_DragEnter;
            _pageBox.DragDrop += PageBox_DragDrop;
            // Docked children are laid out from the last added to the first, so the toolbar,
            // chapter list, bookmarks and resource list claim their edges before _pageBox fills
            // the rest.
            var content = new Panel { Dock = DockStyle.Fill };
            content.Controls.Add(_pageBox);
            content.Controls.Add(_pageResources);
            content.Controls.Add(_markList);
            content.Controls.Add(_chapterList);
            content.Controls.Add(_tools);
            Controls.Add(content);
            // Putting the panel at the front of the form's z-order makes it dock last, so it fills
            // whatever space other docked controls leave.
            content.BringToFront();
            // GoPage clamps the stored default page, so an out-of-range value still opens a valid
            // page.
            GoPage(_book.def_page_index);
        }

        #region IReaderData

        public CurrentCommidity CurrentCommidity
        {
            get { return _commidity; }
        }

        public IEnumerable<int> Pages
        {
            // Only the page on screen counts as shown; a book without page files reports none.
            get { return _pageFiles.Count == 0 ? new int[0] : new[] { _page }; }
        }

        /// <summary>
        /// Returns the deepest catalogue nodes that cover the page. For example, a level-1 node
        /// covering pages 0–20 and a level-2 node covering pages 5–9 both cover page 6, and only
        /// the level-2 node is returned. The result is empty when no node covers the page.
        /// </summary>
        public Charpter[] GetMinLevelNodes(int pageIndex)
        {
            var nodes = _chapters.Where(c => c.startIndex <= pageIndex && pageIndex <= c.endIndex).ToList();
            return nodes.Count == 0 ? new Charpter[0] : nodes.Where(c => c.level == nodes.Max(n => n.level)).ToArray();
        }

        public Charpter[] GetCharpter(int pageIndex, bool topOnly, bool minOnly)
        {
            // minOnly takes precedence over topOnly.
            if (minOnly)
            {
                return GetMinLevelNodes(pageIndex);
            }
            var nodes = _chapters.Where(c => c.startIndex <= pageIndex && pageIndex <= c.endIndex).OrderByDescending(c => c.level).ToList();
            // Covering nodes come deepest first; topOnly keeps only those with the smallest level
            // number, and with neither flag the whole covering chain is returned.
            return topOnly && nodes.Count > 0 ? nodes.Where(c => c.level == nodes.Min(n => n.level)).ToArray() : nodes.ToArray();
        }

        #endregion

        /// <summary>
        /// 翻到某页（限制在书页范围内）
        /// </summary>
        private void GoPage(int page)
        {
            // Clamps to 0..Count−1; with no pages Count−1 is −1, and Math.Max lifts it to 0.
            _page = Math.Max(0, Math.Min(page, _pageFiles.Count - 1));
            // The old image is disposed only after the box has stopped showing it.
            Image old = _pageBox.Image;
            _pageBox.Image = null;
            if (_pageFiles.Count > 0)
            {
                try
                {
                    // Reading the bytes first keeps the page file closed while the image lives on
                    // the in-memory stream. Image.FromStream throws ArgumentException for data
                    // that is not an image.
                    _pageBox.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(_pageFiles[_page])));
                }
                catch (ArgumentException)
                {
                    // 不是图片的书页不显示
                }
            }
            if (old != null)
            {
                old.Dispose();
            }
            // Shown one-based, so index 4 of 10 pages reads 5/10; a book without pages reads 0/0.
            _pageLabel.Text = string.Format("{0}/{1}", _pageFiles.Count == 0 ? 0 : _page + 1, _pageFiles.Count);
            RefreshMarks();
            // Resources belong to pages, so the service's resources and an open resource centre
            // are reloaded on every page change.
            ReaderService.Instance.ReloadResources(_readerbz);
            if (_resource != null && !_resource.IsDisposed)
            {
                _resource.Reload();
            }
        }

        /// <summary>
        /// Sort key from the first run of digits in the name without its extension, so p012.png
        /// gives 12. Names without digits, or whose digit run has 18 or more characters, sort last
        /// as long.MaxValue.
        /// </summary>
        private static long PageNumber(string file)
        {
            Match match = Regex.Match(Path.GetFileNameWithoutExtension(file), @"\d+");
            return match.Success && match.Length < 18 ? long.Parse(match.Value) : long.MaxValue;
        }

        private void AddTool(string text, Action action)
        {
            // The caption doubles as the control Name, so a tool button can be found by its text.
            var button = new Button { Text = text, AutoSize = true, Name = text };
            button.Click += (s, e) => action();
            _tools.Controls.Add(button);
        }

        #region 书签

        /// <summary>
        /// 当前页有书签时删掉，没有时加上（标签为所在章节和页码）
        /// </summary>
        private void ToggleMark()
        {
            // Bookmarks are keyed by user id, commodity id and page index.
            book_mark mark = _marks.QueryMark(GlobalVariant.Instance.User.id, _book.commidity.id, _page);
            if (mark != null)
            {
                _marks.DeleteMark(mark);
            }
            else
            {
                Charpter chapter = GetMinLevelNodes(_page).FirstOrDefault();
                // For page index 5 in chapter X, the label reads "X 第6页", using the deepest
                // covering chapter or the book title. create_time uses the sortable "s" date
                // format.
                _marks.AddMark(new book_mark
                {
                    id = Guid.NewGuid().ToString("N"),
                    commdity_id = _book.commidity.id,
                    commdity_platform_id = _book.commidity.platform_id,
                    user_platform_id = GlobalVariant.Instance.User.id,
                    page_index = _page,
                    label = string.Format("{0} 第{1}页", chapter == null ? _book.title : chapter.NodeName, _page + 1),
                    create_time = DateTime.Now.ToString("s")
                });
            }
            RefreshMarks();
        }

        /// <summary>
        /// 列出全书（各页）的书签
        /// </summary>
        private void RefreshMarks()
        {
            _markList.Items.Clear();
            // Loads the marks of every page, 0 to Count−1 (0 for an empty book), and orders them
            // by page.
            foreach (book_mark mark in _marks.QueryMarks(GlobalVariant.Instance.User.id, _book.commidity.id, 0, Math.Max(0, _pageFiles.Count - 1)).OrderBy(m => m.page_index))
            {
                _markList.Items.Add(new ListViewItem(mark.label) { Tag = mark });
            }
        }

        private void MarkList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // WinForms passes a null Label when the edit is cancelled; null and empty labels are
            // both refused, so a mark never loses its text.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            // The Tag is the book_mark object loaded by RefreshMarks; it is changed in place and
            // then saved.
            book_mark mark = (book_mark)_markList.Items[e.Item].Tag;
            mark.label = e.Label;
            _marks.UpdateMark(mark);
        }

        #endregion

        #region 资源

        private void ShowResourceCenter()
        {
            // An open window is reused; a closed one has been disposed and is replaced.
            if (_resource == null || _resource.IsDisposed)
            {
                _resource = new FrmResource(_readerbz, _commidity, _chapters);
            }
            // Showing it with the reader's top-level form as owner keeps it above that form. The
            // window is always switched to the local view.
            _resource.Show(TopLevelControl as Form);
            _resource.ChangeViewType(ResourceViewType.LOCAL);
            _resource.BringToFront();
        }

        private void ToggleNetResource()
        {
            INetResource net = FacadeExtension.UILayer(MyApp.Facade).ReaderUI.INetResSvr;
            // The close callback clears _netResShown, so the next click shows the window instead
            // of trying to hide it.
            if (_netResShown)
            {
                net.HideForm();
                return;
            }
            _netResShown = true;
            net.ShowForm((s, e) => _netResShown = false);
        }

        private void PageBox_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts file drops and ResourceDownloadInfo objects; both are offered as copies.
            bool accept = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(ResourceDownloadInfo));
            e.Effect = accept ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// 拖来的文件直接放到当前页上；拖来的网络资源先下载，下载完再放到当前页上
        /// </summary>
        private void PageBox_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates arrive in screen space and are converted to _pageBox client
            // coordinates, which become the resource's position on the page.
            Point point = _pageBox.PointToClient(new Point(e.X, e.Y));
            // The page is captured now because a download can finish after the reader has turned
            // to another page.
            int page = _page;
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
            {
                ReaderService.Instance.ImportResources(_readerbz, files, page, point.X, point.Y, null);
                return;
            }
            ResourceDownloadInfo info = e.Data.GetData(typeof(ResourceDownloadInfo)) as ResourceDownloadInfo;
            if (info == null)
            {
                return;
            }
            var helper = new ResourceHelper();
            // BeginInvoke runs the import on the form's thread, whatever thread raises
            // DownloadCompleted. The downloaded file is imported under the resource's title.
            helper.DownloadCompleted += (s, a) => BeginInvoke(new MethodInvoker(() =>
                ReaderService.Instance.ImportResources(_readerbz, new[] { a.param.filename }, page, point.X, point.Y, info.vo.title)));
            // Resources without a DownLoadUrl go through DownloadResource, and those with one go
            // through DownloadNetResource.
            if (string.IsNullOrEmpty(info.vo.DownLoadUrl))
            {
                helper.DownloadResource(this, info, point.X, point.Y);
            }
            else
            {
                helper.DownloadNetResource(this, info, point.X, point.Y);
            }
        }

        /// <summary>
        /// 资源有变化：列出本页的资源（隐藏时不显示），新选中的资源不在本页时翻过去
        /// </summary>
        private void Service_ReaderChanged(string readerbz)
        {
            // Ignores events for other readers and events that arrive after the form is disposed.
            if (readerbz != _readerbz || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Re-posts the call to the UI thread, where the checks run again.
                BeginInvoke(new Action<string>(Service_ReaderChanged), readerbz);
                return;
            }
            ResourceVo selected = ReaderService.Instance.GetSelectedResource(_readerbz);
            // If a new selection lies on another page (for example indexId 7 while on page 3), the
            // reader turns to it and skips the list refresh. Because _lastSelected is updated
            // first, a later event with the same selection falls through to the refresh.
            if (selected != null && selected != _lastSelected && selected.indexId != _page)
            {
                _lastSelected = selected;
                GoPage(selected.indexId);
                return;
            }
            _lastSelected = selected;
            // When the service reports this reader's resources as hidden, the whole list is
            // hidden.
            _pageResources.DataSource = ReaderService.Instance.ConvertToVo(ReaderService.Instance.QureyLocalResources(_readerbz, _commidity));
            _pageResources.Visible = !ReaderService.Instance.IsHidden(_readerbz);
        }

        #endregion

        #region 工具

        private void ShowVideoLesson()
        {
            // Uses the deepest chapter for the current page, falling back to the first chapter; a
            // book without a catalogue opens nothing.
            Charpter chapter = GetMinLevelNodes(_page).FirstOrDefault() ?? _chapters.FirstOrDefault();
            if (chapter != null)
            {
                FrmVideoCR.Instance.Show(chapter, _book.commidity);
            }
        }

        private void ToggleSearchLight()
        {
            // The flag flips before the tool starts or stops; the start callback resets it when
            // the tool ends on its own.
            _searchLightOn = !_searchLightOn;
            if (_searchLightOn)
            {
                SmallToolsManager.Instance.StratSearchLight((s, e) => _searchLightOn = false);
            }
            else
            {
                StopTool(SmallToolsManager.Instance.StopSearchLight);
            }
        }

        private void ToggleBlackScreen()
        {
            _blackScreenOn = !_blackScreenOn;
            if (_blackScreenOn)
            {
                SmallToolsManager.Instance.StartBlackScreen((s, e) => _blackScreenOn = false);
            }
            else
            {
                StopTool(SmallToolsManager.Instance.StopBlackScreen);
            }
        }

        /// <summary>
        /// 停止小工具；工具程序不在tool目录下时它没有启动过，没有可停止的
        /// </summary>
        private static void StopTool(Action stop)
        {
            try
            {
                stop();
            }
            catch (InvalidOperationException)
            {
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The event is unhooked first, so no ReaderChanged call runs while the managers
                // are being disposed. The resource centre is closed as well because it was built
                // for this reader's key.
                ReaderService.Instance.ReaderChanged -= Service_ReaderChanged;
                BookReaderManager.Instance.RemoveReader(_readerbz);
                if (_resource != null && !_resource.IsDisposed)
                {
                    _resource.Close();
                }
                _localRes.Dispose();
                _netRes.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
