/*
 * Hosts the shop screen. SetParams turns a "type=..." argument into a shop type and runs Inital on
 * a BackgroundWorker, which builds filter lists from the system dictionaries, creates the embedded
 * FrmCommidityInfoView and hands it to the UI thread through LoadDataForShop. Build failures,
 * network errors and initial-load errors replace the content with a FrmShopErrorView. Its refresh
 * click either rebuilds everything (when initalerror is set) or puts back the view kept in
 * errorView and reloads it. Book detail views are stacked above the catalogue when an item is
 * opened, and methods reachable from the worker thread marshal to the UI thread with Invoke before
 * touching controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DorlaTo.Platform.Core.MVVM;
using System.ComponentModel;
using DorlaTo.Shop.Control;

using DorlaTo.Shop.Service;

using DorlaTo.Model.Database;
using DorlaTo.Common.SysDicHelper;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using DorlaTo.Common;
using log4net;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Book.CustomControl;

namespace DorlaTo.Shop.View
{
    public class FrmTeachShopView : FrmViewBase
    {
        /// <summary>
        /// These delegates let the load and error-page methods call themselves again through Invoke
        /// when they are reached from a non-UI thread.
        /// </summary>
        private delegate void LoadErrorPageForShopDetailDelegate(object sender);

        private delegate void LoadErrorPageForShopDelegate();

        private delegate void LoadDataForShopDelegate();

        private ILog _logger = LogManager.GetLogger("ServiceInterface");
        private ShopService _service = new ShopService();

        /// <summary>
        /// The constructor times its own setup and logs the elapsed milliseconds. The loading
        /// dialog created here is closed by CloseOpenDlg once the shop view or an error page
        /// appears.
        /// </summary>
        public FrmTeachShopView()
        {
            var a = new TimeSpan(DateTime.Now.Ticks);
            InitializeComponent();
            RecordRegister();

            _loading = new OpenBookDlg("正在加载");
            _loading.StartPosition = FormStartPosition.CenterScreen;
            _loading.TopMost = true;

            var b = new TimeSpan(DateTime.Now.Ticks);
            _logger.Info(string.Format("书城初始化花费时间：{0}", b.Subtract(a).TotalMilliseconds));
        }

        /// <summary>
        /// 注册用户控件事件
        /// </summary>
        private void Registor()
        {
            // Each handler attached here is detached in UnRegistor, which names the same handler
            // methods so the removal matches.
            commidityinfoview.NetworkError += new EventHandler(commidityinfoview_NetworkError);
            commidityinfoview.NavToBookEvent += commidityinfoview_NavToBookEvent;
            commidityinfoview.InitalError += new EventHandler(commidityinfoview_InitalError);
        }

        /// <summary>
        /// 解绑定用户控件事件
        /// </summary>
        private void UnRegistor()
        {
            // commidityinfoview stays null when Inital failed before creating it, so Dispose can
            // reach this point with no view.
            if (commidityinfoview != null)
            {
                commidityinfoview.NetworkError -= new EventHandler(commidityinfoview_NetworkError);
                commidityinfoview.NavToBookEvent -= commidityinfoview_NavToBookEvent;
                commidityinfoview.InitalError -= new EventHandler(commidityinfoview_InitalError);
            }
        }
        /// <summary>
        /// The embedded catalogue view, assigned by each Inital run that gets past the list checks.
        /// </summary>
        private FrmCommidityInfoView commidityinfoview;
        /// <summary>
        /// The view to restore when refresh is clicked without initalerror set. ErrorView stores
        /// commidityinfoview here, while commidityinfoview_InitalError stores the view that raised
        /// the error.
        /// </summary>
        private FrmViewBase errorView;
        /// <summary>
        /// When true, the next refresh click discards the error page and rebuilds the whole shop
        /// with Inital instead of restoring errorView.
        /// </summary>
        private bool initalerror = false;
        /// <summary>
        /// 初始化用户空间数据加载及界面加载
        /// </summary>
        private void Inital(string param = "book")
        {
            // Runs on the worker thread when started from SetParams, or on the UI thread when
            // started from a refresh, which uses the default "book". Most lists start with an id
            // "-1" entry meaning all items.
            try
            {
                List<ListLabelVo> grade = null;
                List<ListLabelVo> Material = null;
                List<ListLabelVo> Publisher = null;
                List<ListLabelVo> Subject = null;
                List<ListLabelVo> Tass = null;
                #region 加载基础数据
                var sysdic = SysDicHelper.GetChild(SysDicHelper.GetSysDicID("学科"));
                //加载学科下拉菜单数据
                if (sysdic.Count > 0)
                {

                    Subject = new List<ListLabelVo>();
                    Subject.Add(new ListLabelVo("-1", "全部学科"));

                    // Branch type 10 limits subjects to three named entries. If one is missing
                    // from the dictionary, Find returns null, tmp.id throws, and the catch below
                    // shows the error page.
                    if (GlobalVariant.Instance.ProductProject.BranchType == (BranchType)10)
                    {
                        var tmp = sysdic.Find((item) => item.dic_name == "地理");
                        Subject.Add(new ListLabelVo(tmp.id.ToString(), tmp.dic_name));
                        tmp = sysdic.Find((item) => item.dic_name == "信息技术");
                        Subject.Add(new ListLabelVo(tmp.id.ToString(), tmp.dic_name));
                        tmp = sysdic.Find((item) => item.dic_name == "历史");
                        Subject.Add(new ListLabelVo(tmp.id.ToString(), tmp.dic_name));


                    }
                    else
                    {
                        foreach (var item in sysdic)
                        {
                            var tmp = new ListLabelVo(item.id.ToString(), item.dic_name);
                            Subject.Add(tmp);
                        }
                    }
                }
                sysdic = SysDicHelper.GetChild(SysDicHelper.GetSysDicID("出版社"));
                //加载出版社版本数据
                if (sysdic.Count > 0)
                {
                    Publisher = new List<ListLabelVo>();
                    // Under branch type 10 the publisher list holds only the one named publisher,
                    // with no all-publishers entry.
                    if (GlobalVariant.Instance.ProductProject.BranchType == (BranchType)10)
                    {
                        var tmp = sysdic.Find((item) => item.dic_name == "中国地图出版社");
                        Publisher.Add(new ListLabelVo(tmp.id.ToString(), tmp.dic_name));
                    }
                    else
                    {
                        Publisher.Add(new ListLabelVo("-1", "全部出版社"));
                        foreach (var item in sysdic)
                        {
                            var tmp = new ListLabelVo(item.id.ToString(), item.dic_name);
                            Publisher.Add(tmp);

                        }
                    }
                }
                sysdic = SysDicHelper.GetChild(SysDicHelper.GetSysDicID("微课网年级"));
                //加载年级数据
                if (sysdic.Count > 0)
                {
                    Material = new List<ListLabelVo>();
                    Material.Add(new ListLabelVo("-1", "全部年级"));
                    foreach (var item in sysdic)
                    {
                        var tmp = new ListLabelVo(item.id.ToString(), item.dic_name);
                        Material.Add(tmp);

                    }
                }
                #endregion

                var data = new List<DorlaTo.Model.Database.sys_dic>();
                // Grades come two levels down: each child of 学段 is a stage, and only the stages'
                // own children are added to grade.
                data = SysDicHelper.GetChild(SysDicHelper.GetSysDicID("学段"));
                // grade is created only when Material has entries. If Material is null while
                // stages exist, grade.Add below throws and the catch shows the error page.
                if (Material != null && Material.Count > 0)
                {
                    grade = new List<ListLabelVo>();

                    grade.Add(new ListLabelVo("-1", "全部年级"));

                }
                if (data != null && data.Count > 0)
                {
                    foreach (var item in data)
                    {
                        var subData = SysDicHelper.GetChild(item.id);
                        foreach (var it in subData)
                        {
                            var tmp = new ListLabelVo(it.id.ToString(), it.dic_name);
                            grade.Add(tmp);
                        }
                    }
                }

                // Any missing list shows the error page and sets initalerror, so refresh rebuilds
                // everything. Loading stops at this point, and no catalogue view is built.
                if (grade == null || Material == null || Publisher == null || Subject == null)
                {
                    // Invoke moves the error handling onto the UI thread because Inital normally
                    // runs on the worker thread.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        initalerror = true;
                        CloseOpenDlg();
                        ErrorView();
                    }));
                    return;
                }
                //电子教辅
                var tassdata = SysDicHelper.GetChild(SysDicHelper.GetSysDicID("电子教辅"));
                // sysdic still holds the grade dictionary here, and its count is positive because
                // Material is non-null, so Tass is built from tassdata whenever execution reaches
                // this line.
                if (sysdic.Count > 0)
                {
                    Tass = new List<ListLabelVo>();
                    Tass.Add(new ListLabelVo("-1", "全部类型"));
                    foreach (var item in tassdata)
                    {
                        var tmp = new ListLabelVo(item.id.ToString(), item.dic_name);
                        Tass.Add(tmp);
                    }
                }

                // The view receives all five lists as its filter options.
                commidityinfoview = new FrmCommidityInfoView(grade, Material, Publisher, Subject, Tass);
                // Registor must follow construction so the new view's errors and book navigation
                // reach this form.
                Registor();
                this.BackColor = Color.White;
                // TopLevel false lets the view be added as a child control filling this form.
                commidityinfoview.TopLevel = false;
                commidityinfoview.Dock = DockStyle.Fill;
                //根据类型打开或切换书城
                switch (param)
                {
                    // Each non-book type switches the view's mode first, then loads data and its
                    // mode button in the order its case lists. A param matching no case gets no
                    // InitalData call, but the view is still added and shown.
                    case "book":
                        commidityinfoview.InitalData();
                        break;
                    case "tass":
                        commidityinfoview.ToTassView();
                        commidityinfoview.LoadTassButton();
                        commidityinfoview.InitalData();
                        break;
                    case "video":
                        commidityinfoview.ToVideoView();
                        commidityinfoview.InitalData();
                        commidityinfoview.LoadVideoButton();
                        break;
                    case "mbook":
                        commidityinfoview.ToMbookView();
                        commidityinfoview.InitalData();
                        commidityinfoview.LoadMBookButton();
                        break;
                }
                // This hands over to the UI thread, where the view is added and shown and the
                // loading dialog is closed.
                LoadDataForShop();

              

            }
            catch (Exception ex)
            {
                // Any exception while building is logged and turned into the error page with
                // initalerror set, so refresh retries from scratch.
                _logger.Warn("创建新SHOPVIEW异常", ex);
                this.Invoke(new MethodInvoker(delegate
                {
                    initalerror = true;
                    CloseOpenDlg();
                    ErrorView();
                }));
            }
        }

        public override void SetParams(object param)
        {
            var type = param.ToString();
            if (param != string.Empty)
                if (type.StartsWith("type="))
                {
                    // This drops the five characters of "type=", so "type=video" yields "video".
                    // An argument without the prefix falls back to "book".
                    type = type.Substring(5, type.Length - 5);
                }
                else type = "book";
            else
                type = "book";
            // Building runs on a BackgroundWorker, which passes type to thread_DoWork through
            // e.Argument.
            var thread = new BackgroundWorker();
            thread.DoWork += thread_DoWork;
            thread.RunWorkerAsync(type);
        }

        #region  FomView Event

        private void RecordRegister()
        {
            this.FormLifeRecord("FrmShop");
        }

        private void FrmTeachShopView_Load(object sender, EventArgs e)
        {
        }

        void thread_DoWork(object sender, DoWorkEventArgs e)
        {
            var a = new TimeSpan(DateTime.Now.Ticks);
            var param = e.Argument as string;
            // Inital does the work and marshals its UI steps back through Invoke. The logged time
            // covers both data loading and display.
            Inital(param);
            var b = new TimeSpan(DateTime.Now.Ticks);
            _logger.Info(string.Format("书城数据与展现花费时间：{0}", b.Subtract(a).TotalMilliseconds));
        }

        /// <summary>
        /// 从shopview跳转到bookdetail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commidityinfoview_NavToBookEvent(object sender, NavBookPageEventArg e)
        {
            try
            {
                // This opens the chosen item's detail view above the catalogue. If that throws,
                // the error page is shown instead.
                InitShopDetail(e.CommidityId);
            }
            catch (Exception)
            {
                ErrorView();
            }
        }

        /// <summary>
        /// 从bookdetail跳转到另一个bookdetail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void frmTeachShopbookDetail_NavToBookEvent(object sender, NavBookPageEventArg e)
        {
            // The sender is the detail view that raised the event. It is closed after the next
            // detail is opened, whether or not that succeeded, so earlier details do not stay
            // behind the new one.
            FrmTeachShopbookDetail frm = (FrmTeachShopbookDetail)sender;
            try
            {
                InitShopDetail(e.CommidityId);
            }
            catch (Exception)
            {
                ErrorView();
            }
            frm.Close();
        }

        void frmTeachShopbookDetail_NetworkError(object sender, EventArgs e)
        {
            // LoadErrorPageForShopDetail checks InvokeRequired, so this handler works from any
            // thread.
            LoadErrorPageForShopDetail(sender);
        }
        /// <summary>
        /// 网络异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void commidityinfoview_NetworkError(object sender, EventArgs e)
        {
            // LoadErrorPageForShop checks InvokeRequired, so this handler works from any thread.
            LoadErrorPageForShop();
        }

        private void errorview_RefreshClick(object sender, EventArgs e)
        {
            // With initalerror set, the flag is cleared first, the error page is removed and
            // disposed, and Inital rebuilds the shop with its default book type on the current
            // thread.
            if (initalerror)
            {
                initalerror = false;
                this.Controls.Remove((sender as FrmViewBase));
                (sender as FrmViewBase).Dispose();
                Inital();
                return;
            }
            // Otherwise the error page is replaced by the view saved in errorView. For a catalogue
            // view, Reload then refreshes its data.
            this.Controls.Remove((sender as FrmViewBase));
            (sender as FrmShopErrorView).Dispose();
            this.Controls.Add(errorView);
            if (errorView is FrmCommidityInfoView && !initalerror)
            {
                (errorView as FrmCommidityInfoView).Reload();
            }

        }
        /// <summary>
        /// 初始化页面的数据加载出现异常
        /// </summary>
        /// <param name="sender">用户控件</param>
        /// <param name="e"></param>
        void commidityinfoview_InitalError(object sender, EventArgs e)
        {
            // This marks the failure as an initial-load error, so refresh rebuilds the shop rather
            // than reloading the failed view.
            initalerror = true;
            FrmShopErrorView view = new FrmShopErrorView();
            this.Controls.Remove(commidityinfoview);
            view.RefreshClick += new EventHandler(errorview_RefreshClick);
            view.BackColor = Color.White;
            view.TopLevel = false;
            view.Dock = DockStyle.Fill;
            this.Controls.Add(view);
            view.Show();
            // errorView keeps the view that failed. Because initalerror is set, refresh does not
            // add it back.
            errorView = sender as FrmViewBase;
        }

        #endregion  

        #region 接口
        //得到皮肤名称
        public override string SkinName
        {
            get { return string.Empty; }
        }
        //关闭加载窗体
        private OpenBookDlg _loading;
        private void CloseOpenDlg()
        {
            // The dialog may belong to another thread, so Close is marshalled to it when needed.
            if (_loading.InvokeRequired)
            {
                _loading.Invoke((MethodInvoker)_loading.Close);
            }
            else
                _loading.Close();
        }
        #endregion

        #region 方法封装

        /// <summary>
        /// 加载书城
        /// </summary>
        private void LoadDataForShop()
        {
            // This method re-enters itself through Invoke when called from the worker thread, so
            // the else branch runs on the UI thread.
            if (InvokeRequired)
            {
                var load = new LoadDataForShopDelegate(this.LoadDataForShop);
                this.Invoke(load, null);
            }
            else
            {
                // The view stays null if Inital threw before building it. In that case nothing is
                // added here, and Inital shows the error page instead.
                if (commidityinfoview != null)
                {
                    this.Controls.Add(commidityinfoview);

                    commidityinfoview.Show();
                    CloseOpenDlg();
                }
            }
        }




        /// <summary>
        /// 加载书城查询错误页面
        /// </summary>
        private void LoadErrorPageForShop()
        {
            if (InvokeRequired)
            {
                var load = new LoadErrorPageForShopDelegate(LoadErrorPageForShop);
                this.Invoke(load, null);

            }
            else
            {
                // This takes the catalogue view off the form. ErrorView then records it in
                // errorView so refresh can add it back and reload it.
                this.Controls.Remove(commidityinfoview);
                CloseOpenDlg();
                ErrorView();
            }
        }
        /// <summary>
        /// 加载书城详情错误页面
        /// </summary>
        /// <param name="sender"></param>
        private void LoadErrorPageForShopDetail(Object sender)
        {
            if (InvokeRequired)
            {
                var load = new LoadErrorPageForShopDetailDelegate(this.LoadErrorPageForShopDetail);
                this.Invoke(load, new[] { sender });
            }
            else
            {
                // Only the detail view is removed. ErrorView saves the catalogue view as the one
                // that refresh restores.
                FrmTeachShopbookDetail shopdetailview = (FrmTeachShopbookDetail)sender;
                this.Controls.Remove(shopdetailview);
                CloseOpenDlg();
                ErrorView();
            }
        }
        /// <summary>
        /// 错误页面
        /// </summary>
        private void ErrorView()
        {
            _logger.DebugFormat("跳转到书城查询报错页面");
            FrmShopErrorView view = new FrmShopErrorView();
            view.RefreshClick += new EventHandler(errorview_RefreshClick);
            view.BackColor = Color.White;
            view.TopLevel = false;
            view.Dock = DockStyle.Fill;
            this.Controls.Add(view);
            // BringToFront keeps the page above any catalogue or detail view still on the form.
            view.BringToFront();
            view.Show();
            // The catalogue view is saved as the one to restore; it is null when Inital never
            // built it, and the Inital failure paths set initalerror so refresh rebuilds instead.
            errorView = commidityinfoview;
        }
        #endregion



        /// <summary>
        /// 显示详情
        /// </summary>
        /// <param name="comid"></param>
        private void InitShopDetail(object comid)
        {

            // Each call creates a new detail view with its own handlers. Initialicontrol receives
            // the commodity id as a string before the view is shown above the rest.
            var shopdetailview = new FrmTeachShopbookDetail();
            shopdetailview.TopLevel = false;
            shopdetailview.Dock = DockStyle.Fill;
            shopdetailview.NetworkError += new EventHandler(frmTeachShopbookDetail_NetworkError);
            shopdetailview.NavToBookEvent += frmTeachShopbookDetail_NavToBookEvent;
            shopdetailview.Initialicontrol(comid.ToString());
            this.Controls.Add(shopdetailview);
            shopdetailview.BringToFront();
            shopdetailview.Show();
        }


        protected override void Dispose(bool disposing)
        {
            // This detaches the catalogue view's handlers before disposal so the view no longer
            // calls into this form.
            UnRegistor();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(94, 8);
            this.lblTitle.Visible = false;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Location = new System.Drawing.Point(12, 1);
            this.pnlTitle.Visible = false;
            // 
            // FrmTeachShopView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 534);
            this.Name = "FrmTeachShopView";
            this.Text = "学海书城";
            this.Load += new System.EventHandler(this.FrmTeachShopView_Load);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }

    /// <summary>
    /// An id and label pair for a filter option. Inital uses the id "-1" for the all-items entry it
    /// puts first in most lists.
    /// </summary>
    public class ListLabelVo
    {
        public string Id = string.Empty;
        public string Label = string.Empty;
        public ListLabelVo(string id, string label)
        {
            this.Id = id;
            this.Label = label;
        }
    }
}
