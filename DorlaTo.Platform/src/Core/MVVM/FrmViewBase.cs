/*
 * Provides a borderless WinForms base view that registers itself as the global shell, skins its
 * control tree from CSS-like selectors, and replaces the system caption with its own title label,
 * image buttons and optional drag-to-top maximize preview. The constructor builds the designer
 * controls, then, inside a suspended layout, sets border defaults, loads the cached button images,
 * creates the hood form, applies the "baseCss.xml" skin and hooks every event. Skinning runs in
 * two steps sharing _currentSelectors: SkinLoading fills the list from MyApp.ThemeContext, then
 * SkinChanging walks the controls and sets matched properties. The title mouse handlers share
 * _top, _offset, _lastPoint, _lastSize and _maxState across press, move and release, and
 * btnMax_Click reuses the saved bounds. Border painting, window-region clipping and custom
 * hit-testing only take effect once BorderWidth is above zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Res;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Skin;
using DorlaTo.Platform.Error;
using DorlaTo.Platform.Extensions;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Util;
using DorlaTo.Common.Global;
using Microsoft.Practices.Unity;
using System.IO;
using log4net;
namespace DorlaTo.Platform.Core.MVVM
{
    [Obsolete("请使用UCBook.Platform.Core.MVVM.FrmViewBase1替换.")]
    public partial class FrmViewBase : Form,IView
    {
        /// <summary>
        /// Backing field for IsMdiForm; when true the title label and button panel are hidden.
        /// </summary>
        private bool _isMdiForm;
        /// <summary>
        /// Shared logger that receives the skin-load messages and one debug line for every property
        /// a selector sets.
        /// </summary>
        private ILog _logger = LogManager.GetLogger("moduleCore");

        /// <summary>
        /// Filled by SkinLoading with the associated sheets' selectors first and the skin's own
        /// selectors after, then read by SkinChanging; on a control, later entries in this order
        /// are applied later and so win on the same property.
        /// </summary>
        public List<CssSelector> _currentSelectors = new List<CssSelector>();
        /// <summary>
        /// Read on each theme change; the first skinning, called from the constructor, always sees
        /// true because a derived constructor body can only change it afterwards.
        /// </summary>
        public bool UseSkined = true;

        #region 无边框窗体

        #region 常量定义
        //上下左右拖拽时
        private const int WM_NCHITTEST = 132;
        /// <summary>
        /// Standard Win32 hit-test codes returned from WM_NCHITTEST so Windows runs its native
        /// resize for that edge or corner; HT_LEFT's value 10 is also reused as the default
        /// BorderCorner.
        /// </summary>
        private const int HT_LEFT = 10;
        private const int HT_RIGHT = 11;
        private const int HT_TOP = 12;
        private const int HT_TOPLEFT = 13;
        private const int HT_TOPRIGHT = 14;
        private const int HT_BOTTOM = 15;
        private const int HT_BOTTOMLEFT = 16;
        private const int HT_BOTTOMRIGHT = 17;
        //当窗体最大化时
        private const int HT_CAPTION = 2;
        /// <summary>
        /// WndProc turns a default HTCLIENT answer into HT_CAPTION, so pressing on bare client area
        /// drags the window as if it were the caption.
        /// </summary>
        private const int HTCLIENT = 1;
        /// <summary>
        /// Swallowed in WndProc when MaximizeBox is false, so double-clicking the caption
        /// (including client area reported as caption) cannot maximize the form.
        /// </summary>
        private const int WM_NCLBUTTONDBLCLK = 0x0A3;

        /// <summary>
        /// Normal-state location saved before maximizing or dragging, and put back by btnMax_Click
        /// on restore.
        /// </summary>
        private Point _lastPoint;

        #endregion
        #endregion

        #region 窗体拖拽

        /// <summary>
        /// Normal-state size saved together with _lastPoint.
        /// </summary>
        private Size _lastSize;
        /// <summary>
        /// Mouse position inside the pressed title control at press time; each move shifts the form
        /// by the difference, e.g. press at (40,8) and move event at (55,10) moves the form by
        /// (+15,+2), keeping the grab point under the cursor.
        /// </summary>
        private Point _offset;
        /// <summary>
        /// Set when a drag started from the maximized state, which restores the form to normal; the
        /// next MouseUp then only ends the drag and does not maximize.
        /// </summary>
        private bool _maxState;
        #endregion

        #region 顶部窗体

        /// <summary>
        /// Cursor Y inside the pressed control at press time, or DefalutTopValue when no title drag
        /// is in progress.
        /// </summary>
        private int _top;
        /// <summary>
        /// Preview form shown at (2,2) while the cursor is dragged to the top of the screen; its
        /// visibility at MouseUp decides whether to maximize.
        /// </summary>
        private FrmHood _frmHood;

        #endregion

        /// <summary>
        /// Assigned in OnClosing to a delegate that reads that closing event's Cancel, so it is
        /// null until the first close attempt and afterwards reports the value left by all Closing
        /// handlers.
        /// </summary>
        public Func<bool> ClosingCancel;

        /// <summary>
        /// Every instance overwrites GlobalVariant.Instance.Shell, so the most recently constructed
        /// view is the shell; at design time only the designer controls are built.
        /// </summary>
        public FrmViewBase()
        {
            InitializeComponent();
            GlobalVariant.Instance.Shell = this;
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            // The virtual StopLayout and BeginLayout calls bracket all setup; an override must
            // keep them paired or layout stays suspended.
            StopLayout();
            InitialForms();
            RegisterEvents();
            SetDoubleBuffer();
            BeginLayout();
        }

        /// <summary>
        /// ResumeLayout(false) ends suspension without forcing the pending layout to run
        /// immediately.
        /// </summary>
        protected virtual void BeginLayout()
        {
            ResumeLayout(false);
        }

        protected virtual void StopLayout()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Empty hook for derived views to receive parameters.
        /// </summary>
        public virtual void SetParams(object param)
        {
        }

        /// <summary>
        /// Handles ThemeContext.ThemeChanging and is also called directly with nulls from
        /// InitialForms; it reloads the selectors for SkinName and reapplies them to the whole
        /// control tree.
        /// </summary>
        private void Instance_ThemeChanging(object sender, EventArgs args)
        {
            if(UseSkined) { 
                SkinLoading(SkinName);
                SkinChanging();
            }
        }

        /// <summary>
        /// Returns before touching the list when the name is empty or there is no ThemeContext, so
        /// earlier selectors stay; an unknown skin name clears the list first, so the next
        /// SkinChanging applies nothing.
        /// </summary>
        protected void SkinLoading(string skinName)
        {
            if (string.IsNullOrEmpty(skinName))
                return;
            if (MyApp.ThemeContext == null)
                return;
            _logger.InfoFormat("换上皮肤:{0}",skinName);
            _currentSelectors.Clear();
            if (!MyApp.ThemeContext.Skins.ContainsKey(skinName))
            {
                _logger.ErrorFormat("没有找到皮肤文件:{0}", skinName);
                return;
            }
            Css skinCss = MyApp.ThemeContext.Skins[skinName];
            ExcepionHandler.TryCatchBussinessLayer(
                () =>
                {
                    foreach (Css cssItem in skinCss.AssociationCss)
                        _currentSelectors.AddRange(cssItem.Selectors);
                    _currentSelectors.AddRange(skinCss.Selectors);
                }, ErrorCode.CssLinkerError);
        }

        /// <summary>
        /// The attribute-selector argument is passed as null and is never read by ControlSelector;
        /// only cClass and cName selectors take effect.
        /// </summary>
        protected void SkinChanging()
        {
            IEnumerable<CssSelector> atrributeSelector = null;
            // Both filters are lazy, so each control visited by ControlSelector re-enumerates
            // _currentSelectors.
            IEnumerable<CssSelector> classSelector = _currentSelectors.Where(selector => selector.Pattern == selectorType.cClass);
            IEnumerable<CssSelector> idSelector = _currentSelectors.Where(selector => selector.Pattern == selectorType.cName);
            ControlSelector(this,atrributeSelector,classSelector,idSelector);
        }

        /// <summary>
        /// Walks the control tree depth-first, applying type-matched class selectors before
        /// name-matched selectors, so when both set the same property the name selector's value
        /// stays; child controls that are Forms are skipped along with their whole subtree.
        /// </summary>
        private void ControlSelector(Control ctrl, IEnumerable<CssSelector> atrributeSelector, IEnumerable<CssSelector> classSelector, IEnumerable<CssSelector> idSelector)
        {
            IEnumerable<CssSelector> classs = classSelector.Where(s => s.IsMarkupType(ctrl));
            ControlProperptySet(ctrl, classs);
            IEnumerable<CssSelector> ids = idSelector.Where(s => s.Markup == ctrl.Name);
            ControlProperptySet(ctrl, ids);
            foreach (Control innerCtrl in ctrl.Controls)
                if (!(innerCtrl is Form))
                    ControlSelector(innerCtrl,atrributeSelector,classSelector,idSelector);
        }

        /// <summary>
        /// Each property is set by name through SetPropertyValue inside its own
        /// TryCatchBussinessLayer call tagged CssSetterError.
        /// </summary>
        private void ControlProperptySet(Control ctrl, IEnumerable<CssSelector> cssSelector)
        {
            foreach (CssSelector selectorItem in cssSelector)
            {
                foreach (CssSelectorProperty itemProperty in selectorItem.Property)
                {
                    _logger.DebugFormat("设置控件[{0}]属性[{1}] 的值[{2}]", ctrl.Name, itemProperty.Name,itemProperty.Value);
                    ExcepionHandler.TryCatchBussinessLayer(() => { ctrl.SetPropertyValue(itemProperty.Name, itemProperty.Value); }, ErrorCode.CssSetterError);
                }
            }
        }

        /// <summary>
        /// Button positions are computed once on Load, outside the designer only.
        /// </summary>
        private void FrmViewBase_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
                SetButtonLocation();
        }

        /// <summary>
        /// Clears the button images and unhooks every handler, including ThemeChanging, whose
        /// subscription would otherwise keep this form reachable from ThemeContext after disposal.
        /// </summary>
        private void FrmViewBase_Disposed(object sender, EventArgs e)
        {
            DisposeImage();
            RemoveEvent();
            _frmHood = null;
            _currentSelectors = null;
            Win32Helper.ClearMemorySafe();
        }

        /// <summary>
        /// pnlTitle and lblTitle share the same drag handlers so either can move the window;
        /// ThemeChanging is hooked only if ThemeContext exists at construction, and RemoveEvent
        /// must mirror this list exactly.
        /// </summary>
        private void RegisterEvents()
        {
            Load += FrmViewBase_Load;
            Disposed += FrmViewBase_Disposed;
            //-----------button----------
            btnMin.Click += btnMin_Click;
            btnMax.Click += btnMax_Click;
            btnClose.Click += btnClose_Click;

            //窗体拖动设置
            pnlTitle.MouseDown += lblTitle_MouseDown;
            lblTitle.MouseDown += lblTitle_MouseDown;
            pnlTitle.MouseMove += lblTitle_MouseMove;
            lblTitle.MouseMove += lblTitle_MouseMove;
            pnlTitle.MouseEnter += lblTitle_MouseEnter;
            lblTitle.MouseEnter += lblTitle_MouseEnter;
            pnlTitle.MouseLeave += lblTitle_MouseLeave;
            lblTitle.MouseLeave += lblTitle_MouseLeave;
            pnlTitle.DoubleClick += lblTitle_DoubleClick;
            lblTitle.DoubleClick += lblTitle_DoubleClick;
            pnlTitle.MouseUp += lblTitle_MouseUp;
            lblTitle.MouseUp += lblTitle_MouseUp;
            lblTitle.TextChanged += lblTitle_TextChanged;
            Resize += FrmViewBase_Resize;
            if (MyApp.ThemeContext != null)
                MyApp.ThemeContext.ThemeChanging += Instance_ThemeChanging;
        }

        /// <summary>
        /// Exact mirror of RegisterEvents; a handler added there but not here stays attached after
        /// disposal.
        /// </summary>
        private void RemoveEvent()
        {
            Load -= FrmViewBase_Load;
            Disposed -= FrmViewBase_Disposed;
            //-----------button----------
            btnMin.Click -= btnMin_Click;
            btnMax.Click -= btnMax_Click;
            btnClose.Click -= btnClose_Click;

            //窗体拖动设置
            pnlTitle.MouseDown -= lblTitle_MouseDown;
            lblTitle.MouseDown -= lblTitle_MouseDown;
            pnlTitle.MouseMove -= lblTitle_MouseMove;
            lblTitle.MouseMove -= lblTitle_MouseMove;
            pnlTitle.MouseEnter -= lblTitle_MouseEnter;
            lblTitle.MouseEnter -= lblTitle_MouseEnter;
            pnlTitle.MouseLeave -= lblTitle_MouseLeave;
            lblTitle.MouseLeave -= lblTitle_MouseLeave;
            pnlTitle.DoubleClick -= lblTitle_DoubleClick;
            lblTitle.DoubleClick -= lblTitle_DoubleClick;
            pnlTitle.MouseUp -= lblTitle_MouseUp;
            lblTitle.MouseUp -= lblTitle_MouseUp;
            lblTitle.TextChanged -= lblTitle_TextChanged;
            Resize -= FrmViewBase_Resize;
            if (MyApp.ThemeContext != null)
                MyApp.ThemeContext.ThemeChanging -= Instance_ThemeChanging;
        }

        #region 设置按钮图片

        /// <summary>
        /// Button images come through the shared GetImage cache, each state keyed by its resource
        /// name; the icon is built from the logo resource.
        /// </summary>
        private void InitialImage()
        {
            btnClose.SetImage(t => t.NormalImage, GetImage("core_main_close_up", () => core_main_close_up));
            btnClose.SetImage(t => t.PushedImage, GetImage("core_main_close_down", () => core_main_close_down));
            btnClose.SetImage(t => t.HoverImage, GetImage("core_main_close_over", () => core_main_close_over));
            btnMin.SetImage(t => t.NormalImage, GetImage("core_main_min_up", () => core_main_min_up));
            btnMin.SetImage(t => t.PushedImage, GetImage("core_main_min_down", () => core_main_min_down));
            btnMin.SetImage(t => t.HoverImage, GetImage("core_main_min_over", () => core_main_min_over));
            btnMax.SetImage(t => t.NormalImage, GetImage("core_main_max_up", () => core_main_max_up));
            btnMax.SetImage(t => t.PushedImage, GetImage("core_main_max_down", () => core_main_max_down));
            btnMax.SetImage(t => t.HoverImage, GetImage("core_main_max_over", () => core_main_max_over));
            Icon = Icon.FromHandle(ImageResource.core_setup_logo.GetHicon());
        }

        /// <summary>
        /// Static, so one set of master bitmaps is shared by all views; GetImage locks it for every
        /// access.
        /// </summary>
        protected static Dictionary<string,Bitmap> _cachesImages = new Dictionary<string, Bitmap>();

        /// <summary>
        /// The first request for a name calls func and stores its bitmap; every call returns a
        /// Clone, so callers own their copy and never touch the cached master. If func throws, the
        /// exception leaves before Add runs, so nothing is cached for that name.
        /// </summary>
        protected static Bitmap GetImage(string name, Func<Bitmap> func)
        {
            Bitmap ret = null;
            lock (_cachesImages)
            {
                if (!_cachesImages.ContainsKey(name)) _cachesImages.Add(name, func());
                ret = _cachesImages[name].Clone() as Bitmap;
            }
            return ret;
        }


        /// <summary>
        /// Sets all nine button image slots to null.
        /// </summary>
        private void DisposeImage()
        {
            btnClose.SetImage(t => t.NormalImage, null);
            btnClose.SetImage(t => t.PushedImage, null);
            btnClose.SetImage(t => t.HoverImage, null);
            btnMin.SetImage(t => t.NormalImage, null);
            btnMin.SetImage(t => t.PushedImage, null);
            btnMin.SetImage(t => t.HoverImage, null);
            btnMax.SetImage(t => t.NormalImage, null);
            btnMax.SetImage(t => t.PushedImage, null);
            btnMax.SetImage(t => t.HoverImage, null);
        }

        #endregion

        /// <summary>
        /// AllPaintingInWmPaint, UserPaint and DoubleBuffer together make the form paint through an
        /// off-screen buffer to reduce flicker; SupportsTransparentBackColor allows a transparent
        /// BackColor.
        /// </summary>
        private void SetDoubleBuffer()
        {
            // 激活双缓冲
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }


        /// <summary>
        /// BorderWidth 0 leaves border painting, region clipping and custom hit-testing off;
        /// pnlTitle stays hidden until SetTitleVisible(true); MaximumSize is the working area at
        /// construction so maximizing keeps within it; the skin is applied before RegisterEvents
        /// hooks ThemeChanging.
        /// </summary>
        private void InitialForms()
        {
            #region 无边框窗体设置
            // 设置窗体边框
            BorderColor = BackColor;
            BorderWidth = 0;
            BorderCorner = HT_LEFT;
            pnlTitle.Visible = false;
            MaximumSize = SystemInformation.WorkingArea.Size;
            #endregion
            CanCustomSize = true;
            SkinName = "baseCss.xml";
            InitialImage();
            _frmHood = new FrmHood();
            _top = DefalutTopValue;
            Instance_ThemeChanging(null, null);
        }

        /// <summary>
        ///     关闭视图
        /// </summary>
        public virtual void CloseForm()
        {
            // Disposed forms are ignored; from another thread the call is marshalled synchronously
            // with Invoke, blocking the caller until the UI thread has run Close.
            if (IsDisposed)
                return;
            //判断是不是线程中
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CloseForm));
                return;
            }
            Close();
        }

        /// <summary>
        /// Parameterless calls bind here rather than to the params overload, so they go through
        /// CloseForm's thread check.
        /// </summary>
        public void CloseView()
        {
            CloseForm();
        }

        /// <summary>
        ///     UIC提供
        /// </summary>
        protected IUnityContainer ServiceContainer
        {
            // Resolved from the service locator on every access rather than stored.
            get
            {
                return MyApp.ServiceLocator.GetInstance<IUnityContainer>();
            }
        }

        /// <summary>
        /// Only assigned in InitialForms and read there through this virtual getter while the base
        /// constructor runs, so an override is called before the derived constructor body and must
        /// not depend on fields it sets.
        /// </summary>
        public virtual string SkinName { get; private set; }

        /// <summary>
        /// Setting true hides the title label and button panel; setting false shows both.
        /// </summary>
        public virtual bool IsMdiForm
        {
            get { return _isMdiForm; }
            set
            {
                _isMdiForm = value;
                if (value)
                {
                    lblTitle.Visible = false;
                    pnlButtons.Visible = false;
                }
                else
                {
                    lblTitle.Visible = true;
                    pnlButtons.Visible = true;
                }
            }
        }

        #region 控件图片属性
        /// <summary>
        /// close_down图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_close_down
        {
            // Each getter reads its file again and returns a new Bitmap; GetImage caches the
            // button ones, but btnMax_Click uses these getters directly.
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\close_down.png"));
            }
        }

        /// <summary>
        /// close_over图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_close_over
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\close_over.png"));
            }
        }

        /// <summary>
        /// close_up图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_close_up
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\close_up.png"));
            }
        }
        /// <summary>
        /// connection图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_connection
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\connection.png"));
            }
        }
        /// <summary>
        /// downloading图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_downloading
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\downloading.png"));
            }
        }
        /// <summary>
        /// max_down图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_max_down
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\max_down.png"));
            }
        }
        /// <summary>
        /// max_over图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_max_over
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\max_over.png"));
            }
        }
        /// <summary>
        /// max_up图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_max_up
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\max_up.png"));
            }
        }
        /// <summary>
        /// message图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_message
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\message.png"));
            }
        }
        /// <summary>
        /// min_down图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_min_down
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\min_down.png"));
            }
        }
        /// <summary>
        /// min_over图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_min_over
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\min_over.png"));
            }
        }
        /// <summary>
        /// min_up图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_min_up
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\min_up.png"));
            }
        }
        /// <summary>
        /// normal_down图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_normal_down
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\normal_down.png"));
            }
        }
        /// <summary>
        /// normal_over图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_normal_over
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\normal_over.png"));
            }
        }
        /// <summary>
        /// normal_up图片
        /// </summary>
        public static System.Drawing.Bitmap core_main_normal_up
        {
            get
            {
                return new Bitmap(GetImagesPath(@"core\main\normal_up.png"));
            }
        }
        private static string GetImagesPath(string img)
        {
            // Images are read from the img folder under the application base directory. Each
            // getter returns a new Bitmap that the caller owns. The backslashes in the names
            // become this system's separator, since Bitmap opens the file natively.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img", img.Replace('\\', Path.DirectorySeparatorChar));
        }
        #endregion

        /// <summary>
        /// Minimizes without saving bounds.
        /// </summary>
        private void btnMin_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Any state other than Normal, including Minimized, takes the restore branch; maximizing
        /// saves bounds first and swaps to the restore images, and restoring swaps back and
        /// reapplies the saved location and size.
        /// </summary>
        private void btnMax_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                _lastPoint = Location;
                _lastSize = Size;
                WindowState = FormWindowState.Maximized;
                btnMax.SetImage(t => t.NormalImage, core_main_normal_up);
                btnMax.SetImage(t => t.PushedImage, core_main_normal_down);
                btnMax.SetImage(t => t.HoverImage, core_main_normal_over);
            }
            else
            {
                WindowState = FormWindowState.Normal;
                btnMax.SetImage(t => t.NormalImage, core_main_max_up);
                btnMax.SetImage(t => t.PushedImage, core_main_max_down);
                btnMax.SetImage(t => t.HoverImage, core_main_max_over);
                Location = _lastPoint;
                Size = _lastSize;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// The window region is recomputed on each resize only when a border is enabled.
        /// </summary>
        private void FrmViewBase_Resize(object sender, EventArgs e)
        {
            if (BorderWidth <= 0) return;
            SetWindowRegion();
        }

        /// <summary>
        /// 设置按钮的位置
        /// </summary>
        private void SetButtonLocation()
        {

            // The panel width is the sum of visible buttons and it is right-aligned 8 pixels from
            // the form edge, e.g. three 30-pixel buttons on a 970-wide form give w = 90 and X =
            // 872; its Right anchor keeps that offset on later resizes.
            int w = 0;
            if (btnMin.Visible)
                w += btnMin.Width;
            if (btnMax.Visible)
                w += btnMax.Width;
            if (btnClose.Visible)
                w += btnClose.Width;
            pnlButtons.Width = w;
            pnlButtons.Location = new Point(Width - 8 - w, pnlButtons.Location.Y);

        }

        /// <summary>
        /// Zero or less disables border painting, the Resize region update and all custom WndProc
        /// handling.
        /// </summary>
        public int BorderWidth { get; set; }
        public Color BorderColor { get; set; }
        /// <summary>
        /// Passed as both width and height of each corner arc's square, so the default 10 gives
        /// curves of 5-pixel radius.
        /// </summary>
        public int BorderCorner { get; set; }
        /// <summary>
        /// Clips the window to the rounded path so pixels outside the corners are not shown.
        /// </summary>
        public void SetWindowRegion()
        {
            Rectangle bounds = new Rectangle(0, 0, Width, Height);
            GraphicsPath path = GetRoundedRectPath(bounds, BorderCorner);
            Region = new Region(path);
        }

        /// <summary>
        /// Builds the outline clockwise: top edge, top-right arc from 270 degrees, right edge,
        /// bottom-right arc, bottom edge, bottom-left arc, left edge, top-left arc; the left and
        /// top sides sit one pixel outside the bounds.
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLine(rect.Left, rect.Top - 1, rect.Right - radius, rect.Top - 1);
            path.AddArc(rect.Right - radius, rect.Top - 1, radius, radius, 270, 90);
            path.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);
            path.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
            path.AddLine(rect.Right - radius, rect.Bottom, rect.Left + radius, rect.Bottom);
            path.AddArc(rect.Left - 1, rect.Bottom - radius, radius, radius, 90, 90);
            path.AddLine(rect.Left - 1, rect.Top + radius, rect.Left - 1, rect.Bottom - radius);
            path.AddArc(rect.Left - 1, rect.Top - 1, radius, radius, 180, 90);
            return path;

        }

        /// <summary>
        /// Draws the border over the base painting with antialiasing, restoring the previous
        /// smoothing mode afterwards; nothing is drawn in the designer or without a border width.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (BorderWidth <= 0) return;
            if (DesignMode) return;
            Rectangle bounds = new Rectangle(0, 0, Width, Height);
            GraphicsPath path = GetRoundedRectPath(bounds, BorderCorner);
            var old = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPath(new Pen(BorderColor, BorderWidth), path);
            e.Graphics.SmoothingMode = old;
            path.Dispose();
        }

        /// <summary>
        /// With a border enabled and the form in Normal state, the hit-test is answered here:
        /// corners within 6 pixels first, then edges within 2 pixels, so a point near a corner
        /// always resizes diagonally. For example, with Right = 1070 and the cursor at x = 1066 and
        /// y = Bottom - 3, the bottom-right check matches. Maximized and minimized forms fall
        /// through to base handling.
        /// </summary>
        protected override void WndProc(ref Message Msg)
        {
            if (BorderWidth > 0)
            {
                #region 4个转角方向的拖拽
                if (Msg.Msg == WM_NCHITTEST && WindowState == FormWindowState.Normal)//这里是拉伸窗体   
                {
                    int x, y;
                    unchecked
                    {
                        // WM_NCHITTEST packs the cursor's screen position into LParam as two signed
                        // 16-bit values, x in the low word and y in the high word. They are compared
                        // with Left, Top, Right and Bottom, which for a top-level form are also
                        // screen coordinates.
                        x = (short)(Msg.LParam.ToInt64() & 0xffff);
                        y = (short)((Msg.LParam.ToInt64() >> 16) & 0xffff);
                    }
                    if (CanCustomSize && (x >= Right - 6) && (y >= Bottom - 6))
                    {
                        Msg.Result = (IntPtr)HT_BOTTOMRIGHT;
                        return;
                    }
                    if (CanCustomSize && (x <= Left + 6) && (y <= Top + 6))
                    {
                        Msg.Result = (IntPtr)HT_TOPLEFT;
                        return;
                    }
                    if (CanCustomSize && (x <= Left + 6) && (y >= Bottom - 6))
                    {
                        Msg.Result = (IntPtr)HT_BOTTOMLEFT;
                        return;
                    }
                    if (CanCustomSize && (x >= Right - 6) && (y <= Top + 6))
                    {
                        Msg.Result = (IntPtr)HT_TOPRIGHT;
                        return;
                    }
                    #endregion
                    #region 4个顶点方向的拖拽
                    if (CanCustomSize && (x >= Right - 2))
                    {
                        Msg.Result = (IntPtr)HT_RIGHT;
                        return;
                    }
                    if (CanCustomSize && (y >= Bottom - 2))
                    {
                        Msg.Result = (IntPtr)HT_BOTTOM;
                        return;
                    }
                    if (CanCustomSize && (x <= Left + 2))
                    {
                        Msg.Result = (IntPtr)HT_LEFT;
                        return;
                    }
                    if (CanCustomSize && (y <= Top + 2))
                    {
                        Msg.Result = (IntPtr)HT_TOP;
                        return;
                    }
                    #endregion
                    // Lets the default procedure classify the point so that only plain client area
                    // is turned into caption.
                    DefWndProc(ref Msg);
                    if (Msg.Result.ToInt32() == HTCLIENT)
                    {
                        Msg.Result = (IntPtr)HT_CAPTION;
                        return;
                    }
                    return;
                }
                else if (Msg.Msg == WM_NCLBUTTONDBLCLK && !MaximizeBox)//这是禁止窗体双击
                {
                    // Returning without base processing discards the double-click.
                    return;
                }
            }
            base.WndProc(ref Msg);
        }

        /// <summary>
        /// Turned on in InitialForms; it gates only the resize answers, not the client-to-caption
        /// conversion.
        /// </summary>
        public bool CanCustomSize { get; set; }

        #region 隐藏或者显示
        /// <summary>
        /// Double-clicking the title toggles maximize through btnMax's click handler.
        /// </summary>
        private void lblTitle_DoubleClick(object sender, EventArgs e)
        {
            if (EnableHood)
                btnMax.PerformClicked();
        }

        protected void lblTitle_MouseLeave(object sender, EventArgs e)
        {
            if (EnableHood)
                Cursor = Cursors.Arrow;
        }

        protected void lblTitle_MouseEnter(object sender, EventArgs e)
        {
            if (EnableHood)
                Cursor = Cursors.Hand;
        }

        /// <summary>
        ///     窗体的拖动使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single left press starts a drag, so the second press of a double-click does
            // not record a new start; bounds are saved only while Normal.
            if (!EnableHood)
                return;
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                Control ctl = sender as Control;
                _top = ctl.PointToClient(Cursor.Position).Y;
                _offset = e.Location;
                if (WindowState == FormWindowState.Normal)
                {
                    _lastPoint = Location;
                    _lastSize = Size;
                }
            }
        }

        private void lblTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (!EnableHood)
                return;
            // No press was recorded, so the move is not a drag.
            if (_top == DefalutTopValue)
                return;
            Location = new Point(Location.X + e.Location.X - _offset.X,
                Location.Y + e.Location.Y - _offset.Y);
            if (WindowState == FormWindowState.Normal)
            {
                // Compares screen Y with the press position inside the control minus pnlTitle's Y,
                // e.g. _top = 8 and cursor at screen Y 11 give 11 - 2 - 8 = 1 < 2, so the hood
                // appears.
                if (Cursor.Position.Y - pnlTitle.Location.Y - _top < 2)
                {
                    _frmHood.Show();
                    _frmHood.Location = new Point(2, 2);
                    _maxState = false;
                }
                else
                {
                    _frmHood.Hide();
                }
                return;
            }

            // Dragging a maximized form restores it to Normal; _maxState ends true whatever the
            // hood test did, so the next MouseUp only ends the drag.
            if (WindowState == FormWindowState.Maximized)
            {
                if (Cursor.Position.Y - pnlTitle.Location.Y - _top < 2)
                {
                    _frmHood.Show();
                    _frmHood.Location = new Point(2, 2);
                    _maxState = false;
                }
                WindowState = FormWindowState.Normal;
                _maxState = true;

            }
        }

        /// <summary>
        /// A drag released with the hood showing maximizes the form; _top is always reset so later
        /// moves are ignored until the next press.
        /// </summary>
        private void lblTitle_MouseUp(object sender, MouseEventArgs e)
        {
            if (_maxState)
            {
                _maxState = false;
                _top = DefalutTopValue;
                return;
            }
            if (_frmHood.Visible && WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
                _frmHood.Hide();
            }
            _top = DefalutTopValue;
        }

        /// <summary>
        /// Mirrors the label text into Form.Text so the window's system title matches.
        /// </summary>
        private void lblTitle_TextChanged(object sender, EventArgs e)
        {
            Text = lblTitle.Text;
        }

        /// <summary>
        /// Sentinel meaning no drag is in progress; int.MinValue is a value the recorded cursor Y
        /// will not take.
        /// </summary>
        private int DefalutTopValue
        {
            get { return int.MinValue; }
        }

        /// <summary>
        /// This class never sets it, so title dragging, the hood, cursor changes and double-click
        /// maximize stay off until a caller enables them.
        /// </summary>
        public bool EnableHood { get; set; }

        #endregion

        #region IView
        public virtual string ViewName { get; set; }

        /// <summary>
        /// Calls Close directly without CloseForm's thread marshalling and returns true even if a
        /// Closing handler cancels.
        /// </summary>
        public virtual bool CloseView(params object[] paramters)
        {
            Close();
            return true;
        }

        /// <summary>
        /// Shows the form modelessly; the parameters are ignored.
        /// </summary>
        public virtual void ShowView(params object[] paramters)
        {
            Show();
        }

        #endregion


        /// <summary>
        /// The delegate captures this event's arguments, so reading it later reflects Cancel after
        /// base.OnClosing has raised Closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            ClosingCancel =() => e.Cancel;
            base.OnClosing(e);
        }

        /// <summary>
        /// Shows or hides every title element together, including pnlTitle, which InitialForms
        /// starts hidden.
        /// </summary>
        public void SetTitleVisible(bool visible)
        {
            lblTitle.Visible = visible;
            btnClose.Visible = visible;
            btnMax.Visible = visible;
            btnMin.Visible = visible;
            pnlButtons.Visible = visible;
            pnlTitle.Visible = visible;
        }
    }
}
