/*
 * Shows a paged shop catalogue in a form with four category tabs (bookBtn, tassBtn, videoBtn,
 * Mbookbtn), a filter bar, a keyword box and a pager. A tab click, filter change, keyword search
 * or page change creates a BackgroundWorker that calls SearchCommidity. SearchCommidity reads the
 * selected tab and filter values, asks ShopService for one page of 20 items, and hands the result
 * to PageRefreshShop, which moves back to the UI thread to rebuild the item list. A request that
 * arrives while a search is busy is held in _waitworker and started when that search completes.
 * Download clicks show a modal loading dialog while ShopService works, and service events close
 * the dialog or start the file download on the UI thread. Failures are reported through
 * NetworkError, and item navigation is forwarded through NavToBookEvent.
 */
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Define;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Shop.Control;
using DorlaTo.Shop.Service;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using DorlaTo.Shop.Controls;

namespace DorlaTo.Shop.View
{
    /// <summary>
    /// 商城View
    /// </summary>
    public class FrmCommidityInfoView : FrmViewBase
    {
        /// <summary>
        /// Logger
        /// </summary>
        private ILog _logger = LogManager.GetLogger("ServiceInterface");
        /// <summary>
        /// 选择
        /// </summary>
        ShortCutBarBotton gradebtn = new ShortCutBarBotton();
        /// <summary>
        /// These buttons and gradebtn above are created once and re-added to conditionBar by every
        /// Load*Button method. On whichever tab is shown, each one stands for the grade, publisher,
        /// subject or type filter, and SearchCommidity reads its value through
        /// conditionBar.GetBottonValue.
        /// </summary>
        ShortCutBarBotton publisherbtn = new ShortCutBarBotton();
        ShortCutBarBotton subjectbtn = new ShortCutBarBotton();
        ShortCutBarBotton typebtn = new ShortCutBarBotton();
        /// <summary>
        /// Shared by searches, downloads and the two service events wired in Registor. It is set to
        /// null when the form closes.
        /// </summary>
        ShopService _service = new ShopService();
        /// <summary>
        /// 索引页
        /// </summary>
        private int _searchIndex = 1;
        /// <summary>
        /// 是否需要查询
        /// </summary>
        bool _isneedsearch;
        /// <summary>
        /// Fetched once in the constructor for the current user id. Counting its entries by
        /// COM_TYPE decides whether type entries "470" and "-1" stay in the tass type list and
        /// whether Mbookbtn may be visible. A null result or null packageList leaves the type list
        /// untouched and hides Mbookbtn.
        /// </summary>
        PackagelistModel packageResult;
        #region 筛选数据

        /// <summary>
        /// 电子书年级
        /// </summary>
        List<ListLabelVo> gradeVo;
        /// <summary>
        /// 视频年级
        /// </summary>
        List<ListLabelVo> gradeVideoVo;
        /// <summary>
        /// 出版社
        /// </summary>
        List<ListLabelVo> publisherVo;
        /// <summary>
        /// 学科
        /// </summary>
        List<ListLabelVo> subjectVo;
        /// <summary>
        /// 类型，目前教辅有类型
        /// </summary>
        List<ListLabelVo> typeVo;
        #endregion
        #region 筛选列表
        /// <summary>
        /// Each tab has its own FlowLayoutList instances, bound in Inital. The book and tass lists
        /// share the same gradeVo, publisherVo and subjectVo sources, while the video grade list
        /// uses gradeVideoVo.
        /// </summary>
        FlowLayoutList gradelist_video = new FlowLayoutList();
        FlowLayoutList subjectlist_video = new FlowLayoutList();

        FlowLayoutList gradelist_book = new FlowLayoutList();
        FlowLayoutList publisherlist_book = new FlowLayoutList();
        FlowLayoutList subjectlist_book = new FlowLayoutList();


        /// <summary>
        /// The tass tab adds typelist_tass, bound to typeVo after the constructor has filtered it.
        /// </summary>
        FlowLayoutList gradelist_tass = new FlowLayoutList();
        FlowLayoutList publisherlist_tass = new FlowLayoutList();
        FlowLayoutList subjectlist_tass = new FlowLayoutList();
        FlowLayoutList typelist_tass = new FlowLayoutList();
        #endregion
        #region 筛选记录
        /// <summary>
        /// Last filter button picked on each tab, recorded by conditionBar_ButtonSelected and
        /// re-selected by the matching Load*Button call when the user returns to that tab. Null
        /// means gradebtn gets selected instead.
        /// </summary>
        ShortCutBarBotton bookselectedbutton;
        ShortCutBarBotton tassselectedbutton;
        ShortCutBarBotton videoselectedbutton;
        ShortCutBarBotton Mbookselectedbutton;
        #endregion

        /// <summary>
        /// 正在查询
        /// </summary>
        OpenBookDlg _loading;
        /// <summary>
        /// _searchingworker is the worker currently running or last started; _waitworker holds the
        /// newest request. They start as two distinct idle workers with no handlers, so the first
        /// request finds _searchingworker idle and points both fields at its own worker. Whenever
        /// the two fields differ, thread_RunWorkerCompleted starts _waitworker.
        /// </summary>
        BackgroundWorker _searchingworker = new BackgroundWorker();
        BackgroundWorker _waitworker = new BackgroundWorker();
        /// <summary>
        /// Argument handed to _waitworker when it is started: a page index from
        /// pagectrl_PageChanged, or null for requests that begin at page 1.
        /// </summary>
        object _waitargment;
        /// <summary>
        /// 每页数量
        /// </summary>
        private const int pagenum = 20;

        public override string SkinName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Order matters here. The package list must be loaded before typevo is filtered and before
        /// SetBtnVisb reads it. InitializeComponent must create the controls before LoadImage,
        /// Inital and Registor touch them. ShowTabMethod runs last so branch-specific visibility
        /// overrides SetBtnVisb. No search runs here; InitalData starts the first query.
        /// </summary>
        public FrmCommidityInfoView(
            List<ListLabelVo> gradebookvo,
            List<ListLabelVo> gradevideovo,
            List<ListLabelVo> publishervo,
            List<ListLabelVo> subjectvo,
            List<ListLabelVo> typevo)
        {
            _searchingworker.WorkerSupportsCancellation = true;
            _waitworker.WorkerSupportsCancellation = true;
            packageResult= _service.GetUserPackageList(GlobalVariant.Instance.User.id);
            gradeVo = gradebookvo;
            gradeVideoVo = gradevideovo;
            publisherVo = publishervo;
            subjectVo = subjectvo;
            // When the user's package list has no COM_TYPE 470 entry, every type whose Id is "470"
            // or "-1" is removed. The matches are copied to an array first, because removing from
            // typevo while Where enumerates it would throw. The removal edits the list the caller
            // passed in. Example: Ids ["-1","12","470"] with no matching package leave ["12"].
            if (packageResult?.packageList?.Count(pl => pl.COM_TYPE == 470) == 0)
            {
                var tianyulist = typevo.Where(d => d.Id == "470" || d.Id == "-1").ToArray();
                for (int i = 0; i < tianyulist?.Count(); i++)
                {
                    typevo.Remove(tianyulist[i]);
                }
            }
            typeVo = typevo;
            InitializeComponent();
            LoadImage();
            Inital();
            Registor();
            // Re-applies the designer size before the layout helpers below centre the pager and
            // the empty panel against commidityList.
            pagectrl.Size = new System.Drawing.Size(280, 32);

            AdjustPageCtrl();
            AdjustEmptyPanel();
            Setresource();
            ShowDataMethod();
            ShowTabMethod();
        }


