using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DorlaTo.BlackBord.Services;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Define;



namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 自定义的白板主窗体类
    /// </summary>
    public partial class FrmBlackbord : Form
    {

        #region Fields

        private log4net.ILog _logger = log4net.LogManager.GetLogger("performance");

        private readonly string LiangJiaoQi = "量角器.exe";
        private readonly string SanJiaoBan = "三角板.exe";
        private readonly string ZhiChi = "直尺.exe";

        private Dictionary<string, BlackBordModel> _dicbordList = new Dictionary<string, BlackBordModel>();

        private Size ssize = new Size(850, 600);
        private Size bsize = new Size(1024, 768);

        /// <summary>
        /// Cuts the base directory at the last "bin" folder (with this system's separator) to get
        /// the application root. If the path has no "bin" segment, LastIndexOf returns -1 and
        /// Substring throws, so the form cannot be constructed.
        /// </summary>
        private string appRoot = AppDomain.CurrentDomain.BaseDirectory.Substring(0, AppDomain.CurrentDomain.BaseDirectory.LastIndexOf("bin" + System.IO.Path.DirectorySeparatorChar));

        private FormWindowState _FrmState = FormWindowState.Minimized;

        private System.Windows.Forms.Timer _mytimerSkip = new System.Windows.Forms.Timer();

        private SortedDictionary<int, List<Shape>> TempdicbordPageList = new SortedDictionary<int, List<Shape>>();
        private SortedDictionary<int, TransPanel> TempdicbordPanelList = new SortedDictionary<int, TransPanel>();

        private MouseDirection direction = MouseDirection.None;

        private int buchang = 40;
        /// <summary>
        /// Starts one full 720-pixel height above the top. Together with the 40-pixel step in
        /// buchang, a slide-in takes 18 steps to reach zero.
        /// </summary>
        private int tempy = -720;

        private SortedDictionary<int, List<Shape>> _dicbordPageList = new SortedDictionary<int, List<Shape>>();
        private SortedDictionary<int, TransPanel> _dicbordPanelList = new SortedDictionary<int, TransPanel>();

        #endregion Fields

        #region Constructors

        public FrmBlackbord()
        {
            InitializeComponent();
            InitControl();
            RegisterEvent();
        }

        #endregion Constructors

        #region Methods 

        #region 加载白板UI

        /// <summary>
        /// 加载白板的主窗体及色盘等工具
        /// </summary>
        private void InitControl()
        {
            // Must run first: the branch variant may hide or move toolbar buttons before any later
            // layout code reads their positions.
            setToolMethod();

            _MyTimerBlackbord = new System.Windows.Forms.Timer();
            // A 5 ms tick is below the Windows Forms timer resolution, so in practice it fires at
            // the system timer rate, roughly every 15 ms.
            _MyTimerBlackbord.Interval = 5;

            _MyLoadToolBar = new System.Windows.Forms.Timer();
            _MyLoadToolBar.Interval = 500;

            _mytimerSkip.Interval = 100;
            _mytimerSkip.Tick += new EventHandler(_mytimerClose_Tick);
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            int width = rect.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            // Maximizing then fills only the primary screen's working area, so the taskbar stays
            // visible.
            MaximizedBounds = Screen.PrimaryScreen.WorkingArea;

            var global = new GlobalVariant();

            if (global.ProductProject.Resource.isMax_BlackBord)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }

            // Remembers the starting state chosen from the product setting. Its initial value of
            // Minimized is never kept, because this line always overwrites it.
            _FrmState = WindowState;

            InitPboxCurrer();
        }

        /// <summary>
        /// 设置工具配置
        /// </summary>
        private void setToolMethod()
        {
            DorlaTo.Common.CharHelper.ConfigAppSettingsHelper.Load();//加载各产品文件数据
            // Calls setTool or a same-named variant with a branch suffix by reflection, so the
            // product settings must already be loaded by the line above. Renaming setTool or
            // setTool_zaldenex breaks the lookup without a compile error.
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "setTool");
        }

        /// <summary>
        /// 设置工具栏
        /// </summary>
        private void setTool()
        {

        }

        /// <summary>
        /// Runs instead of setTool when the product's branch name is zaldenex, found by name
        /// through InvokeBranchMethod. It hides the list button and moves the thumbnail button into
        /// its spot, so the toolbar keeps no gap.
        /// </summary>
        private void setTool_zaldenex()
        {
            btnList.Visible = false; 
            btnThum.Location = new Point(btnList.Location.X, btnList.Location.Y);
        }

        /// <summary>
        /// 开始执行方法
        /// </summary>
        private void StarMethod()
        {
            // Chooses Star or a branch variant such as Star_zaldenex by name, so these private
            // methods must keep their exact names.
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "Star");
        }

        /// <summary>
        /// 开始执行子类方法
        /// </summary>
        private void Star()
        {
            CreateCurrentPanl();
        }

        /// <summary>
        /// 开始执行子类方法
        /// </summary>
        private void Star_zaldenex()
        {
            CreateCurrentPanl();

            // Only when a zip path has been handed to the data service does the board open that
            // saved file. The current panel must exist first, which is why CreateCurrentPanl runs
            // before it.
            if (BlackDataService.ReadZipFilepath != null)
            {
                OpenFileByAlteVia();

            }
        }

        /// <summary>
        /// 初始化白板橡皮擦图片
        /// </summary>
        private void InitPboxCurrer()
        {
            _pboxCurrer.SetImage(t => t.Image, ImageResource.blackbord_cleararea);
        }

        /// <summary>
        /// 初始化窗体图片
        /// </summary>
        private void InitImage()
        {

            // GetHicon can fail for the board icon, so the setup logo is used as the taskbar icon
            // instead.
            try
            {
                Icon = Icon.FromHandle(ImageResource.blackbord_bliconEx.GetHicon()); //最小化任务栏图标
              
            }
            catch (Exception)
            {
                Icon = Icon.FromHandle(ImageResource.core_setup_logo.GetHicon()); //最小化任务栏图标
            }


            ShowInTaskbar = true;


            //窗体的背景图
            this.SetImage(t => t.BackgroundImage, ImageResource.blackbord_bjDraw);
            //边框的图片------------------------------
            //上左
            pboxTopleft.SetImage(t => t.Image, ImageResource.blackbord_borderTopLeft);
            //上右
            pboxTopright.SetImage(t => t.Image, ImageResource.blackbord_borderTopRight);
            //上中
            pboxTopmiddle.SetImage(t => t.BackgroundImage, ImageResource.blackbord_borderTopMiddle);
            //左中
            pboxleftmiddle.SetImage(t => t.BackgroundImage, ImageResource.blackbord_borderLeftMiddle);
            //右中
            pboxrightmiddle.SetImage(t => t.BackgroundImage, ImageResource.blackbord_borderRightMiddle);
            //下左
            pboxbottomleft.SetImage(t => t.Image, ImageResource.blackbord_borderBottomLeft);
            //下右
            pboxbottomright.SetImage(t => t.Image, ImageResource.blackbord_borderBottomRhgt);
            //下中
            pnlbottommiddle.SetImage(t => t.BackgroundImage, ImageResource.blackbord_toolbg);



            panel1.SetImage(t => t.BackgroundImage, ImageResource.blackbord_toolbg);




            //---------------以下关闭最大 最小化按钮-----------------

            //关闭按钮

            btnClose.Text = "";
            // Every state image is the same picture, so the button looks unchanged on hover, press
            // or select. Only the click gives feedback.
            btnClose.BackColor = System.Drawing.Color.Transparent;
            btnClose.SetImage(t => t.Image, ImageResource.blackbord_close);
            btnClose.SetImage(t => t.HoverImage, ImageResource.blackbord_close);
            btnClose.SetImage(t => t.DownImage, ImageResource.blackbord_close);
            btnClose.SetImage(t => t.NormalImage, ImageResource.blackbord_close);
            btnClose.SetImage(t => t.SelectedImage, ImageResource.blackbord_close);

            //最小化按钮
            pbtnmin.SetImage(t => t.Image, ImageResource.blackbord_sizemin);
            pbtnmin.SetImage(t => t.HoverImage, ImageResource.blackbord_sizemin);
            pbtnmin.SetImage(t => t.DownImage, ImageResource.blackbord_sizemin);
            pbtnmin.SetImage(t => t.NormalImage, ImageResource.blackbord_sizemin);
            pbtnmin.SetImage(t => t.SelectedImage, ImageResource.blackbord_sizemin);

            //关闭按钮背景

            pnlclose.SetImage(t => t.BackgroundImage, ImageResource.blackbord_border);

            //居中按钮
            btnSize.Text = "";
            btnSize.BackColor = System.Drawing.Color.Transparent;
            btnSize.SetImage(t => t.Image, ImageResource.blackbord_size);
            btnSize.SetImage(t => t.HoverImage, ImageResource.blackbord_size);
            btnSize.SetImage(t => t.DownImage, ImageResource.blackbord_size);
            btnSize.SetImage(t => t.NormalImage, ImageResource.blackbord_size);
            btnSize.SetImage(t => t.SelectedImage, ImageResource.blackbord_size);

            //最大化按钮
            btnNormal.SetImage(t => t.Image, ImageResource.blackbord_sizeMax);
            btnNormal.SetImage(t => t.HoverImage, ImageResource.blackbord_sizeMax);
            btnNormal.SetImage(t => t.DownImage, ImageResource.blackbord_sizeMax);
            btnNormal.SetImage(t => t.NormalImage, ImageResource.blackbord_sizeMax);
            btnNormal.SetImage(t => t.SelectedImage, ImageResource.blackbord_sizeMax);

            //-------------以上关闭最大 最小化按钮-----------------
        }
        #endregion



        #endregion Methods 
    }
}
