/*
 * Shows the resource center for one open reader: a single content area switches between the local
 * resource list, one network list reused for the public, third-party and shared catalogs, and a
 * separate keyword-search list, and a message panel takes their place when nothing is found. Tab
 * clicks, pager clicks and searches call ResourceSearchService synchronously and pass the result
 * to FillData or FillSearchData. Those methods fill the list, the shared pager and the saved
 * catalog page position. _viewtype and _searching decide what paging, Reload, previews and the
 * Back button act on, and search mode hides the tab strip until Back. The local and network lists
 * come from BookReaderManager under the reader key and are rebuilt when disposed, and handlers
 * attached in Registor are detached on close and on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Common.XmlHelper;
using DorlaTo.ICore.IReader;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Read.Argment;
using DorlaTo.Read.Controls;
using DorlaTo.Read.Controls.CustomButton;
using DorlaTo.Read.Controls.CustomCheckBox;
using DorlaTo.Read.Controls.CustomPageControls;
using DorlaTo.Read.Dao;
using DorlaTo.Read.Delegate;
using DorlaTo.Read.Module;
using DorlaTo.Read.ResourceManager;
using DorlaTo.Read.Service;
using DorlaTo.Read.ToolBar.Services;
using DorlaTo.Read.ToolBar.View;
using log4net;
namespace DorlaTo.Read.View
{
    /// <summary>
    /// Derives from FrmReadBase, whose constructor receives the window icon and title; the closeBtn
    /// positioned in InitializeComponent is not declared here and comes from that base form.
    /// </summary>
    public class FrmResource : FrmReadBase
    {
        /// <summary>
        /// Media-type filter picked in the dropdown; it is handed back to FrmMediaTypeList so the
        /// list can mark the current pick, and dlg_MediaTypeChanged keeps listCmb.Mediatype, which
        /// searches read, equal to it.
        /// </summary>
        private sys_dic _mediatype;

        /// <summary>
        /// Public access to the chapter list received by the constructor; the same list is passed
        /// to the synchronization dialog.
        /// </summary>
        public List<Charpter> Chapters { get { return _chapters; } set { _chapters = value; } }
        /// <summary>
        /// Named log4net logger; in this form it only records how long the search Back action took.
        /// </summary>
        private ILog _logger = LogManager.GetLogger("moduleReader");
        /// <summary>
        /// Last empty-list message a view showed; the tab-switch methods and ToEmptyView store it
        /// before showing it, and the Back paths show it again when the restored list is empty.
        /// </summary>
        private string _beforesearchinfo = string.Empty;

        /// <summary>
        /// Records the tab that was current at the moment a keyword search started.
        /// </summary>
        private ResourceViewType _beforesearchtype;
        /// <summary>
        /// Tab currently chosen. ToLocalViewType can still change it during a search, and the Back
        /// handler picks the view to restore from its value.
        /// </summary>
        private ResourceViewType _viewtype;
        /// <summary>
        /// Local resource list for this reader, fetched or rebuilt in AddResourceControl; _ires
        /// holds the same object through its interface.
        /// </summary>
        private LocalResourceManager _resManager;
        /// <summary>
        /// One network list shared by the public, third-party and shared tabs; only its VisualType
        /// and its items change between them.
        /// </summary>
        private NetworkResourceManager _netResManager;
        private ILocalResourceManager _ires;
        /// <summary>
        /// Holds keyword-search results apart from _netResManager, so FillSearchData never
        /// overwrites the catalog page that was being browsed.
        /// </summary>
        private NetworkResourceManager _searchNetResManager;
        private INetworkResourceManager _inres;
        /// <summary>
        /// Scope of the running search, copied from the popup when the search starts;
        /// FillSearchData labels its header by it and previews read it while searching.
        /// </summary>
        private ResourceViewType _searchtype = ResourceViewType.PUBLIC;
        /// <summary>
        /// Search-scope popup, created on the first hover over the search box or search button and
        /// reused afterwards.
        /// </summary>
        private frmResSearch _searchFrm;
        /// <summary>
        /// True while the pointer is over the search box, the search button or the popup;
        /// timer_Tick hides the popup only when it is false.
        /// </summary>
        private bool _dispschfrm;
        /// <summary>
        /// Reader key used for every BookReaderManager lookup and ReaderService call made by this
        /// form.
        /// </summary>
        private string _readerbz = string.Empty;
        /// <summary>
        /// Hide delay for the search popup; StartTimer arms it and the mouse-enter handlers stop
        /// it.
        /// </summary>
        private Timer _timer = new Timer();
        /// <summary>
        /// Tab button drawn as selected; every tab switch clears its Selected flag before pointing
        /// it at the new tab.
        /// </summary>
        private TwoTypeButton _selectedbtn;
        private ReaderService _service = ReaderService.Instance;
        /// <summary>
        /// Keyword of the running search, kept so pager clicks can fetch further pages of the same
        /// search.
        /// </summary>
        private string _keyword = string.Empty;
        private CurrentCommidity _commidity;
        private SearchInfoPanel _searchinfopanel = new SearchInfoPanel("", "");
        /// <summary>
        /// Page number and page count of the last catalog result, written only by FillData and put
        /// back onto the pager by BackToNetworkViewType; keyword results do not change them.
        /// </summary>
        private int _curindex = 1;
        private int _pagecount = 1;
        /// <summary>
        /// Message panel that replaces the lists when a view, a page or a search comes back empty.
        /// </summary>
        private ErrorPanel _infopanel;
        private List<Charpter> _chapters = new List<Charpter>();
        /// <summary>
        /// Opens, uploads and updates resources for this reader on behalf of the manage dialog;
        /// created in Inital.
        /// </summary>
        private ReadBookServiceHelper _readBookSvr;
        /// <summary>
        /// True from a keyword search until Back; it redirects paging, Reload, the preview type and
        /// ToLocalViewType.
        /// </summary>
        private bool _searching;
        /// <summary>
        /// The call order matters: the designer controls must exist before Registor and LoadImage
        /// touch them, and _readerbz must be set before Inital, which uses it for the manager
        /// lookups and for ReadBookServiceHelper.
        /// </summary>
        public FrmResource(string readerbz, CurrentCommidity commidity, List<Charpter> chapters)
            : base(ImageResource.read_formBase_icon_resource, "资源中心")
        {
            InitializeComponent();
            _readerbz = readerbz;
            _commidity = commidity;
            _chapters = chapters;
            Registor();
            LoadImage();
            Inital();
            // Only the "ifeng" branch labels the public tab differently; every other branch keeps
            // the default label.
            switch (XMlHelperForVType.Instance.BranchType)
            {
                case "belrotro": publicBtn.Label = "公共资源"; break;
                case "common": publicBtn.Label = "公共资源"; break;
                case "ifeng": publicBtn.Label = "合作资源"; break;
                default: publicBtn.Label = "公共资源"; break;
            }
        }

        /// <summary>
        /// Subscribes the form, pager, tab, action and search controls and the ReaderService
        /// ImportCompleted event; the resource list events are hooked separately in
        /// AddResourceControl.
        /// </summary>
        private void Registor()
        {
            this.FormClosed += new FormClosedEventHandler(FrmResource_FormClosed);
            this.pageCtrl.SizeChanged += new EventHandler(pageCtrl_SizeChanged);
            this.pageCtrl.PageChange += new EventHandler<PageChangeArgs>(pageCtrl_PageChange);
            this.Load += new EventHandler(FrmResource_Load);
            this.localBtn.MouseDown += new MouseEventHandler(localBtn_MouseDown);
            this.publicBtn.MouseDown += new MouseEventHandler(publicBtn_MouseDown);
            this.otherBtn.MouseDown += new MouseEventHandler(otherBtn_MouseDown);
            this.shareBtn.MouseDown += new MouseEventHandler(shareBtn_MouseDown);
            this.selectAllChk.CheckChanged += new EventHandler(selectAllChk_CheckChanged);
            this.uploadBtn.MouseDown += new MouseEventHandler(uploadBtn_MouseDown);
            this.synchronizationBtn.MouseDown += new MouseEventHandler(synchronizationBtn_MouseDown);
            this.deleteBtn.MouseDown += new MouseEventHandler(deleteBtn_MouseDown);
            this.hideBtn.MouseDown += new MouseEventHandler(hideBtn_MouseDown);
            this.searchBox.MouseEnter += new EventHandler(searchBox_MouseEnter);
            this.searchBox.MouseLeave += new EventHandler(searchBox_MouseLeave);
            // ImportCompleted is raised by the shared ReaderService instance;
            // service_ImportCompleted then reloads the local list from storage.
            this._service.ImportCompleted += new EventHandler(service_ImportCompleted);
            this.pageCtrl.VisibleChanged += new EventHandler(pageCtrl_VisibleChanged);
            this.searchBtn.MouseEnter += new EventHandler(searchBtn_MouseEnter);
            this.searchBtn.MouseLeave += new EventHandler(searchBtn_MouseLeave);
            this.searchBtn.MouseDown += new MouseEventHandler(searchBtn_MouseDown);
            this.listBtn.MouseDown += new MouseEventHandler(listBtn_MouseDown);
        }

        /// <summary>
        /// Each click builds a new dropdown form seeded with the current _mediatype, so the list
        /// can show which entry is in effect.
        /// </summary>
        private void listBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Builds the media-type dropdown from the children of dictionary entry "267", with an
            // "all" entry of id -1 inserted at the top.
            List<sys_dic> list = DalSysdic.GetChild("267");
            sys_dic condition = new sys_dic() { id = -1, dic_name = "全部" };
            list.Insert(0, condition);
            FrmMediaTypeList f = new FrmMediaTypeList(list, _mediatype);
            f.Width = listCmb.Width + listBtn.Width;
            // The dropdown is a separate top-level form, so the point 3 px below the combo box's
            // bottom edge is converted to screen coordinates.
            f.Location = this.PointToScreen(new Point(listCmb.Location.X, listCmb.Location.Y + (listCmb.Height + 3)));
            // Location and width are set again after Show so the dropdown opens under the combo
            // box and matches its width plus the button's.
            f.Show(this);
            f.Location = this.PointToScreen(new Point(listCmb.Location.X, listCmb.Location.Y + (listCmb.Height + 3)));
            f.Width = listCmb.Width + listBtn.Width;
            // Picks go to dlg_MediaTypeChanged, which updates the filter and re-runs a search that
            // is on screen.
            f.MediaTypeChanged += new EventHandler<MediatypeChangedArgs>(dlg_MediaTypeChanged);
            // The dropdown closes itself when it loses focus.
            f.Deactivate += new EventHandler(dlg_Deactivate);
        }

        /// <summary>
        /// Removes subscriptions made in Registor; event removal matches a handler by its target
        /// and method, so the new delegate instances here detach the earlier ones. It runs from
        /// FormClosed and again from Dispose.
        /// </summary>
        private void UnRegistor()
        {
            this.FormClosed -= new FormClosedEventHandler(FrmResource_FormClosed);
            this.pageCtrl.SizeChanged -= new EventHandler(pageCtrl_SizeChanged);
            this.pageCtrl.PageChange -= new EventHandler<PageChangeArgs>(pageCtrl_PageChange);
            this.Load -= new EventHandler(FrmResource_Load);
            this.localBtn.MouseDown -= new MouseEventHandler(localBtn_MouseDown);
            this.publicBtn.MouseDown -= new MouseEventHandler(publicBtn_MouseDown);
            this.otherBtn.MouseDown -= new MouseEventHandler(otherBtn_MouseDown);
            this.shareBtn.MouseDown -= new MouseEventHandler(shareBtn_MouseDown);
            this.selectAllChk.CheckChanged -= new EventHandler(selectAllChk_CheckChanged);
            this.uploadBtn.MouseDown -= new MouseEventHandler(uploadBtn_MouseDown);
            this.deleteBtn.MouseDown -= new MouseEventHandler(deleteBtn_MouseDown);
            this.hideBtn.MouseDown -= new MouseEventHandler(hideBtn_MouseDown);
            this.searchBox.MouseEnter -= new EventHandler(searchBox_MouseEnter);
            this.searchBox.MouseLeave -= new EventHandler(searchBox_MouseLeave);
            // Detaching from the ReaderService singleton matters most, since it would otherwise
            // keep this form alive.
            this._service.ImportCompleted -= new EventHandler(service_ImportCompleted);
            this.pageCtrl.VisibleChanged -= new EventHandler(pageCtrl_VisibleChanged);
            this.searchBtn.MouseEnter -= new EventHandler(searchBtn_MouseEnter);
            this.searchBtn.MouseLeave -= new EventHandler(searchBtn_MouseLeave);
            this.searchBtn.MouseDown -= new MouseEventHandler(searchBtn_MouseDown);
        }

        /// <summary>
        /// Detaches the handlers as soon as the window closes, before it is disposed.
        /// </summary>
        private void FrmResource_FormClosed(object sender, FormClosedEventArgs e)
        {
            UnRegistor();
        }

        /// <summary>
        /// Centres the pager horizontally and keeps its vertical position; for example a form 444
        /// px wide and a 189 px pager give x = (444 - 189) / 2 = 127.
        /// </summary>
        private void AdjustPageControl()
        {
            pageCtrl.Location = new Point((this.Width - pageCtrl.Width) / 2, pageCtrl.Location.Y);
        }

        private void AdjustTabButtons()
        {
            localBtn.Adjust();
            publicBtn.Adjust();
            otherBtn.Adjust();
            shareBtn.Adjust();
        }

        /// <summary>
        /// Creates the shared message panel at full form width, hidden until a view has nothing to
        /// list; its text is replaced through SetInfomation.
        /// </summary>
        private void AddErrorPanel()
        {
            _infopanel = new ErrorPanel(string.Empty, ErrorType.NORMAL, "");
            _infopanel.Size = new Size(Width, _infopanel.Height);
            // The message panel sits at y = 130, over the resource list area.
            _infopanel.Location = new Point(0, 130);
            _infopanel.Visible = false;
            this.Controls.Add(_infopanel);
        }

        private void AddSearchInfoPanel()
        {
            // The header takes the tab strip's row (y = 45, 30 px high, like the tab buttons),
            // which ToSearchType hides during a search.
            _searchinfopanel.Size = new Size(Width, 30);
            _searchinfopanel.Location = new Point(0, 45);
            this.Controls.Add(_searchinfopanel);
            _searchinfopanel.Visible = false;
            _searchinfopanel.BackColor = Color.Transparent;
            // Back leaves search mode and returns to the view stored in _viewtype.
            _searchinfopanel.Back += new EventHandler(_searchinfopanel_Back);
        }

        /// <summary>
        /// Builds the runtime parts in order: search header, message panel, then the three resource
        /// lists, before centring the pager and setting the starting tab. _infopanel has to exist
        /// before any view method runs, since each of them shows or hides it.
        /// </summary>
        private void Inital()
        {
            // The media filter starts on "all", id -1, matching the first dropdown entry.
            _mediatype = new sys_dic() { id = -1, dic_name = "全部" };
            listCmb.Mediatype = _mediatype;
            AddSearchInfoPanel();
            AddErrorPanel();
            AddResourceControl();
            AdjustPageControl();
            AdjustTabButtons();
            // The local tab starts selected; the other and shared tabs, upload and sync stay
            // hidden.
            _selectedbtn = localBtn;
            localBtn.Selected = true;
            // Open, upload and update requests from the manage dialog go through this helper for
            // the same reader.
            _readBookSvr = new ReadBookServiceHelper(_readerbz);
            otherBtn.Visible = false;
            shareBtn.Visible = false;
            uploadBtn.Visible = false;
            synchronizationBtn.Visible = false;
        }

        //添加资源管理器
        private void AddResourceControl()
        {
            _ires = BookReaderManager.Instance.GetInterface<ILocalResourceManager>(_readerbz, FileDefineService.ReaderResSvr);
            _inres = BookReaderManager.Instance.GetInterface<INetworkResourceManager>(_readerbz, FileDefineService.ReaderNetResSvr);
            // If either manager interface is missing, setup stops and every manager field stays
            // null.
            if (_ires == null || _inres == null) { return; }
            _resManager = _ires as LocalResourceManager;
            _netResManager = _inres as NetworkResourceManager;
            // A cached manager may have been disposed along with an earlier window; it is then
            // rebuilt and registered again so later lookups for this reader get the live instance.
            if (_resManager.IsDisposed)
            {
                _resManager = null;
                _ires = null;
                // The new local manager starts at the book's content page index, taken from the
                // current commodity.
                int index = (int)BookReaderManager.Instance.GetInterface<IReaderData>(_readerbz, FileDefineService.ReaderDataSvr).
                    CurrentCommidity.MultimediaBookModel.commidity_book.content_page_index;
                _ires = new LocalResourceManager(LocalManagerType.NORMAL, _readerbz, index);
                _resManager = _ires as LocalResourceManager;
                BookReaderManager.Instance.RegisterInterface<ILocalResourceManager>(_readerbz, _resManager);
            }
            if (_netResManager.IsDisposed)
            {
                _inres = new NetworkResourceManager(ManagerType.LOCAL_NETWORK, NetworkType.READER);
                _netResManager = _inres as NetworkResourceManager;
                BookReaderManager.Instance.RegisterInterface<INetworkResourceManager>(_readerbz, _netResManager);
            }
            // Search results use a separate manager so the browse list and its paging survive a
            // search and are shown again on Back.
            _searchNetResManager = new NetworkResourceManager(ManagerType.LOCAL_NETWORK, NetworkType.SEARCH);

            // All three managers share the same bounds, 15 px from each side and 87 px from the
            // top, leaving 196 px of height for the tab strip, search bar and bottom buttons.
            _resManager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _resManager.Name = "resManager";
            // For example a 444 × 565 form gives a 414 × 369 list at (15, 87); the four-side
            // anchor keeps those margins when the form is resized.
            _resManager.Size = new Size(this.Width - 30, this.Height - 196);
            _resManager.Location = new Point(15, 87);
            _resManager.Visible = true;
            this.Controls.Add(_resManager);

            _netResManager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _netResManager.Name = "netResManager";
            _netResManager.Size = new Size(this.Width - 30, this.Height - 196);
            _netResManager.Location = new Point(15, 87);
            _netResManager.Visible = false;
            this.Controls.Add(_netResManager);

            // This VisualType is only the starting mode; ToSearchType sets it again for each
            // search scope.
            _searchNetResManager.VisualType = ManagerType.LOCAL_NETWORK;
            _searchNetResManager.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _searchNetResManager.Name = "searchLocalManager";
            _searchNetResManager.Size = new Size(this.Width - 30, this.Height - 196);
            _searchNetResManager.Location = new Point(15, 87);
            _searchNetResManager.Visible = false;
            this.Controls.Add(_searchNetResManager);

            //事件注册

            _resManager.SelectedAll += new SelectedAllResourceEventHandler(resManager_SelectedAll);
            _resManager.SelectedResource += new SelectedResourceEventHandler(resManager_SelectedResource);
            _resManager.ManageResource += new ManageResourceEventHandler(resManager_ManageResource);
            _netResManager.PreViewEvent += new ResourcePreViewHandler(netResManager_PreViewEvent);
            _searchNetResManager.PreViewEvent += new ResourcePreViewHandler(netResManager_PreViewEvent);
        }

        /// <summary>
        /// Returns at once for a button that is not directly on this form. It does not mark the
        /// clicked button; the To*ViewType methods set Selected on it.
        /// </summary>
        private void ToRadio(TwoTypeButton button)
        {
            // Makes tab buttons in the same GroupId behave like radio buttons: every other
            // selected button in the group is cleared.
            if (!this.Controls.Contains(button)) { return; }
            var normalbtns = this.Controls.Cast<Control>().Where(item => item is TwoTypeButton && item != button);
            if (normalbtns.Count() < 1) { return; }
            var ctiveButtons = normalbtns.Cast<TwoTypeButton>();
            ctiveButtons = ctiveButtons.Where(item => item.GroupId == button.GroupId && item.Selected);
            if (ctiveButtons.Count() > 0)
            {
                foreach (TwoTypeButton b in ctiveButtons)
                {
                    b.Selected = false;
                }
            }
        }

        /// <summary>
        /// The designer leaves these images null; they are set here for the normal, pressed and
        /// hover states.
        /// </summary>
        private void LoadImage()
        {
            searchBtn.NormalImage = ImageResource.read_frmResource_srch_btn;
            searchBtn.DownImage = ImageResource.read_frmResource_srch_btn_down;
            searchBtn.OverImage = ImageResource.read_frmResource_srch_btn_over;
            listBtn.NormalImage = ImageResource.read_frmResource_list_up;
            listBtn.DownImage = ImageResource.read_frmResource_list_down;
            listBtn.OverImage = ImageResource.read_frmResource_list_over;
        }

        /// <summary>
        /// Each call adds another Tick handler to the same timer, so timer_Tick may run more than
        /// once per tick after several mouse-leave events; it only hides the search popup, so
        /// repeated runs have no further effect.
        /// </summary>
        private void StartTimer()
        {
            if (_timer == null) { _timer = new Timer(); }
            // A 100 ms delay lets the pointer move between the search box, the button and the
            // popup without the popup closing.
            _timer.Interval = 100;
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Start();
        }

        /// <summary>
        /// Switches to the tab named by the enum value; a value outside the four cases only updates
        /// _viewtype.
        /// </summary>
        public void ChangeViewType(ResourceViewType viewtype)
        {
            _viewtype = viewtype;
            switch (_viewtype)
            {
                case ResourceViewType.LOCAL: ToLocalViewType(); break;
                case ResourceViewType.PUBLIC: ToPublicViewType(); break;
                case ResourceViewType.OTHER: ToOtherViewType(); break;
                case ResourceViewType.SHARE: ToShareViewType(); break;
            }
        }

        /// <summary>
        /// Shows the local list, or the empty message when it has no items, and brings back the
        /// local action controls.
        /// </summary>
        public void ToLocalViewType()
        {
            // During a keyword search only the remembered view type changes; the visible search
            // results stay until the user clicks Back, which then restores this view.
            if (_searching) { _viewtype = ResourceViewType.LOCAL; return; }
            // May be called from a worker thread; the whole switch is marshalled to the UI thread
            // because it touches controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ToLocalViewType));
                return;
            }
            _viewtype = ResourceViewType.LOCAL;
            if (_selectedbtn != this.localBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = localBtn;
                localBtn.Selected = true;
            }
            // The pager takes the local manager's own page count and current page, not the catalog
            // values in _curindex and _pagecount.
            pageCtrl.SetPage(_resManager.PageCount, _resManager.CurrentPage);
            if (_resManager.Resources.Count > 0)
            {
                _infopanel.Visible = false;
                _resManager.Visible = true;
            }
            else
            {
                _beforesearchinfo = "当前没有资源，通过拖拽添加本地资源和在线资源。";
                _infopanel.SetInfomation("当前没有资源，通过拖拽添加本地资源和在线资源。", ErrorType.NORMAL, "");
                _infopanel.Visible = true;
                _resManager.Visible = false;
            }
            _searchinfopanel.Visible = false;
            _searchNetResManager.Visible = false;
            _netResManager.Visible = false;
            // Upload and sync are not made visible here; they stay as Inital left them.
            selectAllChk.Visible = true;
            deleteBtn.Visible = true;
            hideBtn.Visible = true;
        }

        /// <summary>
        /// Loads page 1 of the public catalog, 20 items, filtered by the chapter ids of the current
        /// pages and the book's publisher, grade and subject, and shows it in the network list. The
        /// request finishes before any control changes.
        /// </summary>
        private void ToPublicViewType()
        {
            _viewtype = ResourceViewType.PUBLIC;
            if (_selectedbtn != publicBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = publicBtn;
                publicBtn.Selected = true;
            }
            DateTime startTime1 = DateTime.Now;
            ResourceSearchResult pagination = ResourceSearchService.GetPublicResource(1, 20, "", "",
                                              GetChapterIds(),
                                              GlobalVariant.Instance.MbookAttribute.publisher_id,
                                              GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                              GlobalVariant.Instance.MbookAttribute.subject_id, "", "", "");
            // The request time and the list-fill time are logged as separate measurements.
            DebugHelper.PerformanceCounter("性能测试-打开公共资源网络获取耗时", startTime1);
            DateTime startTime2 = DateTime.Now;
            FillData(pagination);
            DebugHelper.PerformanceCounter("性能测试-打开公共资源列表展示耗时", startTime2);
            // The display mode is set after FillData has replaced the items.
            _netResManager.VisualType = ManagerType.LOCAL_NETWORK;
            if (_netResManager.Resources.Count == 0)
            {
                _beforesearchinfo = "当前没有对应的资源";
                _infopanel.SetInfomation("当前没有对应的资源", ErrorType.NORMAL, "");
                _netResManager.Visible = false;
                _infopanel.Visible = true;
            }
            else
            {
                _infopanel.Visible = false;
                _netResManager.Visible = true;
            }
            AdjustNetmanager();
            _searchinfopanel.Visible = false;
            _searchNetResManager.Visible = false;
            _resManager.Visible = false;
            // Local actions are hidden here; select-all, delete and hide act only on _resManager.
            selectAllChk.Visible = false;
            uploadBtn.Visible = false;
            synchronizationBtn.Visible = false;
            deleteBtn.Visible = false;
            hideBtn.Visible = false;
        }

        /// <summary>
        /// Same flow as the public tab, using the third-party catalog and the TRIPART display mode.
        /// </summary>
        private void ToOtherViewType()
        {
            _viewtype = ResourceViewType.OTHER;
            if (_selectedbtn != otherBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = otherBtn;
                otherBtn.Selected = true;
            }
            DateTime startTime1 = DateTime.Now;
            ResourceSearchResult pagination = ResourceSearchService.GetTeacherOtherResource(1, 20, "", "",
                                                                                            GetChapterIds(),
                                                                                            GlobalVariant.Instance.MbookAttribute.publisher_id,
                                                                                            GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                                                                            GlobalVariant.Instance.MbookAttribute.subject_id, "", "", "");
            DebugHelper.PerformanceCounter("性能测试-打开第三方资源网络获取耗时", startTime1);
            DateTime startTime2 = DateTime.Now;
            FillData(pagination);
            DebugHelper.PerformanceCounter("性能测试-打开第三方资源列表展示耗时", startTime2);
            _netResManager.VisualType = ManagerType.TRIPART_NETWORK;
            if (_netResManager.Resources.Count == 0)
            {
                _beforesearchinfo = "当前没有对应的资源";
                _infopanel.SetInfomation("当前没有对应的资源", ErrorType.NORMAL, "");
                _netResManager.Visible = false;
                _infopanel.Visible = true;
            }
            else
            {
                _infopanel.Visible = false;
                _netResManager.Visible = true;
            }

            AdjustNetmanager();
            _searchinfopanel.Visible = false;
            _searchNetResManager.Visible = false;
            _resManager.Visible = false;
            selectAllChk.Visible = false;
            uploadBtn.Visible = false;
            synchronizationBtn.Visible = false;
            deleteBtn.Visible = false;
            hideBtn.Visible = false;
        }

        /// <summary>
        /// Same flow as the public tab, but the shared catalog also takes the user's organisation
        /// id and the GROUP scope.
        /// </summary>
        private void ToShareViewType()
        {
            _viewtype = ResourceViewType.SHARE;
            if (_selectedbtn != shareBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = shareBtn;
                shareBtn.Selected = true;
            }
            DateTime startTime1 = DateTime.Now;
            ResourceSearchResult pagination = ResourceSearchService.SearchShareResource(1, 20, "", "",
                                                                                           GetChapterIds(),
                                                                                           GlobalVariant.Instance.MbookAttribute.publisher_id,
                                                                                           GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                                                                           GlobalVariant.Instance.MbookAttribute.subject_id, "",
                                                                                           "",
                                                                                           GlobalVariant.Instance.User.org_id,
                                                                                           ResourceSearchType.GROUP);
            DebugHelper.PerformanceCounter("性能测试-打开共建共享资源网络获取耗时", startTime1);
            DateTime startTime2 = DateTime.Now;
            FillData(pagination);
            DebugHelper.PerformanceCounter("性能测试-打开共建共享资源列表展示耗时", startTime2);
            _netResManager.VisualType = ManagerType.SHARE_RESOURCE;
            if (_netResManager.Resources.Count == 0)
            {
                _beforesearchinfo = "当前没有对应的资源";
                _infopanel.SetInfomation("当前没有对应的资源", ErrorType.NORMAL, "");
                _netResManager.Visible = false;
                _infopanel.Visible = true;
            }
            else
            {
                _infopanel.Visible = false;
                _netResManager.Visible = true;
            }
            AdjustNetmanager();
            _searchinfopanel.Visible = false;
            _searchNetResManager.Visible = false;
            _resManager.Visible = false;
            selectAllChk.Visible = false;
            uploadBtn.Visible = false;
            synchronizationBtn.Visible = false;
            deleteBtn.Visible = false;
            hideBtn.Visible = false;
        }

        /// <summary>
        /// Forces the local tab to be selected and shows only the message panel.
        /// </summary>
        public void ToEmptyView(string msg)
        {
            if (_selectedbtn != localBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = localBtn;
                localBtn.Selected = true;
            }
            // The search list, the search header and _viewtype are left as they are.
            _resManager.Visible = false;
            _netResManager.Visible = false;
            _beforesearchinfo = msg;
            _infopanel.SetInfomation(msg, ErrorType.NORMAL, "");
            _infopanel.Visible = true;
        }

        /// <summary>
        /// Puts the network list back at the shared bounds: 15 px side margins, top edge at 87 and
        /// 196 px less than the form height.
        /// </summary>
        private void AdjustNetmanager()
        {
            _netResManager.Size = new Size(this.Width - 30, this.Height - 196);
            _netResManager.Location = new Point(15, 87);
        }

        public void SetPageControl(int count, int index)
        {
            // Only local view drives the pager from outside; network views set it from their own
            // search results.
            if (_viewtype != ResourceViewType.LOCAL) { return; }
            pageCtrl.SetPage(count, index);
        }

        //获取本课章节ID
        private string GetChapterIds()
        {
            IReaderData data = BookReaderManager.Instance.GetInterface<IReaderData>(_readerbz, FileDefineService.ReaderDataSvr);
            List<Charpter> nodes = new List<Charpter>();
            foreach (int index in data.Pages)
            {
                Charpter[] nds = data.GetMinLevelNodes(index);
                if (nds.Count() > 0)
                {
                    nodes.AddRange(nds);
                }
            }
            string ids = "";
            foreach (Charpter node in nodes)
            {
                if (ids.Length > 0)
                {
                    ids = string.Format("{0},{1}", ids, node.pid);
                }
                else
                {
                    ids = string.Format("{0}", node.pid);
                }
            }
            return ids;
        }

        /// <summary>
        /// Puts one catalog result page into the network list, the pager and _curindex/_pagecount.
        /// A null result or a zero count resets the pager and both fields to 1 and clears the list.
        /// </summary>
        private void FillData(ResourceSearchResult rev)
        {
            if (rev == null)
            {
                _netResManager.Resources = new List<ResourceSearchVo>();
                pageCtrl.SetPage(1, 1);
                _curindex = 1;
                _pagecount = 1;
                _netResManager.Clear();
                return;
            }
            // A zero count clears the list but leaves Resources unchanged, unlike the null branch
            // above, which assigns a fresh empty list.
            if (rev._APP_RESULT_COUNT == 0)
            {
                pageCtrl.SetPage(1, 1);
                _curindex = 1;
                _pagecount = 1;
                _netResManager.Clear();
                return;
            }
            // Page count rounds up: 45 results with a page size of 20 gives 45 / 20 = 2 plus one
            // for the remainder 5, so 3 pages.
            int ps = rev._APP_RESULT_COUNT / _netResManager.PageSize;
            if (rev._APP_RESULT_COUNT % _netResManager.PageSize > 0)
                ps++;
            // _APP_P_NO is the page number reported by the result; it feeds both the pager and
            // _curindex, so the pager shows the page actually returned.
            pageCtrl.SetPage(ps, rev._APP_P_NO);
            List<ResourceSearchVo> vos = new List<ResourceSearchVo>();
            if (rev._APP_RESULT_LIST != null)
            {
                vos.AddRange(rev._APP_RESULT_LIST);
            }
            _netResManager.Resources = vos;
            _curindex = rev._APP_P_NO;
            _pagecount = ps;
        }

        /// <summary>
        /// Ignored while searching so that background reloads do not replace the search results on
        /// screen.
        /// </summary>
        public void Reload()
        {
            if (_searching) { return; }
            // Network tabs are not reloaded here; only the local view is rebuilt, or replaced by
            // the empty message when it has no items.
            if (_viewtype == ResourceViewType.LOCAL)
            {
                if (_resManager.Resources.Count == 0)
                {
                    ToEmptyView("当前没有资源，通过拖拽添加本地资源和在线资源。");
                    return;
                }
                ToLocalViewType();
            }
        }

        /// <summary>
        /// Runs one page of a keyword search in the given scope, 20 per page, and shows the results
        /// or a zero-hit message. Unlike the tab views, no chapter, publisher, grade or subject
        /// filter is sent; only the keyword, the media type and, for the shared scope, the
        /// organisation id.
        /// </summary>
        private void SearchByKeyword(int index, string keyword, ResourceViewType searchType)
        {
            ResourceSearchResult pagination = null;
            //选择的媒体类型
            string strdic = listCmb.Mediatype.id.ToString();
            switch (searchType)
            {
                case ResourceViewType.PUBLIC:
                    pagination = ResourceSearchService.GetPublicResource(index, 20, "", keyword, "", "", "",
                                                                         "", "", strdic, "");
                    FillSearchData(pagination);
                    break;
                case ResourceViewType.OTHER:
                    pagination = ResourceSearchService.GetTeacherOtherResource(index, 20, "", keyword, "",
                                                                               "", "", "", "", strdic,
                                                                               "");
                    FillSearchData(pagination);
                    break;
                case ResourceViewType.SHARE:
                    pagination = ResourceSearchService.SearchShareResource(index, 20, "", keyword, "", "", "",
                                                                         "", "", strdic, GlobalVariant.Instance.User.org_id,
                                                                         ResourceSearchType.GROUP);
                    FillSearchData(pagination);
                    break;
            }
            // All three lists are hidden when nothing is found, and the message panel shows the
            // keyword with a count of 0 in its KEYWORD style.
            if (_searchNetResManager.Resources.Count == 0)
            {
                _resManager.Visible = false;
                _netResManager.Visible = false;
                _searchNetResManager.Visible = false;
                _infopanel.Visible = true;
                _infopanel.SetInfomation(string.Format("Hi,您目前在全站搜索关键字\"{0}\",共找到0个内容", keyword), ErrorType.KEYWORD, keyword);
            }
            else
            {
                _resManager.Visible = false;
                _netResManager.Visible = false;
                _searchNetResManager.Visible = true;
                _infopanel.Visible = false;
                // The search list gets the same bounds as the other lists each time it is shown.
                _searchNetResManager.Size = new Size(this.Width - 30, this.Height - 196);
                _searchNetResManager.Location = new Point(15, 87);
            }
        }

        /// <summary>
        /// Loads a search result page into the search list and pager and writes the header: the
        /// scope label from _searchtype followed by the total, e.g. 45 hits give a 3-page pager and
        /// a count of 45. _curindex and _pagecount are left alone, so Back can restore the catalog
        /// page.
        /// </summary>
        private void FillSearchData(ResourceSearchResult rev)
        {
            string head = string.Empty;
            switch (_searchtype)
            {
                case ResourceViewType.PUBLIC: head = "公共资源"; break;
                case ResourceViewType.OTHER: head = "第三方资源"; break;
                case ResourceViewType.SHARE: head = "共建共享资源"; break;
            }
            // A null result clears the search list and shows a count of 0; the resource list is
            // left untouched here.
            if (rev == null)
            {
                List<ResourceSearchVo> list = new List<ResourceSearchVo>();
                _searchNetResManager.Resources = list;
                pageCtrl.SetPage(1, 1);
                head = string.Format("{0}搜索结果共0条", head);
                _searchinfopanel.SetInfomation(head, "0");
                return;
            }
            // Same rounding as FillData, using the search manager's page size; the result list may
            // be null even when a count is returned, so only a non-null list is copied.
            int ps = rev._APP_RESULT_COUNT / _searchNetResManager.PageSize;
            if (rev._APP_RESULT_COUNT % _searchNetResManager.PageSize > 0)
                ps++;
            List<ResourceSearchVo> vos = new List<ResourceSearchVo>();
            if (rev._APP_RESULT_LIST != null)
            {
                vos.AddRange(rev._APP_RESULT_LIST);
            }
            _searchNetResManager.Resources = vos;
            pageCtrl.SetPage(ps, rev._APP_P_NO);
            head = string.Format("{0}搜索结果共{1}条", head, rev._APP_RESULT_COUNT);
            _searchinfopanel.SetInfomation(head, rev._APP_RESULT_COUNT.ToString());
        }

        /// <summary>
        /// During search, all tabs and local action buttons are hidden, and the search manager's
        /// display mode follows the chosen scope.
        /// </summary>
        private void ToSearchType(ResourceViewType viewtype)
        {
            selectAllChk.Visible = false;
            uploadBtn.Visible = false;
            synchronizationBtn.Visible = false;
            deleteBtn.Visible = false;
            hideBtn.Visible = false;
            localBtn.Visible = false;
            publicBtn.Visible = false;
            otherBtn.Visible = false;
            shareBtn.Visible = false;
            // The search header takes the row freed by the hidden tab buttons.
            _searchinfopanel.Visible = true;
            switch (viewtype)
            {
                case ResourceViewType.PUBLIC:
                    _searchNetResManager.VisualType = ManagerType.LOCAL_NETWORK;
                    break;
                case ResourceViewType.OTHER:
                    _searchNetResManager.VisualType = ManagerType.TRIPART_NETWORK;
                    break;
                case ResourceViewType.SHARE:
                    _searchNetResManager.VisualType = ManagerType.SHARE_RESOURCE;
                    break;
            }
        }

        /// <summary>
        /// Back path for the local tab: reselects localBtn and shows either the local list with its
        /// own paging or the saved empty message.
        /// </summary>
        private void BackToLocalViewType()
        {
            localBtn.Selected = true;
            if (_selectedbtn != localBtn)
            {
                _selectedbtn.Selected = false;
                _selectedbtn = localBtn;
            }
            // An empty local list gets the message saved before the search and a single-page
            // pager.
            if (_resManager.Resources.Count == 0)
            {
                _infopanel.SetInfomation(_beforesearchinfo, ErrorType.NORMAL, "");
                pageCtrl.SetPage(1, 1);
                _infopanel.Visible = true;
                _resManager.Visible = false;
            }
            else
            {
                _infopanel.Visible = false;
                _resManager.Visible = true;
                pageCtrl.SetPage(_resManager.PageCount, _resManager.CurrentPage);
            }
        }

        /// <summary>
        /// Back path for the network tabs: it reshows _netResManager as it was left, or the saved
        /// message when it is empty, and hides the search list and header.
        /// </summary>
        private void BackToNetworkViewType()
        {
            if (_netResManager.Resources.Count == 0)
            {
                _infopanel.Visible = true;
                _searchNetResManager.Visible = false;
                _searchinfopanel.Visible = false;
                _infopanel.SetInfomation(_beforesearchinfo, ErrorType.NORMAL, "");
            }
            else
            {
                _netResManager.Visible = true;
                _searchNetResManager.Visible = false;
                _searchinfopanel.Visible = false;
            }
            // Restores the network page position saved by FillData before the search changed the
            // pager.
            pageCtrl.SetPage(_pagecount, _curindex);
        }

        /// <summary>
        /// The pager is synced first, then Reload, which does nothing during a search.
        /// </summary>
        public void ImportCompleted()
        {
            pageCtrl.SetPage(_resManager.PageCount, _resManager.CurrentPage);
            Reload();
        }

        #region 按钮事件

        //分页控件事件
        private void pageCtrl_PageChange(object sender, PageChangeArgs e)
        {
            // While searching, paging re-runs the keyword search for the requested page instead of
            // browsing chapter resources.
            if (_searching)
            {
                ToSearchType(_searchFrm.ViewType);
                SearchByKeyword(e.Index, _keyword, _searchtype);
                return;
            }
            if (_viewtype == ResourceViewType.LOCAL)
            {
                // The local manager pages its own items, so no request is made.
                _resManager.CurrentPage = e.Index;
            }
            else
            {
                switch (_viewtype)
                {
                    case ResourceViewType.PUBLIC:
                        ResourceSearchResult pagination1 = ResourceSearchService.GetPublicResource(e.Index, 20, "", "",
                                            GetChapterIds(),
                                            GlobalVariant.Instance.MbookAttribute.publisher_id,
                                            GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                            GlobalVariant.Instance.MbookAttribute.subject_id, "", "", "");
                        FillData(pagination1);
                        break;
                    case ResourceViewType.OTHER:
                        ResourceSearchResult pagination2 = ResourceSearchService.GetTeacherOtherResource(e.Index, 20, "", "",
                                                                                                                   GetChapterIds(),
                                            GlobalVariant.Instance.MbookAttribute.publisher_id,
                                            GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                            GlobalVariant.Instance.MbookAttribute.subject_id, "", "", "");
                        FillData(pagination2);
                        break;
                    // Paging the shared tab calls SearchShareResource, as opening that tab does.
                    case ResourceViewType.SHARE:
                        ResourceSearchResult pagination3 =
                            ResourceSearchService.SearchShareResource(e.Index, 20, "", "",
                                                                       GetChapterIds(),
                                                                       GlobalVariant.Instance.MbookAttribute.publisher_id,
                                                                       GlobalVariant.Instance.MbookAttribute.grade_level_id,
                                                                       GlobalVariant.Instance.MbookAttribute.subject_id, "",
                                                                       "",
                                                                       GlobalVariant.Instance.User.org_id,
                                                                       ResourceSearchType.GROUP);
                        FillData(pagination3);
                        break;
                }
            }
            // Re-checks emptiness after paging, because FillData can clear the list when a page
            // returns no results.
            if (_viewtype == ResourceViewType.PUBLIC ||
                _viewtype == ResourceViewType.OTHER ||
                _viewtype == ResourceViewType.SHARE)
            {
                if (_netResManager.Resources.Count == 0)
                {
                    _infopanel.SetInfomation("当前没有对应的资源", ErrorType.NORMAL, "");
                    _netResManager.Visible = false;
                    _infopanel.Visible = true;
                }
                else
                {
                    _infopanel.Visible = false;
                    _netResManager.Visible = true;
                }
            }
        }

        //分页控件大小改变
        private void pageCtrl_SizeChanged(object sender, EventArgs e)
        {
            AdjustPageControl();
        }

        //窗体加载
        private void FrmResource_Load(object sender, EventArgs e)
        {
            DebugHelper.PerformanceCounter("性能测试-显示资源中心窗体结束");
        }

        /// <summary>
        /// Records a timed user action named after the control, e.g. "read_resource_shareBtn".
        /// </summary>
        private void LogUserAction(string obj)
        {
            MyApp.Facade.BusLayer().UserAction.AddUserActionTime("read_resource_" + obj);
        }

        //共建共享资源
        private void shareBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("shareBtn");
            DateTime startTime = DateTime.Now;
            TwoTypeButton activeButton = sender as TwoTypeButton;
            ToRadio(activeButton);
            ToShareViewType();
            DebugHelper.PerformanceCounter("性能测试-共建共享资源打开耗时", startTime);
        }

        //其他资源
        private void otherBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("otherBtn");
            DateTime startTime = DateTime.Now;
            TwoTypeButton activeButton = sender as TwoTypeButton;
            ToRadio(activeButton);
            ToOtherViewType();
            DebugHelper.PerformanceCounter("性能测试-第三方资源打开耗时", startTime);
        }

        //公共资源
        private void publicBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("publicBtn");
            DateTime startTime = DateTime.Now;
            TwoTypeButton activeButton = sender as TwoTypeButton;
            ToRadio(activeButton);
            ToPublicViewType();
            DebugHelper.PerformanceCounter("性能测试-公共资源打开耗时", startTime);
        }

        //本地资源
        private void localBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Unlike the network tabs, the local tab requests no catalog; it only reshows the
            // local list.
            LogUserAction("localBtn");
            DateTime startTime = DateTime.Now;
            TwoTypeButton activeButton = sender as TwoTypeButton;
            ToRadio(activeButton);
            ToLocalViewType();
            DebugHelper.PerformanceCounter("性能测试-我的资源打开耗时", startTime);
        }

        //本地资源隐藏
        private void hideBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("hideBtn");
            // The label toggles between hide and show text; the service is called on every click
            // either way.
            if (hideBtn.Text == "隐藏") { hideBtn.Text = "显示"; }
            else if (hideBtn.Text == "显示") { hideBtn.Text = "隐藏"; }
            _service.DisplayResources(_readerbz);
        }

        //删除
        private void deleteBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("deleteBtn");
            List<ResourceVo> list = _resManager.GetSelectedResource();
            if (list.Count == 0) { return; }
            // Nothing happens when no local resources are selected.
            _service.DeleteResource(_readerbz, list);
            pageCtrl.SetPage(_resManager.PageCount, _resManager.CurrentPage);
            ToLocalViewType();
        }

        //上传
        private void uploadBtn_MouseDown(object sender, MouseEventArgs e)
        {
            LogUserAction("uploadBtn");
            List<ResourceVo> list = _resManager.GetSelectedResource();
            if (list.Count == 0) { return; }
            _service.UploadResource(_readerbz, list);
        }

        //全选复选框
        private void selectAllChk_CheckChanged(object sender, EventArgs e)
        {
            _resManager.SelectedAllResource(selectAllChk.Checked);
        }

        //关键字搜索按钮
        void searchBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // An empty keyword does nothing; the view type before the search is saved and the
            // search flag is set before any results are shown.
            if (searchBox.Keywrod.Length == 0) { return; }
            _beforesearchtype = _viewtype;
            _searching = true;
            // The search scope comes from the popup's selected view type, so the popup must
            // already exist; it is created when the pointer first enters the search box or search
            // button.
            _searchtype = _searchFrm.ViewType;
            _keyword = searchBox.Keywrod;
            ToSearchType(_searchFrm.ViewType);
            SearchByKeyword(1, searchBox.Keywrod, _searchFrm.ViewType);

            // Logs the search as a user action, with the keyword and the scope as key-value pairs.
            MyApp.Facade.BusLayer().UserAction.AddUserAction(
                "read_resource_searchBtn", DateTime.Now, "search",
                new ValueKeyPair[]
                {
                    new ValueKeyPair("keyword", searchBox.Keywrod),
                    new ValueKeyPair("viewtype", _searchFrm.ViewType.ToString())
                });
        }

        #endregion

        #region 搜索框事件

        //搜索按钮鼠标划入
        private void searchBtn_MouseEnter(object sender, EventArgs e)
        {
            // Shared by the search box, the search button and the popup: entering any of them
            // cancels the pending hide, and leaving any of them restarts the 100 ms countdown.
            _dispschfrm = true;
            _timer.Enabled = false;
            _timer.Stop();
            if (_searchFrm == null)
            {
                _searchFrm = new frmResSearch();
                _searchFrm.MouseEnter += new EventHandler(searchFrm_MouseEnter);
                _searchFrm.MouseLeave += new EventHandler(searchFrm_MouseLeave);
            }
            // The popup is shown first and positioned afterwards, just below the search box in
            // screen coordinates.
            if (!_searchFrm.Visible)
            {
                Point pos = this.PointToScreen(searchBox.Location);
                _searchFrm.Show(this);
                _searchFrm.Location = new Point(pos.X, pos.Y + searchBox.Height);
                // The popup is sized to 109 × 31 each time it is reopened.
                _searchFrm.Size = new Size(109, 31);
            }
        }

        //搜索按钮鼠标离开
        private void searchBtn_MouseLeave(object sender, EventArgs e)
        {
            _dispschfrm = false;
            StartTimer();
        }

        //搜索框鼠标划入
        private void searchBox_MouseEnter(object sender, EventArgs e)
        {
            _dispschfrm = true;
            _timer.Enabled = false;
            _timer.Stop();
            if (_searchFrm == null)
            {
                _searchFrm = new frmResSearch();
                _searchFrm.MouseEnter += new EventHandler(searchFrm_MouseEnter);
                _searchFrm.MouseLeave += new EventHandler(searchFrm_MouseLeave);
            }
            if (!_searchFrm.Visible)
            {
                Point pos = this.PointToScreen(searchBox.Location);
                _searchFrm.Show(this);
                _searchFrm.Location = new Point(pos.X, pos.Y + searchBox.Height);
                _searchFrm.Size = new Size(109, 31);
            }
        }

        /// <summary>
        /// Leaving the popup starts the same 100 ms hide countdown as leaving the box or the
        /// button.
        /// </summary>
        private void searchFrm_MouseLeave(object sender, EventArgs e)
        {
            _dispschfrm = false;
            StartTimer();
        }

        /// <summary>
        /// Entering the popup cancels the countdown, so the popup stays open while the pointer
        /// moves onto it.
        /// </summary>
        private void searchFrm_MouseEnter(object sender, EventArgs e)
        {
            _dispschfrm = true;
            _timer.Enabled = false;
            _timer.Stop();
        }

        //搜索框鼠标离开
        private void searchBox_MouseLeave(object sender, EventArgs e)
        {
            _dispschfrm = false;
            StartTimer();
        }

        //搜索框隐藏计时器
        private void timer_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Enabled = false;
            (sender as Timer).Stop();
            // The popup stays open while the pointer is over the search box, the search button or
            // the popup itself; each of those handlers sets _dispschfrm to true and stops this
            // timer.
            if (!_dispschfrm) { _searchFrm.Visible = false; }
        }

        #endregion

        //后台加载完成
        private void service_ImportCompleted(object sender, EventArgs e)
        {
            // After a background import the local list is reloaded from storage; the pager is
            // updated only when the local tab is active.
            List<ResourceVo> list = _service.ConvertToVo(_service.QureyLocalResources(_readerbz, _commidity));
            // The local list is refreshed even while a network tab or a search is shown, so it is
            // current when the local view returns.
            _resManager.Resources = list;
            _resManager.RefreshGrid();
            SetPageControl(_resManager.PageCount, _resManager.CurrentPage);
        }

        //全选事件
        private void resManager_SelectedAll(object sender, SelectedAllArgs e)
        {
            // Keeps the select-all checkbox in step with the manager's selection.
            if (e.SelectedAll)
            {
                selectAllChk.Checked = true;
            }
            else
            {
                selectAllChk.Checked = false;
            }
        }

        //pageCtrl切换事件
        private void pageCtrl_VisibleChanged(object sender, EventArgs e)
        {
            // A fresh one-shot timer is made on every visibility change and is disposed by its own
            // tick handler.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += new EventHandler(tmptimer_Tick);
            timer.Start();
        }

        //临时计时器
        void tmptimer_Tick(object sender, EventArgs e)
        {
            this.Refresh();
            Timer timer = sender as Timer;
            // The page index and count are read before the temporary SetPage so they can be put
            // back unchanged.
            int index = pageCtrl.Index;
            int count = pageCtrl.Count;
            // Any page state different from the current one works here; it only has to differ so
            // that the second SetPage call below repaints.
            pageCtrl.SetPage(9, 3);
            pageCtrl.SetPage(count, index);
            // The temporary timer stops and disposes itself after its single tick.
            timer.Stop();
            timer.Enabled = false;
            timer.Dispose();
        }

        //预览功能
        private void netResManager_PreViewEvent(object sender, PreViewEventArgs e)
        {
            FrmPreView preViewFrm = new FrmPreView(_readerbz);
            // The preview type follows the search scope while searching and the current tab
            // otherwise; the local tab keeps the GROUP default.
            ResourceSearchType type = ResourceSearchType.GROUP;
            if (_searching)
            {
                switch (_searchtype)
                {
                    case ResourceViewType.PUBLIC:
                        type = ResourceSearchType.PUBLIC;
                        break;
                    case ResourceViewType.OTHER:
                        type = ResourceSearchType.OTHER;
                        break;
                    case ResourceViewType.SHARE:
                        type = ResourceSearchType.GROUP;
                        break;
                }
            }
            else
            {
                switch (_viewtype)
                {
                    case ResourceViewType.OTHER:
                        type = ResourceSearchType.OTHER;
                        break;
                    case ResourceViewType.SHARE:
                        type = ResourceSearchType.GROUP;
                        break;
                    case ResourceViewType.PUBLIC:
                        type = ResourceSearchType.PUBLIC;
                        break;
                }
            }
            // The download info pairs the item's view object with the catalog type chosen above.
            ResourceDownloadInfo info = new ResourceDownloadInfo();
            info.type = type;
            info.vo = e.Resource.vo;
            preViewFrm.Resource = info;
            preViewFrm.FormClosed += new FormClosedEventHandler(preViewFrm_FormClosed);
            preViewFrm.Text = info.vo.title;
            preViewFrm.StartPosition = FormStartPosition.CenterScreen;
            preViewFrm.Show(this);
            // A new preview opens minimized when any preview already in the global list is in the
            // Normal state, so existing previews are not covered.
            bool NeedMinimized = false;
            for (int i = 0; i < GlobalVariant.Instance.PreViewList.Count; i++)
            {
                if ((GlobalVariant.Instance.PreViewList[i] as FrmPreView).WindowState == FormWindowState.Normal)
                {
                    NeedMinimized = true;
                    break;
                }
            }
            if (NeedMinimized)
            {
                preViewFrm.WindowState = FormWindowState.Minimized;
            }
            // The window is registered globally and removed again and disposed on close by
            // preViewFrm_FormClosed.
            GlobalVariant.Instance.PreViewList.Add(preViewFrm);
            // The download starts only after the window is shown and registered.
            preViewFrm.DownloadResFile();
        }

        /// <summary>
        /// Opens the modal manage dialog for a local item, starting on the stored upload setting;
        /// after it closes, the chosen action opens, uploads or deletes the item.
        /// </summary>
        void resManager_ManageResource(object sender, ManageResourceArgs e)
        {
            ResourceInfoDlg dlg = new ResourceInfoDlg(e.Resource, ((BookModel)_commidity.MultimediaBookModel).commidity);
            UploadType utype = UploadType.PRIVATE;
            // Any stored setting other than "private" starts the dialog on public upload.
            if (GlobalVariant.Instance.UserConfig.UploadType != "private")
            {
                utype = UploadType.PUBLIC;
            }
            dlg.SetUploadConfig(utype);
            // Saves made while the dialog is open go straight to ManagerDialog_Save.
            dlg.Save += new EventHandler<ResourceVoArgs>(ManagerDialog_Save);
            dlg.ShowDialog();
            ResourceOprate result = dlg.Result;
            switch (result)
            {
                case ResourceOprate.OPEN:
                    _readBookSvr.OpenResource(e.Resource);
                    break;
                case ResourceOprate.UPLOAD:
                    // The dialog's choice becomes "private" or "public"; for example, choosing
                    // public while the stored setting is "private" stores and saves "public".
                    string type = "private";
                    if (dlg.GetUploadConfig() == UploadType.PRIVATE)
                    {
                        type = "private";
                    }
                    else
                    {
                        type = "public";
                    }
                    // The user's upload choice is saved only when it differs from the stored
                    // setting.
                    if (GlobalVariant.Instance.UserConfig.UploadType != type)
                    {
                        GlobalVariant.Instance.UserConfig.UploadType = type;
                        MyApp.Facade.DaoLayer().CreateUserConfigDao().SaveUserConfig(GlobalVariant.Instance.UserConfig);
                    }
                    // Upload type code 3 is sent for public and 4 for private.
                    int uploadtype = 3;
                    if (GlobalVariant.Instance.UserConfig.UploadType == "private")
                    {
                        uploadtype = 4;
                    }

                    IReaderData data = BookReaderManager.Instance.GetInterface<IReaderData>(_readerbz, FileDefineService.ReaderDataSvr);
                    // indexId is the item's page index; the first chapter node on that page
                    // supplies the chapter id and name sent with the upload.
                    int index = dlg.Resource.indexId;
                    Charpter[] nodes = data.GetCharpter(index, false, false);
                    // Upload is skipped without a message when the resource's page has no chapter.
                    if (nodes.Length == 0) { return; }
                    Charpter node = nodes[0];
                    dlg.Resource.chapterId = node.pid;
                    dlg.Resource.chapterName = node.NodeName;
                    // The upload also carries the user's platform id and organisation and the
                    // book's grade, subject and phase.
                    _readBookSvr.UploadResource(dlg.Resource,
                        uploadtype, dlg.Resource.userPlatformId,
                        GlobalVariant.Instance.User.org_id,
                        GlobalVariant.Instance.MbookAttribute.grade_level_id,
                        GlobalVariant.Instance.MbookAttribute.subject_id,
                        GlobalVariant.Instance.MbookAttribute.phase_id, true);
                    break;
                case ResourceOprate.DELETE:
                    // After delete the pager is synced from the local manager, then the local view
                    // is rebuilt, which also switches the empty/non-empty panel.
                    _service.DeleteResource(_readerbz, e.Resource);
                    pageCtrl.SetPage(_resManager.PageCount, _resManager.CurrentPage);
                    ToLocalViewType();
                    break;
                // No further step for SAVE; updates reach _readBookSvr through the Save event.
                case ResourceOprate.SAVE:
                    break;
            }
        }

        /// <summary>
        /// Opens the modal sync dialog with the chapter list, the commodity book and the reader
        /// key.
        /// </summary>
        private void synchronizationBtn_MouseDown(object sender, MouseEventArgs e)
        {
            FrmSynchronizationDlg frmsD = new FrmSynchronizationDlg(_chapters, _commidity.MultimediaBookModel.commidity_book, _readerbz);
            frmsD.ShowDialog();
        }

        /// <summary>
        /// Passes a single item selection in the local list on to the service for this reader.
        /// </summary>
        private void resManager_SelectedResource(object sender, SelectedResourceArgs e)
        {
            _service.SelectResource(_readerbz, e.Resource);
        }

        /// <summary>
        /// Removes the closed preview from the global list and disposes it, balancing the
        /// registration in netResManager_PreViewEvent.
        /// </summary>
        private void preViewFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            GlobalVariant.Instance.PreViewList.Remove(sender);
            (sender as FrmPreView).Dispose();
        }

        /// <summary>
        /// Forwards an item edited in the manage dialog to the reader-book helper.
        /// </summary>
        private void ManagerDialog_Save(object sender, ResourceVoArgs e)
        {
            _readBookSvr.UpdateResource(e.Resource);
        }

        //关键词搜索返回按钮事件
        void _searchinfopanel_Back(object sender, EventArgs e)
        {
            // Back leaves search mode and restores the tab that was active before the search,
            // using the message saved for empty lists.
            TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
            _searching = false;
            _infopanel.Visible = false;
            _searchinfopanel.Visible = false;
            // Only the local and public tabs are shown again; the other and shared tabs stay
            // hidden, as they are after startup.
            localBtn.Visible = true;
            publicBtn.Visible = true;
            _searchNetResManager.Visible = false;
            // _viewtype may differ from the tab at search start, because ToLocalViewType updates
            // it while searching.
            switch (_viewtype)
            {
                case ResourceViewType.LOCAL:
                    BackToLocalViewType();
                    break;
                case ResourceViewType.PUBLIC:
                    BackToNetworkViewType();
                    break;
                case ResourceViewType.OTHER:
                    BackToNetworkViewType();
                    break;
                case ResourceViewType.SHARE:
                    BackToNetworkViewType();
                    break;
            }
            _searchinfopanel.Visible = false;
            TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
            // Elapsed time is taken from tick counts and logged as minutes, seconds and
            // milliseconds.
            _logger.Info(string.Format("阅读关键字搜索返回花费时间：{0}分:{1}秒:{2}毫秒", ts2.Subtract(ts1).Minutes, ts2.Subtract(ts1).Seconds, ts2.Subtract(ts1).Milliseconds));
        }

        //媒体类型列表事件处理

        //媒体类型改变
        private void dlg_MediaTypeChanged(object sender, MediatypeChangedArgs e)
        {
            // The picked media type is stored both in the field and in the combo box, which is
            // where searches read it.
            _mediatype = e.Dic;
            listCmb.Mediatype = e.Dic;
            // A media type change re-runs the search from page 1, but only while search results
            // are shown.
            if (_searchinfopanel.Visible)
            {
                SearchByKeyword(1, searchBox.Keywrod, _searchFrm.ViewType);
            }
        }

        //失去焦点关闭
        void dlg_Deactivate(object sender, EventArgs e)
        {
            (sender as Form).Close();
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Designer-created controls; closeBtn, also laid out below, comes from the base form.
        /// </summary>
        private IContainer components;
        private ReaderPageCtrl pageCtrl;
        private TwoTypeButton localBtn;
        private TwoTypeButton publicBtn;
        private TwoTypeButton otherBtn;
        private TwoTypeButton shareBtn;
        private DorlaTo.Read.Controls.CustomCheckBox.CheckBox selectAllChk;
        private Label hideBtn;
        private Label deleteBtn;
        private Label uploadBtn;
        private CustomTextBox searchBox;
        private ThreeTypeButton searchBtn;
        private Label synchronizationBtn;
        private ComboxEx listCmb;
        private ThreeTypeButton listBtn;

        protected override void Dispose(bool disposing)
        {
            // Handlers are also removed here, since Dispose can run without FormClosed; removing
            // an absent handler has no effect.
            UnRegistor();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the four tabs share GroupId "1", so ToRadio treats them as one group,
        /// and sit left to right at x = 0, 93, 186 and 296. The search box, combo and its buttons
        /// anchor to the top right, and the action labels anchor to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pageCtrl = new ReaderPageCtrl();
            this.localBtn = new TwoTypeButton(this.components);
            this.publicBtn = new TwoTypeButton(this.components);
            this.otherBtn = new TwoTypeButton(this.components);
            this.shareBtn = new TwoTypeButton(this.components);
            this.selectAllChk = new DorlaTo.Read.Controls.CustomCheckBox.CheckBox();
            this.hideBtn = new Label();
            this.deleteBtn = new Label();
            this.uploadBtn = new Label();
            this.searchBox = new CustomTextBox();
            this.searchBtn = new ThreeTypeButton(this.components);
            this.synchronizationBtn = new Label();
            this.listCmb = new ComboxEx();
            this.listBtn = new ThreeTypeButton(this.components);
            ((ISupportInitialize)(this.closeBtn)).BeginInit();
            ((ISupportInitialize)(this.localBtn)).BeginInit();
            ((ISupportInitialize)(this.publicBtn)).BeginInit();
            ((ISupportInitialize)(this.otherBtn)).BeginInit();
            ((ISupportInitialize)(this.shareBtn)).BeginInit();
            ((ISupportInitialize)(this.searchBtn)).BeginInit();
            ((ISupportInitialize)(this.listBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.Location = new Point(400, 9);
            // 
            // pageCtrl
            // 
            this.pageCtrl.Anchor = AnchorStyles.Bottom;
            this.pageCtrl.BackColor = Color.Transparent;
            this.pageCtrl.Count = 1;
            this.pageCtrl.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.pageCtrl.Index = 1;
            this.pageCtrl.Location = new Point(105, 529);
            this.pageCtrl.Margin = new Padding(2);
            this.pageCtrl.MaxDisplayPage = 3;
            this.pageCtrl.Name = "pageCtrl";
            this.pageCtrl.Size = new Size(189, 25);
            this.pageCtrl.TabIndex = 9;
            // 
            // localBtn
            // 
            this.localBtn.BackColor = Color.Transparent;
            this.localBtn.DisplayUnderline = true;
            this.localBtn.GroupId = "1";
            this.localBtn.Label = "我的资源";
            this.localBtn.Location = new Point(0, 45);
            this.localBtn.Margin = new Padding(2);
            this.localBtn.Name = "localBtn";
            this.localBtn.NormalImage = null;
            this.localBtn.Selected = false;
            this.localBtn.SelectedImage = null;
            this.localBtn.Size = new Size(93, 30);
            this.localBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.localBtn.TabIndex = 10;
            this.localBtn.TabStop = false;
            // 
            // publicBtn
            // 
            this.publicBtn.BackColor = Color.Transparent;
            this.publicBtn.DisplayUnderline = true;
            this.publicBtn.GroupId = "1";
            this.publicBtn.Label = "公共资源";
            this.publicBtn.Location = new Point(93, 45);
            this.publicBtn.Margin = new Padding(2);
            this.publicBtn.Name = "publicBtn";
            this.publicBtn.NormalImage = null;
            this.publicBtn.Selected = false;
            this.publicBtn.SelectedImage = null;
            this.publicBtn.Size = new Size(93, 30);
            this.publicBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.publicBtn.TabIndex = 11;
            this.publicBtn.TabStop = false;
            // 
            // otherBtn
            // 
            this.otherBtn.BackColor = Color.Transparent;
            this.otherBtn.DisplayUnderline = true;
            this.otherBtn.GroupId = "1";
            this.otherBtn.Label = "第三方资源";
            this.otherBtn.Location = new Point(186, 45);
            this.otherBtn.Margin = new Padding(2);
            this.otherBtn.Name = "otherBtn";
            this.otherBtn.NormalImage = null;
            this.otherBtn.Selected = false;
            this.otherBtn.SelectedImage = null;
            this.otherBtn.Size = new Size(110, 30);
            this.otherBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.otherBtn.TabIndex = 12;
            this.otherBtn.TabStop = false;
            // 
            // shareBtn
            // 
            this.shareBtn.BackColor = Color.Transparent;
            this.shareBtn.DisplayUnderline = true;
            this.shareBtn.GroupId = "1";
            this.shareBtn.Label = "共建共享资源";
            this.shareBtn.Location = new Point(296, 45);
            this.shareBtn.Margin = new Padding(2);
            this.shareBtn.Name = "shareBtn";
            this.shareBtn.NormalImage = null;
            this.shareBtn.Selected = false;
            this.shareBtn.SelectedImage = null;
            this.shareBtn.Size = new Size(118, 30);
            this.shareBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.shareBtn.TabIndex = 13;
            this.shareBtn.TabStop = false;
            // 
            // selectAllChk
            // 
            this.selectAllChk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.selectAllChk.Checked = false;
            this.selectAllChk.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.selectAllChk.Label = "全选";
            this.selectAllChk.Location = new Point(20, 500);
            this.selectAllChk.Margin = new Padding(2, 3, 2, 3);
            this.selectAllChk.Name = "selectAllChk";
            this.selectAllChk.Size = new Size(62, 20);
            this.selectAllChk.TabIndex = 14;
            // 
            // hideBtn
            // 
            this.hideBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.hideBtn.AutoSize = true;
            this.hideBtn.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.hideBtn.ForeColor = Color.FromArgb(90, 140, 183);
            this.hideBtn.Location = new Point(374, 500);
            this.hideBtn.Margin = new Padding(2, 0, 2, 0);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.Size = new Size(39, 20);
            this.hideBtn.TabIndex = 15;
            this.hideBtn.Text = "隐藏";
            // 
            // deleteBtn
            // 
            this.deleteBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.deleteBtn.AutoSize = true;
            this.deleteBtn.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.deleteBtn.ForeColor = Color.FromArgb(90, 140, 183);
            this.deleteBtn.Location = new Point(323, 500);
            this.deleteBtn.Margin = new Padding(2, 0, 2, 0);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new Size(39, 20);
            this.deleteBtn.TabIndex = 16;
            this.deleteBtn.Text = "删除";
            // 
            // uploadBtn
            // 
            this.uploadBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.uploadBtn.AutoSize = true;
            this.uploadBtn.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.uploadBtn.ForeColor = Color.FromArgb(90, 140, 183);
            this.uploadBtn.Location = new Point(221, 500);
            this.uploadBtn.Margin = new Padding(2, 0, 2, 0);
            this.uploadBtn.Name = "uploadBtn";
            this.uploadBtn.Size = new Size(39, 20);
            this.uploadBtn.TabIndex = 19;
            this.uploadBtn.Text = "上传";
            // 
            // searchBox
            // 
            this.searchBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.searchBox.BackColor = Color.Transparent;
            this.searchBox.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.searchBox.Location = new Point(190, 9);
            this.searchBox.Margin = new Padding(2);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new Size(172, 27);
            this.searchBox.TabIndex = 20;
            // 
            // searchBtn
            // 
            this.searchBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.searchBtn.BackColor = Color.Transparent;
            this.searchBtn.DownImage = null;
            this.searchBtn.Label = "";
            this.searchBtn.Location = new Point(362, 9);
            this.searchBtn.Margin = new Padding(2);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.NormalImage = null;
            this.searchBtn.OverImage = null;
            this.searchBtn.Size = new Size(32, 27);
            this.searchBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.searchBtn.TabIndex = 21;
            this.searchBtn.TabStop = false;
            // 
            // synchronizationBtn
            // 
            this.synchronizationBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.synchronizationBtn.AutoSize = true;
            this.synchronizationBtn.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.synchronizationBtn.ForeColor = Color.FromArgb(90, 140, 183);
            this.synchronizationBtn.Location = new Point(272, 500);
            this.synchronizationBtn.Margin = new Padding(2, 0, 2, 0);
            this.synchronizationBtn.Name = "synchronizationBtn";
            this.synchronizationBtn.Size = new Size(39, 20);
            this.synchronizationBtn.TabIndex = 22;
            this.synchronizationBtn.Text = "同步";
            // 
            // listCmb
            // 
            this.listCmb.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.listCmb.BackColor = Color.Transparent;
            this.listCmb.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.listCmb.Location = new Point(118, 9);
            this.listCmb.Margin = new Padding(2, 3, 2, 3);
            this.listCmb.Mediatype = null;
            this.listCmb.Name = "listCmb";
            this.listCmb.Size = new Size(43, 27);
            this.listCmb.TabIndex = 23;
            // 
            // listBtn
            // 
            this.listBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.listBtn.BackColor = Color.Transparent;
            this.listBtn.DownImage = null;
            this.listBtn.Label = "";
            this.listBtn.Location = new Point(158, 9);
            this.listBtn.Margin = new Padding(2);
            this.listBtn.Name = "listBtn";
            this.listBtn.NormalImage = null;
            this.listBtn.OverImage = null;
            this.listBtn.Size = new Size(32, 27);
            this.listBtn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.listBtn.TabIndex = 24;
            this.listBtn.TabStop = false;
            // 
            // FrmResource
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(444, 565);
            this.Controls.Add(this.listBtn);
            this.Controls.Add(this.listCmb);
            this.Controls.Add(this.synchronizationBtn);
            this.Controls.Add(this.searchBtn);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.uploadBtn);
            this.Controls.Add(this.selectAllChk);
            this.Controls.Add(this.deleteBtn);
            this.Controls.Add(this.otherBtn);
            this.Controls.Add(this.hideBtn);
            this.Controls.Add(this.publicBtn);
            this.Controls.Add(this.localBtn);
            this.Controls.Add(this.shareBtn);
            this.Controls.Add(this.pageCtrl);
            this.Name = "FrmResource";
            this.ShowInTaskbar = false;
            this.Text = "FrmResource";
            this.Controls.SetChildIndex(this.pageCtrl, 0);
            this.Controls.SetChildIndex(this.shareBtn, 0);
            this.Controls.SetChildIndex(this.localBtn, 0);
            this.Controls.SetChildIndex(this.publicBtn, 0);
            this.Controls.SetChildIndex(this.hideBtn, 0);
            this.Controls.SetChildIndex(this.otherBtn, 0);
            this.Controls.SetChildIndex(this.deleteBtn, 0);
            this.Controls.SetChildIndex(this.selectAllChk, 0);
            this.Controls.SetChildIndex(this.uploadBtn, 0);
            this.Controls.SetChildIndex(this.searchBox, 0);
            this.Controls.SetChildIndex(this.searchBtn, 0);
            this.Controls.SetChildIndex(this.closeBtn, 0);
            this.Controls.SetChildIndex(this.synchronizationBtn, 0);
            this.Controls.SetChildIndex(this.listCmb, 0);
            this.Controls.SetChildIndex(this.listBtn, 0);
            ((ISupportInitialize)(this.closeBtn)).EndInit();
            ((ISupportInitialize)(this.localBtn)).EndInit();
            ((ISupportInitialize)(this.publicBtn)).EndInit();
            ((ISupportInitialize)(this.otherBtn)).EndInit();
            ((ISupportInitialize)(this.shareBtn)).EndInit();
            ((ISupportInitialize)(this.searchBtn)).EndInit();
            ((ISupportInitialize)(this.listBtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