        #region 资源控制
        /// <summary>
        /// 控件初始化显示
        /// </summary>
        private void Setresource()
        {
            SetBtnVisb();
        }

        private void SetBtnVisb()
        {
            var fwebInfo = GlobalVariant.Instance.ProductProject.Resource;
            videoBtn.Visible = fwebInfo.btnNavViode_bookShopVisible;
            bookBtn.Visible = fwebInfo.btnNavBook_bookShopVisible;
            tassBtn.Visible = fwebInfo.btnNavJiaoFu_bookShopVisible;
            // Mbookbtn reuses the tass visibility flag and also needs at least one package with
            // COM_TYPE 2. A null package list makes the comparison false and hides the button.
            Mbookbtn.Visible = GlobalVariant.Instance.ProductProject.Resource.btnNavJiaoFu_bookShopVisible && packageResult?.packageList?.Count(pr => pr.COM_TYPE == 2) > 0;
        }
        
        private void ShowTabMethod()
        {
            // Only the base name "ShowTab" is passed as a string. The ShowTab_ methods below have
            // no direct caller in this class, so their names must stay in step with whatever
            // lookup InvokeBranchMethod performs.
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "ShowTab");
        }
        /// <summary>
        /// 控制不同branch用显示界面
        /// </summary>
        private void ShowTab()
        {
            
        }

        /// <summary>
        /// common2x shows videoBtn and Mbookbtn whatever SetBtnVisb decided, including Mbookbtn for
        /// users without a COM_TYPE 2 package. The peldara, zaldara, yixun and caldario variants
        /// hide both.
        /// </summary>
        private void ShowTab_common2x()
        {
            videoBtn.Visible = true;
            Mbookbtn.Visible = true;
        }

        private void ShowTab_peldara()
        {
            videoBtn.Visible = false;
            Mbookbtn.Visible = false;
        }

        private void ShowTab_zaldara()
        {
            videoBtn.Visible = false;
            Mbookbtn.Visible = false;
        }

        private void ShowTab_yixun()
        {
            videoBtn.Visible = false;
            Mbookbtn.Visible = false;
        }

        private void ShowTab_caldario()
        {
            videoBtn.Visible = false;
            Mbookbtn.Visible = false;
        }

        #endregion

        #region 展现控制

        /// <summary>
        /// Picks the starting tab per branch the same way. Only alvorioteachtest starts on the
        /// tass tab; the others start on e-books.
        /// </summary>
        private void ShowDataMethod()
        {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "ShowData");
        }

        /// <summary>
        /// The default, belrotro and alvorioselftest variants all select bookBtn alone. Selecting
        /// here does not reload conditionBar, which Inital already filled with the book lists.
        /// </summary>
        private void ShowData()
        {
            tassBtn.Selected = false;
            bookBtn.Selected = true;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
        }

        private void ShowData_belrotro()
        {
            tassBtn.Selected = false;
            bookBtn.Selected = true;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
        }

        private void ShowData_alvorioselftest()
        {
            tassBtn.Selected = false;
            bookBtn.Selected = true;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
        }

        /// <summary>
        /// Selects tassBtn, so the first SearchCommidity queries comtype 24. The filter bar is not
        /// reloaded here.
        /// </summary>
        private void ShowData_alvorioteachtest()
        {
            tassBtn.Selected = true;
            bookBtn.Selected = false;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
        }
        #endregion

        #region 初始化方法

        /// <summary>
        /// 重新加载
        /// </summary>
        public void Reload()
        {
            // Runs only when the last SearchCommidity did not finish: an offline return or a null
            // result leaves _isneedsearch true. It retries the page that call asked for,
            // synchronously on the calling thread.
            if (!_isneedsearch)
                return;
            if (!SearchCommidity(_searchIndex))
            {
                OnNetworkError();
            }
        }

        private void Inital()
        {
            // Hides the base form's window buttons and paints the form white before the filter
            // lists are bound.
            this.btnClose.Visible = false;
            this.btnMax.Visible = false;
            this.btnMin.Visible = false;
            this.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            //视频筛选列表
            gradelist_book = new FlowLayoutList();
            gradelist_video = new FlowLayoutList();
            publisherlist_book = new FlowLayoutList();
            subjectlist_book = new FlowLayoutList();
            // The video grade list alone uses gradeVideoVo; every tab's subject list shares
            // subjectVo.
            gradelist_video.DataSource = gradeVideoVo;
            subjectlist_video.DataSource = subjectVo;
            //电子书筛选列表
            gradelist_book.DataSource = gradeVo;
            publisherlist_book.DataSource = publisherVo;
            subjectlist_book.DataSource = subjectVo;
            //教辅筛选列表
            gradelist_tass.DataSource = gradeVo;
            publisherlist_tass.DataSource = publisherVo;
            subjectlist_tass.DataSource = subjectVo;
            typelist_tass.DataSource = typeVo;
            // Fills conditionBar with the book filters and selects bookBtn, so the form starts on
            // the e-book tab unless ShowDataMethod changes the selection afterwards. Adjust runs
            // on each tab button after LoadImage has already given them their images.
            LoadBookButton();
            bookBtn.Selected = true;
            videoBtn.Adjust();
            bookBtn.Adjust();
            tassBtn.Adjust();
            Mbookbtn.Adjust();
        }

        /// <summary>
        /// 加载背景图片
        /// </summary>
        private void LoadImage()
        {
            this.conditionBar.TopImage = ImageResource.shop_shortcutbar_top;
            this.conditionBar.BottomImage = ImageResource.shop_shortcutbar_bottom;
            this.conditionBar.SelectImage = ImageResource.shop_arrow_select;
            this.conditionBar.LostImage = ImageResource.shop_arrow_up;
            this.bookBtn.SelectedImage = ImageResource.shop_shopbotton_select;
            this.bookBtn.NormalImage = ImageResource.shop_shopbotton_up;
            this.tassBtn.SelectedImage = ImageResource.shop_shopbotton_select;
            this.tassBtn.NormalImage = ImageResource.shop_shopbotton_up;
            this.videoBtn.SelectedImage = ImageResource.shop_shopbotton_select;
            this.videoBtn.NormalImage = ImageResource.shop_shopbotton_up;
            this.Mbookbtn.SelectedImage = ImageResource.shop_shopbotton_select;
            this.Mbookbtn.NormalImage = ImageResource.shop_shopbotton_up;
        }

        /// <summary>
        /// 清除背景图片,退出时防止内存溢出
        /// </summary>
        private void UnloadImage()
        {
            // Called from FrmCommidityInfoView_FormClosing. It only drops the references held by
            // the controls; the ImageResource images themselves are not disposed here.
            this.conditionBar.TopImage = null;
            this.conditionBar.BottomImage = null;
            this.conditionBar.SelectImage = null;
            this.conditionBar.LostImage = null;
            this.bookBtn.SelectedImage = null;
            this.bookBtn.NormalImage = null;
            this.tassBtn.SelectedImage = null;
            this.tassBtn.NormalImage = null;
            this.videoBtn.SelectedImage = null;
            this.videoBtn.NormalImage = null;
            this.Mbookbtn.SelectedImage = null;
            this.Mbookbtn.NormalImage = null;
        }

        private void Registor()
        {
            // UnRegistor removes these subscriptions by building new delegates over the same
            // methods. This works because delegate equality compares target and method, not
            // instance.
            this.bookBtn.MouseDown += new MouseEventHandler(bookBtn_MouseDown);
            this.tassBtn.MouseDown += new MouseEventHandler(tassBtn_MouseDown);
            this.videoBtn.MouseDown += new MouseEventHandler(videoBtn_MouseDown);
            this.Mbookbtn.MouseDown += new MouseEventHandler(Mbookbtn_MouseDown);
            this.SizeChanged += new EventHandler(commidityList_SizeChanged);
            this.pagectrl.SizeChanged += new EventHandler(pagectrl_SizeChanged);
            this.Load += new EventHandler(FrmCommidityInfoView_Load);
            this.conditionBar.SelectedChanged += new EventHandler<ConditionArg>(conditionBar_SelectedChanged);
            this.pagectrl.PageChanged += new EventHandler<PageChangedArg>(pagectrl_PageChanged);
            this.Paint += new PaintEventHandler(FrmCommidityInfoView_Paint);
            this.conditionBar.ButtonSelected += new EventHandler<ButtonSelectedArg>(conditionBar_ButtonSelected);

            _service.DownLoadingEvent += new EventHandler<EventArgs>(_service_DownLoadingEvent);
            _service.DownloadBookEvent += new EventHandler<DorlaTo.Shop.Service.DownloadForShopEventArgs>(_service_DownloadBookEvent);
            this.FormClosing += new FormClosingEventHandler(FrmCommidityInfoView_FormClosing);
            this.keyWrodCtrl.KeywordSearch += new EventHandler<KeywordSearchArgs>(keyWrodCtrl_KeywordSearch);
        }

        private void UnRegistor()
        {
            this.bookBtn.MouseDown -= new MouseEventHandler(bookBtn_MouseDown);
            this.tassBtn.MouseDown -= new MouseEventHandler(tassBtn_MouseDown);
            this.videoBtn.MouseDown -= new MouseEventHandler(videoBtn_MouseDown);
            this.Mbookbtn.MouseDown -= new MouseEventHandler(Mbookbtn_MouseDown);
            this.SizeChanged -= new EventHandler(commidityList_SizeChanged);
            this.pagectrl.SizeChanged -= new EventHandler(pagectrl_SizeChanged);
            this.Load -= new EventHandler(FrmCommidityInfoView_Load);
            this.conditionBar.SelectedChanged -= new EventHandler<ConditionArg>(conditionBar_SelectedChanged);
            this.pagectrl.PageChanged -= new EventHandler<PageChangedArg>(pagectrl_PageChanged);
            this.Paint -= new PaintEventHandler(FrmCommidityInfoView_Paint);
            this.conditionBar.ButtonSelected -= new EventHandler<ButtonSelectedArg>(conditionBar_ButtonSelected);

            _service.DownLoadingEvent -= new EventHandler<EventArgs>(_service_DownLoadingEvent);
            this.FormClosing -= new FormClosingEventHandler(FrmCommidityInfoView_FormClosing);
            _service.DownloadBookEvent -= new EventHandler<DorlaTo.Shop.Service.DownloadForShopEventArgs>(_service_DownloadBookEvent);
        }

        /// <summary>
        /// 初始数据
        /// </summary>
        public void InitalData()
        {
            // Runs the first query synchronously on the calling thread, for page 1 and whatever
            // tab and filters are selected. When offline or when the service returns null, it
            // raises NetworkError instead of throwing.
            _logger.DebugFormat("商城查询============>");
            if (!SearchCommidity())
            {
                OnNetworkError();
            }
        }

        /// <summary>
        /// 调整翻页控件位置
        /// </summary>
        private void AdjustPageCtrl()
        {
            // Centres the pager horizontally under commidityList and places it 26 px above the
            // form's bottom edge. Example: list width 488 at X 291, pager 280 x 32, Height 528
            // gives X = (488-280)/2+291 = 395 and Y = 528-32-26 = 470.
            pagectrl.Location = new System.Drawing.Point((commidityList.Width - pagectrl.Width) / 2 + commidityList.Location.X, this.Height - this.pagectrl.Height - 26);
            pagectrl.Refresh();
        }

        /// <summary>
        /// 调整空数据显示框
        /// </summary>
        private void AdjustEmptyPanel()
        {
            // Centres the empty panel inside commidityList's bounds using integer division.
            // Example: list 488 x 387 at (291,47) and panel 314 x 70 give X = 87+291 = 378 and Y =
            // 317/2+47 = 158+47 = 205.
            emptyPanel.Location = new Point((commidityList.Width - emptyPanel.Width) / 2 + commidityList.Location.X, (commidityList.Height - emptyPanel.Height) / 2 + commidityList.Location.Y);
            emptyPanel.AdjustControl();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询商城
        /// </summary>
        private bool SearchCommidity(int index = 1)
        {
            // Both fields are set before the network check, so a failed call leaves Reload the
            // page to retry. The offline return and a null result both keep the flag set.
            _isneedsearch = true;
            _searchIndex = index;
            if (MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.Connected)
                return false;
            ListLabelVo gradeVo = null;
            ListLabelVo publisherVo = null;
            ListLabelVo themeVo = null;
            // Default type value with Id "-1". Only the comtype 24 branch sends a type id taken
            // from this variable; the other tabs send an empty string.
            ListLabelVo typeVal = new ListLabelVo((-1).ToString(), "全部类型");
            string keyWord = string.Empty;
            // comtype follows the mapping documented on PageRefreshShop. If no tab button is
            // selected, comtype stays 1, the filter values stay null and the keyword stays empty.
            int comtype = 1;
            if (bookBtn.Selected)
            {
                comtype = 1;
                gradeVo = conditionBar.GetBottonValue(gradebtn);
                // For zgzj the publisher is always id "157", whatever the publisher filter shows.
                if (GlobalVariant.Instance.ProductProject.BranchType == BranchType.zgzj)
                {
                    publisherVo = new ListLabelVo("157", "中国地图出版社");
                }
                else
                {
                    publisherVo = conditionBar.GetBottonValue(publisherbtn);
                }
                themeVo = conditionBar.GetBottonValue(subjectbtn);

                keyWord = keyWrodCtrl.Text;
            }
            else if (tassBtn.Selected)
            {
                comtype = 24;
                gradeVo = conditionBar.GetBottonValue(gradebtn);
                publisherVo = conditionBar.GetBottonValue(publisherbtn);
                themeVo = conditionBar.GetBottonValue(subjectbtn);
                // For zgzj, LoadTassButton never adds typebtn to the bar, so an empty type id is
                // sent instead.
                if (GlobalVariant.Instance.ProductProject.BranchType == BranchType.zgzj)
                {
                    typeVal = new ListLabelVo("", "");
                }
                else
                {
                    typeVal = conditionBar.GetBottonValue(typebtn);
                }
                keyWord = keyWrodCtrl.Text;
            }
            else if (videoBtn.Selected)
            {
                comtype = 3;
                gradeVo = conditionBar.GetBottonValue(gradebtn);
                themeVo = conditionBar.GetBottonValue(subjectbtn);
                publisherVo = conditionBar.GetBottonValue(publisherbtn);

                keyWord = keyWrodCtrl.Text;
            }
            else if (Mbookbtn.Selected)
            {
                comtype = 2;
                gradeVo = conditionBar.GetBottonValue(gradebtn);
                themeVo = conditionBar.GetBottonValue(subjectbtn);
                publisherVo = conditionBar.GetBottonValue(publisherbtn);
                keyWord = keyWrodCtrl.Text;
            }

            var fwebInfo = GlobalVariant.Instance.ProductProject.Resource;
            ShopCommidityModel result;
            // For comtype 24 the type id sent depends on two resource flags. If exactly one of
            // contentSXmove or contentxitiji is set, the id is forced to "470" or "904"; if both
            // or neither are set, the selected type is used. Example: contentSXmove true and
            // contentxitiji false send "470" whatever the type filter shows.
            if (24 == comtype)
            {
                if (fwebInfo.contentSXmove_bookShopVisible&&!fwebInfo.contentxitiji_bookShopVisible)
                {
                    // Elapsed time is the difference between two DateTime.Now tick readings around
                    // the service call, logged in milliseconds.
                    TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
                    result = _service.GetCommidityFromShop(gradeVo, publisherVo, themeVo, comtype, pagenum,
                                                                         index, keyWord, "470");
                    TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                    _logger.Info(string.Format("书城查询花费时间：{0}", ts2.Subtract(ts1).TotalMilliseconds));
                }
                else if (fwebInfo.contentxitiji_bookShopVisible && !fwebInfo.contentSXmove_bookShopVisible)
                {
                    TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
                    result = _service.GetCommidityFromShop(gradeVo, publisherVo, themeVo, comtype, pagenum,
                                                                         index, keyWord, "904");
                    TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                    _logger.Info(string.Format("书城查询花费时间：{0}", ts2.Subtract(ts1).TotalMilliseconds));
                }
                else
                {
                    TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
                    result = _service.GetCommidityFromShop(gradeVo, publisherVo, themeVo, comtype, pagenum,
                                                                         index, keyWord, typeVal.Id);
                    TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                    _logger.Info(string.Format("书城查询花费时间：{0}", ts2.Subtract(ts1).TotalMilliseconds));
                }
            }
            else
            {
                TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
                result = _service.GetCommidityFromShop(gradeVo, publisherVo, themeVo, comtype, pagenum,
                                                                     index, keyWord,"");
                TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                _logger.Info(string.Format("书城查询花费时间：{0}", ts2.Subtract(ts1).TotalMilliseconds));
            }
            // Only a non-null result is drawn, using pageData._APP_P_COUNT as the total page
            // count. After that, _isneedsearch is cleared and true is returned.
            if (result != null)
            {
                PageRefreshShop(result.pageData._APP_P_COUNT, index, result, comtype);
                _isneedsearch = false;
                return true;
            }
            return false;
        }
        #endregion
        #region 网络事件
        /// <summary>
        /// 网络错误事件
        /// </summary>
        public event EventHandler NetworkError;
        /// <summary>
        /// 网络错误
        /// </summary>
        private void OnNetworkError()
        {
            // Raised on whichever thread found the failure. That can be a BackgroundWorker DoWork
            // thread for searches and downloads, so subscribers that touch controls must marshal
            // themselves.
            if (NetworkError != null)
            {
                NetworkError(this, new EventArgs());
            }
        }
        #endregion

        #region 跳转页面
        public event EventHandler<NavBookPageEventArg> NavToBookEvent;
        /// <summary>
        /// Wraps the commodity id in a new NavBookPageEventArg. It is called from
        /// item_NavToBookEvent, which each BookItem built in PageRefreshShop is wired to.
        /// </summary>
        protected virtual void OnNavToBookEvent(string comID)
        {
            if (NavToBookEvent != null)
            {
                NavToBookEvent(this, new NavBookPageEventArg(comID));
            }
        }
        #endregion
        #region 初始错误
        /// <summary>
        /// 初始错误
        /// </summary>
        public event EventHandler InitalError;
        /// <summary>
        /// 初始错误
        /// </summary>
        protected virtual void OnInitalError()
        {
            if (InitalError != null)
            {
                InitalError(this, new EventArgs());
            }
        }
        #endregion

        #region 加载按钮列表
        /// <summary>
        ///电子书列表
        /// </summary>
        public void LoadBookButton()
        {
            // Clears the bar and re-adds the shared filter buttons with this tab's lists. Style
            // marks each button as first, middle or last in the bar. The remembered button for
            // this tab is then re-selected, or gradebtn if none was picked.
            conditionBar.Clear();
            conditionBar.AddBotton(gradebtn, gradelist_book);
            conditionBar.AddBotton(publisherbtn, publisherlist_book);
            conditionBar.AddBotton(subjectbtn, subjectlist_book);
            conditionBar.BackgroundColor = System.Drawing.Color.FromArgb(249, 249, 249);
            conditionBar.BoardColor = System.Drawing.Color.FromArgb(204, 204, 204);
            conditionBar.SelectedTextColor = System.Drawing.Color.FromArgb(0, 153, 204);
            conditionBar.LostTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gradebtn.Style = ShortCutBottonStyle.TOP;
            publisherbtn.Style = ShortCutBottonStyle.CENTER;
            subjectbtn.Style = ShortCutBottonStyle.BOTTOM;
            if (bookselectedbutton == null)
                gradebtn.Selected = true;
            else
                bookselectedbutton.Selected = true;
        }
        /// <summary>
        /// 教辅列表
        /// </summary>
        public void LoadTassButton()
        {
            conditionBar.Clear();
            conditionBar.AddBotton(gradebtn, gradelist_tass);
            conditionBar.AddBotton(publisherbtn, publisherlist_tass);
            conditionBar.AddBotton(subjectbtn, subjectlist_tass);
            // Only non-zgzj branches get the type button. With four buttons, subjectbtn becomes
            // CENTER and typebtn takes the BOTTOM position.
            if (GlobalVariant.Instance.ProductProject.BranchType != BranchType.zgzj)
            {
                conditionBar.AddBotton(typebtn, typelist_tass);
            }
            conditionBar.BackgroundColor = System.Drawing.Color.FromArgb(249, 249, 249);
            conditionBar.BoardColor = System.Drawing.Color.FromArgb(204, 204, 204);
            conditionBar.SelectedTextColor = System.Drawing.Color.FromArgb(51, 180, 228);
            conditionBar.LostTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gradebtn.Style = ShortCutBottonStyle.TOP;
            publisherbtn.Style = ShortCutBottonStyle.CENTER;
            subjectbtn.Style = ShortCutBottonStyle.CENTER;
            typebtn.Style = ShortCutBottonStyle.BOTTOM;
            if (tassselectedbutton == null)
                gradebtn.Selected = true;
            else
                tassselectedbutton.Selected = true;
        }

        /// <summary>
        /// M书列表
        /// </summary>
        public void LoadMBookButton()
        {
            // Uses the same filter lists as the e-book tab, but remembers its own last button in
            // Mbookselectedbutton.
            conditionBar.Clear();
            conditionBar.AddBotton(gradebtn, gradelist_book);
            conditionBar.AddBotton(publisherbtn, publisherlist_book);
            conditionBar.AddBotton(subjectbtn, subjectlist_book);
            conditionBar.BackgroundColor = System.Drawing.Color.FromArgb(249, 249, 249);
            conditionBar.BoardColor = System.Drawing.Color.FromArgb(204, 204, 204);
            conditionBar.SelectedTextColor = System.Drawing.Color.FromArgb(0, 153, 204);
            conditionBar.LostTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gradebtn.Style = ShortCutBottonStyle.TOP;
            publisherbtn.Style = ShortCutBottonStyle.CENTER;
            subjectbtn.Style = ShortCutBottonStyle.BOTTOM;
            if (Mbookselectedbutton == null)
                gradebtn.Selected = true;
            else
                Mbookselectedbutton.Selected = true;
        }
        /// <summary>
        /// 视频课堂列表
        /// </summary>
        public void LoadVideoButton()
        {
            conditionBar.Clear();

            // The video tab binds the video grade list and the e-book publisher and subject lists.
            conditionBar.AddBotton(gradebtn, gradelist_video);
            conditionBar.AddBotton(publisherbtn, publisherlist_book);
            conditionBar.AddBotton(subjectbtn, subjectlist_book);
            conditionBar.BackgroundColor = System.Drawing.Color.FromArgb(249, 249, 249);
            conditionBar.BoardColor = System.Drawing.Color.FromArgb(204, 204, 204);
            conditionBar.SelectedTextColor = System.Drawing.Color.FromArgb(0, 153, 204);
            conditionBar.LostTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gradebtn.Style = ShortCutBottonStyle.TOP;
            publisherbtn.Style = ShortCutBottonStyle.CENTER;
            subjectbtn.Style = ShortCutBottonStyle.BOTTOM;
            if (videoselectedbutton == null)
                gradebtn.Selected = true;
            else
                videoselectedbutton.Selected = true;
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        private void SearchDataLoad(object data)
        {
            // DoWork body for tab, filter and keyword requests. It always asks for page 1 and
            // raises NetworkError when the search fails.
            if (!SearchCommidity())
            {
                OnNetworkError();
            }
        }
        /// <summary>
        /// 加载数据第几页
        /// </summary>
        /// <param name="index">页码</param>
        private void SearchDataLoadEx(object index)
        {
            // The index arrives boxed from pagectrl_PageChanged, either through RunWorkerAsync or
            // through _waitargment. Convert.ToInt32 turns a null argument into 0.
            if (!SearchCommidity(Convert.ToInt32(index)))
            {
                OnNetworkError();
            }
        }

        /// <summary>
        /// 跳转教辅序列
        /// </summary>
        public void ToTassView()
        {
            // Only flips the Selected flags and clears the keyword. It neither reloads
            // conditionBar nor starts a search.
            tassBtn.Selected = true;
            bookBtn.Selected = false;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
            keyWrodCtrl.Text = string.Empty;
        }

        /// <summary>
        /// 跳转视频课堂
        /// </summary>
        public void ToVideoView()
        {
            tassBtn.Selected = false;
            bookBtn.Selected = false;
            videoBtn.Selected = true;
            Mbookbtn.Selected = false;
            keyWrodCtrl.Text = string.Empty;
        }
        /// <summary>
        /// 跳转到M书堂
        /// </summary>
        public void ToMbookView()
        {
            tassBtn.Selected = false;
            bookBtn.Selected = false;
            videoBtn.Selected = false;
            Mbookbtn.Selected = true;
            keyWrodCtrl.Text = string.Empty;
        }
        #endregion
        #region 响应函数
        private void item_DownloadClick(object sender, DownloadArg e)
        {
            // The worker starts before ShowDialog because ShowDialog blocks this handler until the
            // dialog closes. CloseLoading closes it, either from _service_DownLoadingEvent or from
            // DownLoadDataing when DownloadCommidity fails.
            _loading = new OpenBookDlg("正在加载");
            _loading.StartPosition = FormStartPosition.CenterScreen;
            _loading.TopMost = true;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_download);
            bw.RunWorkerAsync(e);
            _loading.ShowDialog();
        }
        private void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when any search worker completes. If a newer request was parked during that
            // search, it becomes the running worker and starts with the stored argument; if none
            // was, both fields already point at the same worker and nothing happens. Example: page
            // 2 runs, the user clicks page 3 then page 4; _waitworker ends as the page 4 worker
            // with _waitargment 4, so page 3 never runs.
            if (_searchingworker != _waitworker)
            {
                _searchingworker = _waitworker;
                _waitworker.RunWorkerAsync(_waitargment);
            }
        }
        private void thread_download(object sender, DoWorkEventArgs e)
        {
            DownLoadDataing(e.Argument);
        }
        private void item_NavToBookEvent(object sender, NavBookPageEventArg e)
        {
            OnNavToBookEvent(e.CommidityId);
        }
        private void pagectrl_SizeChanged(object sender, EventArgs e)
        {
            // Skipped when DesignMode is true, so the designer does not run the layout code.
            if (!DesignMode)
            {
                AdjustPageCtrl();
            }
        }

        private void videoBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Deselects the other tabs and reloads the filter bar before queuing the search,
            // because SearchCommidity reads the tab and filter state only when its worker runs.
            bookBtn.Selected = false; ;
            tassBtn.Selected = false; ;
            Mbookbtn.Selected = false;
            LoadVideoButton();
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            // Every search trigger queues the same way. If a search is busy, the new worker is
            // parked in _waitworker and CancelAsync is requested. The DoWork handlers never read
            // CancellationPending, so the running search still finishes, and
            // thread_RunWorkerCompleted then starts the parked worker.
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }

        private void thread_searddata(object sender, DoWorkEventArgs e)
        {
            SearchDataLoad(e.Argument);

        }
        private void Mbookbtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Same sequence as videoBtn_MouseDown, but the filter bar gets the M book lists and
            // its remembered button.
            bookBtn.Selected = false; ;
            videoBtn.Selected = false;
            tassBtn.Selected = false; ;
            LoadMBookButton();
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }

        private void tassBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Same sequence for the tass tab. LoadTassButton adds the type filter unless the
            // branch is zgzj.
            bookBtn.Selected = false;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
            LoadTassButton();
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }

        private void bookBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Same sequence for the e-book tab, restoring bookselectedbutton or gradebtn.
            tassBtn.Selected = false;
            videoBtn.Selected = false;
            Mbookbtn.Selected = false;
            LoadBookButton();
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Registor hooks this to the form's own SizeChanged. commidityList is anchored on all four
        /// sides and has already resized, so the pager and empty panel are recentred against its
        /// new bounds.
        /// </summary>
        private void commidityList_SizeChanged(object sender, EventArgs e)
        {
            AdjustPageCtrl();
            AdjustEmptyPanel();
            this.Refresh();
        }

        private void FrmCommidityInfoView_Load(object sender, EventArgs e)
        {

        }

        private void conditionBar_SelectedChanged(object sender, ConditionArg e)
        {
            // Any filter change restarts at page 1, because thread_searddata calls SearchCommidity
            // with its default index.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }
        private void pagectrl_PageChanged(object sender, PageChangedArg e)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddataEx);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                // Unlike the other triggers, the page index is both stored in _waitargment and
                // passed to RunWorkerAsync, so a queued page change still starts with the right
                // index.
                _waitargment = e.Index;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = e.Index;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync(e.Index);
            }
        }
        private void thread_searddataEx(object sender, DoWorkEventArgs e)
        {
            SearchDataLoadEx(e.Argument);

        }
        private void FrmCommidityInfoView_Paint(object sender, PaintEventArgs e)
        {
            // Tiles the background texture, then draws a white panel 30 px in from each side,
            // running from y 46 to Height-94, and outlines it with four grey lines on the same
            // edges. Example: Width 809 and Height 528 give a white area from (30,46) to
            // (779,434).
            TextureBrush texture = new TextureBrush(ImageResource.shop_background);
            e.Graphics.FillRectangle(texture, new Rectangle(0, 0, this.Width, this.Height));
            texture.Dispose();
            SolidBrush bgn = new SolidBrush(Color.White);
            e.Graphics.FillRectangle(bgn, new Rectangle(30, 46, this.Width - 60, this.Height - 140));
            bgn.Dispose();
            e.Graphics.DrawLine(new Pen(Color.FromArgb(204, 204, 204)), new Point(30, 46), new Point(this.Width - 30, 46));
            e.Graphics.DrawLine(new Pen(Color.FromArgb(204, 204, 204)), new Point(this.Width - 30, 46), new Point(this.Width - 30, this.Height - 94));
            e.Graphics.DrawLine(new Pen(Color.FromArgb(204, 204, 204)), new Point(this.Width - 30, this.Height - 94), new Point(30, this.Height - 94));
            e.Graphics.DrawLine(new Pen(Color.FromArgb(204, 204, 204)), new Point(30, this.Height - 94), new Point(30, 46));
        }

        private void conditionBar_ButtonSelected(object sender, ButtonSelectedArg e)
        {
            // Records the filter button just picked under whichever tab is selected, so the
            // matching Load*Button call can restore it on return.
            if (bookBtn.Selected)
            {
                bookselectedbutton = e.Button;
            }
            else if (tassBtn.Selected)
            {
                tassselectedbutton = e.Button;
            }
            else if (videoBtn.Selected)
            {
                videoselectedbutton = e.Button;
            }
            else if (Mbookbtn.Selected)
            {
                Mbookselectedbutton = e.Button;
            }
        }
        private void _service_DownloadBookEvent(object sender, DownloadForShopEventArgs e)
        {
            DownLoadBook(e);
        }
        private void FrmCommidityInfoView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // UnRegistor must run before _service is set to null, because it unsubscribes from
            // _service's events.
            UnloadImage();
            if (_loading != null)
            {
                _loading = null;
            }
            UnRegistor();
            _service = null;
        }
        private void _service_DownLoadingEvent(object sender, EventArgs e)
        {
            // Fired by the service while a download is in progress. It closes the loading dialog,
            // and CloseLoading handles the move to the UI thread.
            if (_loading != null)
            {
                CloseLoading();
            }
        }

        void keyWrodCtrl_KeywordSearch(object sender, KeywordSearchArgs e)
        {
            // Starts from page 1. The keyword is read from keyWrodCtrl.Text inside
            // SearchCommidity, not from the event args.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(thread_searddata);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            if (_searchingworker.IsBusy)
            {
                _waitargment = null;
                _waitworker = bw;
                _searchingworker.CancelAsync();
            }
            else
            {
                _waitargment = null;
                _searchingworker = bw;
                _waitworker = bw;
                bw.RunWorkerAsync();
            }
        }
        #endregion

        #region 下载
        private void DownLoadDataing(object obj)
        {
            // Passes this form to DownloadCommidity. On false, the dialog is closed first so
            // ShowDialog in item_DownloadClick returns, then NetworkError is raised on the worker
            // thread.
            var e = (DorlaTo.Shop.Control.DownloadArg)obj;
            if (!_service.DownloadCommidity(GlobalVariant.Instance.User.id, e.CommidityId, this))
            {
                CloseLoading();
                OnNetworkError();
            }
        }
        private delegate void CloseLoadingDelegate();
        private void CloseLoading()
        {
            // Re-enters itself through Invoke when called off the UI thread; Invoke waits until
            // the UI thread has run it. Once _loading is null, a repeated call does nothing.
            if (InvokeRequired)
            {
                CloseLoadingDelegate d = new CloseLoadingDelegate(CloseLoading);
                base.Invoke(d, null);
            }
            else
            {
                if (_loading != null)
                {
                    _loading.Visible = false;
                    _loading.Close();
                    _loading = null;
                }
            }
        }

        private delegate void DownLoadBookDelegate(DownloadForShopEventArgs e);
        private void DownLoadBook(DownloadForShopEventArgs e)
        {
            // Runs DownloadFile on the UI thread, using a blocking Invoke when the service raises
            // the event from another thread.
            if (InvokeRequired)
            {
                DownLoadBookDelegate d = new DownLoadBookDelegate(DownLoadBook);
                base.Invoke(d, new object[] { e });
            }
            else
            {
                _service.DownloadFile(e.ComID, e.Size, e.PageID);
            }
        }
        #endregion
        private delegate void PageRefreshDelegate(int count, int index, ShopCommidityModel rev, int comtype);

        /// <summary>
        /// 刷新商品列表
        /// </summary>
        /// <param name="count">总页数</param>
        /// <param name="index">当前页</param>
        /// <param name="rev">查询结果</param>
        /// <param name="comtype">1: 电子书 2: M书 3: 视频课堂 24: 教辅</param>
        private void PageRefreshShop(int count, int index, ShopCommidityModel rev, int comtype)
        {
            // ts1 is taken before the thread check. When called from a worker, the outer call logs
            // the whole marshalled refresh and the inner UI-thread call logs its own time, giving
            // two log lines per refresh.
            TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
            if (InvokeRequired)
            {
                PageRefreshDelegate d = new PageRefreshDelegate(PageRefreshShop);
                base.Invoke(d, new object[] { count, index, rev, comtype });
            }
            else
            {
                // A count of 0 still shows a pager with one page, and the empty panel replaces the
                // list. Example: count 0 and index 1 give Total 1, CurrentIndex 1, with
                // commidityList hidden.
                pagectrl.Total = count == 0 ? 1 : count;
                pagectrl.CurrentIndex = index;
                pagectrl.Refresh();

                commidityList.Clear();
                commidityList.SuspendLayout();
                if (count == 0)
                {
                    commidityList.Visible = false;
                    emptyPanel.Visible = true;
                    AdjustEmptyPanel();
                }
                else
                {
                    commidityList.Visible = true;
                    emptyPanel.Visible = false;
                }
                // Each item becomes a BookItem styled by comtype at a fixed 179 x 259 size, with
                // its download and navigation events routed back through this form. A comtype
                // other than 1, 2, 3 or 24 adds no items.
                foreach (ShopCommidityItemModel item in rev.dataList)
                {
                    switch (comtype)
                    {
                        case 1:
                            BookItem bitem = new BookItem(item, BookItemStyle.BOOK);
                            bitem.SuspendLayout();
                            commidityList.AddItem(bitem);
                            bitem.Size = new System.Drawing.Size(179, 259);
                            bitem.AdjustControls();
                            bitem.DownloadClick += new EventHandler<DownloadArg>(item_DownloadClick);
                            bitem.NavToBookEvent += new EventHandler<NavBookPageEventArg>(item_NavToBookEvent);
                            bitem.ResumeLayout(false);
                            break;

                        case 2:
                            BookItem bitemMbook = new BookItem(item, BookItemStyle.MBOOK);
                            bitemMbook.SuspendLayout();
                            commidityList.AddItem(bitemMbook);
                            bitemMbook.Size = new System.Drawing.Size(179, 259);
                            bitemMbook.AdjustControls();
                            bitemMbook.DownloadClick += new EventHandler<DownloadArg>(item_DownloadClick);
                            bitemMbook.NavToBookEvent += new EventHandler<NavBookPageEventArg>(item_NavToBookEvent);
                            bitemMbook.ResumeLayout(false);
                            break;
                        case 24:
                            BookItem bitem24 = new BookItem(item, BookItemStyle.TASS);
                            bitem24.SuspendLayout();
                            commidityList.AddItem(bitem24);
                            bitem24.Size = new System.Drawing.Size(179, 259);
                            bitem24.AdjustControls();
                            bitem24.DownloadClick += new EventHandler<DownloadArg>(item_DownloadClick);
                            bitem24.NavToBookEvent += new EventHandler<NavBookPageEventArg>(item_NavToBookEvent);
                            bitem24.ResumeLayout(false);
                            break;
                        case 3:
                            BookItem bitemMedia = new BookItem(item, BookItemStyle.VIDEO);
                            bitemMedia.SuspendLayout();
                            commidityList.AddItem(bitemMedia);
                            bitemMedia.Size = new System.Drawing.Size(179, 259);
                            bitemMedia.AdjustControls();
                            bitemMedia.DownloadClick += new EventHandler<DownloadArg>(item_DownloadClick);
                            bitemMedia.NavToBookEvent += new EventHandler<NavBookPageEventArg>(item_NavToBookEvent);
                            bitemMedia.ResumeLayout(false);
                            break;
                    }
                }
                // Layout was suspended for the whole rebuild; resuming with true lays out every
                // added item in one pass.
                commidityList.ResumeLayout(true);
            }
            TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);

            _logger.Info(string.Format("书城展现花费时间：{0}", ts2.Subtract(ts1).TotalMilliseconds));
        }

        #region 设计器生成
        private System.ComponentModel.IContainer components = null;
        private ShortCutBar conditionBar;
        private BookListPanel commidityList;
        private TurnPage pagectrl;
        private TwoTypeButton bookBtn;
        private TwoTypeButton tassBtn;
        private TwoTypeButton videoBtn;
        private EmptyItemPanel emptyPanel;
        private KeyWrodSearchControl keyWrodCtrl;
        private TwoTypeButton Mbookbtn;

        /// <summary>
        /// components owns the TwoTypeButtons created with it in InitializeComponent, so disposing
        /// it disposes them. The other child controls are disposed by base.Dispose through the
        /// form's control collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the tab buttons, keyword box, pager, list, filter bar and empty panel
        /// for an 809 x 528 client area, and hides the base form's title label and panel. Each
        /// SetChildIndex(…, 0) moves a control to the front of the z-order, so pnlTitle, the last
        /// one moved, ends up in front.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bookBtn = new TwoTypeButton(this.components);
            this.tassBtn = new TwoTypeButton(this.components);
            this.videoBtn = new TwoTypeButton(this.components);
            this.keyWrodCtrl = new KeyWrodSearchControl();
            this.pagectrl = new TurnPage();
            this.commidityList = new BookListPanel();
            this.conditionBar = new ShortCutBar();
            this.emptyPanel = new EmptyItemPanel();
            this.Mbookbtn = new TwoTypeButton(this.components);
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bookBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tassBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.videoBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mbookbtn)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Visible = false;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Visible = false;
            // 
            // bookBtn
            // 
            this.bookBtn.BackColor = System.Drawing.Color.White;
            this.bookBtn.DisplayUnderline = false;
            this.bookBtn.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bookBtn.ForeColor = System.Drawing.Color.Black;
            this.bookBtn.GroupId = "";
            this.bookBtn.Label = "电子教材";
            this.bookBtn.Location = new System.Drawing.Point(30, 20);
            this.bookBtn.Name = "bookBtn";
            this.bookBtn.NormalImage = null;
            this.bookBtn.Selected = false;
            this.bookBtn.SelectedImage = null;
            this.bookBtn.Size = new System.Drawing.Size(80, 26);
            this.bookBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bookBtn.TabIndex = 3;
            this.bookBtn.TabStop = false;
            this.bookBtn.Text = "电子课本";
            // 
            // tassBtn
            // 
            this.tassBtn.BackColor = System.Drawing.Color.White;
            this.tassBtn.DisplayUnderline = false;
            this.tassBtn.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tassBtn.ForeColor = System.Drawing.Color.Black;
            this.tassBtn.GroupId = "";
            this.tassBtn.Label = "电子教辅";
            this.tassBtn.Location = new System.Drawing.Point(110, 20);
            this.tassBtn.Name = "tassBtn";
            this.tassBtn.NormalImage = null;
            this.tassBtn.Selected = false;
            this.tassBtn.SelectedImage = null;
            this.tassBtn.Size = new System.Drawing.Size(80, 26);
            this.tassBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.tassBtn.TabIndex = 4;
            this.tassBtn.TabStop = false;
            this.tassBtn.Text = "电子教辅";
            // 
            // videoBtn
            // 
            this.videoBtn.BackColor = System.Drawing.Color.White;
            this.videoBtn.DisplayUnderline = false;
            this.videoBtn.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.videoBtn.ForeColor = System.Drawing.Color.Black;
            this.videoBtn.GroupId = "";
            this.videoBtn.Label = "视频课堂";
            this.videoBtn.Location = new System.Drawing.Point(190, 20);
            this.videoBtn.Name = "videoBtn";
            this.videoBtn.NormalImage = null;
            this.videoBtn.Selected = false;
            this.videoBtn.SelectedImage = null;
            this.videoBtn.Size = new System.Drawing.Size(80, 26);
            this.videoBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.videoBtn.TabIndex = 5;
            this.videoBtn.TabStop = false;
            this.videoBtn.Text = "视频课堂";
            // 
            // keyWrodCtrl
            // 
            this.keyWrodCtrl.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.keyWrodCtrl.Location = new System.Drawing.Point(60, 67);
            this.keyWrodCtrl.Name = "keyWrodCtrl";
            this.keyWrodCtrl.Size = new System.Drawing.Size(200, 32);
            this.keyWrodCtrl.TabIndex = 47;
            // 
            // pagectrl
            // 
            this.pagectrl.BackColor = System.Drawing.Color.Transparent;
            this.pagectrl.CurrentIndex = 1;
            this.pagectrl.DisplayCount = 5;
            this.pagectrl.Location = new System.Drawing.Point(385, 470);
            this.pagectrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pagectrl.Name = "pagectrl";
            this.pagectrl.Size = new System.Drawing.Size(280, 32);
            this.pagectrl.TabIndex = 2;
            this.pagectrl.Total = 1;
            // 
            // commidityList
            // 
            this.commidityList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commidityList.Location = new System.Drawing.Point(291, 47);
            this.commidityList.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.commidityList.Name = "commidityList";
            this.commidityList.Size = new System.Drawing.Size(488, 387);
            this.commidityList.TabIndex = 1;
            // 
            // conditionBar
            // 
            this.conditionBar.BackgroundColor = System.Drawing.Color.White;
            this.conditionBar.BoardColor = System.Drawing.Color.Black;
            this.conditionBar.BottomImage = null;
            this.conditionBar.Location = new System.Drawing.Point(60, 108);
            this.conditionBar.LostImage = null;
            this.conditionBar.LostTextColor = System.Drawing.Color.Black;
            this.conditionBar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.conditionBar.Name = "conditionBar";
            this.conditionBar.SelectedTextColor = System.Drawing.Color.Blue;
            this.conditionBar.SelectImage = null;
            this.conditionBar.Size = new System.Drawing.Size(200, 303);
            this.conditionBar.TabIndex = 0;
            this.conditionBar.TopImage = null;
            // 
            // emptyPanel
            // 
            this.emptyPanel.Location = new System.Drawing.Point(122, 432);
            this.emptyPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.emptyPanel.Name = "emptyPanel";
            this.emptyPanel.Size = new System.Drawing.Size(314, 70);
            this.emptyPanel.TabIndex = 46;
            this.emptyPanel.Visible = false;
            // 
            // Mbookbtn
            // 
            this.Mbookbtn.BackColor = System.Drawing.Color.White;
            this.Mbookbtn.DisplayUnderline = false;
            this.Mbookbtn.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Mbookbtn.ForeColor = System.Drawing.Color.Black;
            this.Mbookbtn.GroupId = "";
            this.Mbookbtn.Label = "多媒体书";
            this.Mbookbtn.Location = new System.Drawing.Point(270, 20);
            this.Mbookbtn.Name = "Mbookbtn";
            this.Mbookbtn.NormalImage = null;
            this.Mbookbtn.Selected = false;
            this.Mbookbtn.SelectedImage = null;
            this.Mbookbtn.Size = new System.Drawing.Size(80, 26);
            this.Mbookbtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Mbookbtn.TabIndex = 48;
            this.Mbookbtn.TabStop = false;
            this.Mbookbtn.Text = "视频课堂";
            // 
            // FrmCommidityInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 528);
            this.Controls.Add(this.Mbookbtn);
            this.Controls.Add(this.bookBtn);
            this.Controls.Add(this.tassBtn);
            this.Controls.Add(this.videoBtn);
            this.Controls.Add(this.keyWrodCtrl);
            this.Controls.Add(this.pagectrl);
            this.Controls.Add(this.commidityList);
            this.Controls.Add(this.conditionBar);
            this.Controls.Add(this.emptyPanel);
            this.Name = "FrmCommidityInfoView";
            this.Text = "Form1";
            this.Controls.SetChildIndex(this.emptyPanel, 0);
            this.Controls.SetChildIndex(this.conditionBar, 0);
            this.Controls.SetChildIndex(this.commidityList, 0);
            this.Controls.SetChildIndex(this.pagectrl, 0);
            this.Controls.SetChildIndex(this.keyWrodCtrl, 0);
            this.Controls.SetChildIndex(this.videoBtn, 0);
            this.Controls.SetChildIndex(this.tassBtn, 0);
            this.Controls.SetChildIndex(this.bookBtn, 0);
            this.Controls.SetChildIndex(this.pnlButtons, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.Mbookbtn, 0);
            this.Controls.SetChildIndex(this.pnlTitle, 0);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bookBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tassBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.videoBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mbookbtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

}
