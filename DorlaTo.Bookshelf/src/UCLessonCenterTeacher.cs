/*
 * Hosts a teacher's lesson center: a strip of three navigation labels above a content panel that
 * shows one of three UCBookshelfTeacher shelves at a time, for textbooks, video lessons and
 * teaching aids. The constructor builds the shelves and hooks the commodity service and book task
 * manager events. It then shows the first tab and loads the textbook downloads already in
 * progress. Video and aid downloads load only the first time their tab opens, which two flags
 * track. Service events and download-start events (the latter through the thread pool) become
 * BookModel objects, and com_type routes each one to its shelf on the UI thread. Disposing the
 * control disposes the shelves and shared background images and removes the subscriptions made in
 * AddEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Read;
using DorlaTo.Shop;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.Util;
using DorlaTo.Platform.Core.App;
using DorlaTo.Bookshelf.Service;
using DorlaTo.ICore;
using DorlaTo.Platform;
using DorlaTo.Core;
using System.Data;
using DorlaTo.Define;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService;
using DorlaTo.ModelService.ServiceEventArgs;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// The content panel holds at most one shelf at a time, because each Show method clears it
    /// before adding its own shelf.
    /// </summary>
    public class UCLessonCenterTeacher : UserControl, IUCLessonCenter
    {
        /// <summary>
        /// Holds com_type 1 and 2 items; it is created once and reused across tab switches, being
        /// only removed from and re-added to the panel.
        /// </summary>
        private UCBookshelfTeacher ucBookshelf; //我的电子课本  

        private UCBookshelfTeacher ucExcResource;//视频课堂 
        /// <summary>
        /// Until this is set, ShowDowningBook drops newly started com_type 3 downloads, because the
        /// first opening of this tab loads all existing ones itself.
        /// </summary>
        private bool _IsFirstOpenExResource = false;//视频课堂第一次打开标志，决定是否加载下载中的书籍

        private UCBookshelfTeacher ucTeachAss;//电子教辅 
        /// <summary>
        /// Same rule for com_type 24 downloads; while false, ShowDowningBook ignores them.
        /// </summary>
        private bool _IsFirstOpenTeachAss = false;//电子教辅第一次打开标志，决定是否加载下载中的书籍


        /// <summary>
        /// The hover-leave handler also reads this, so it can turn this label back to white instead
        /// of the normal color.
        /// </summary>
        private Label LastSelectNavLabel = null;//当前选中的Label，用于设置背景图与其它按钮不一样
        /// <summary>
        /// Set on mouse enter and used on mouse leave, so leave always acts on the last entered
        /// label rather than on the sender.
        /// </summary>
        private Label _lastHoverLabel = null; //当前鼠标指的Lable，用来还原背景图

        private System.ComponentModel.IContainer components;
        private Label lblTeachAss;
        private Label lblMyBook;
        private FixedBackgroundPanel pnlContenent;
        private Label lblMyResource;
        private Panel pnlNav;

        /// <summary>
        /// Navgat compares its argument against this key to switch to the textbook tab.
        /// </summary>
        private string MyBook = "MyBook";
        /// <summary>
        /// Order matters: the labels and pnlContenent must exist before Setresource and the shelf
        /// initializers read them, and the shelves must exist before AddEvent routes events to them
        /// and before ShowDataMethod shows one. Layout stays suspended from StopLayout to
        /// BeginLayout.
        /// </summary>
        public UCLessonCenterTeacher()
        {
            InitializeComponent();
            Setresource();
            StopLayout();
            dorlaToShelfInitialize();
            ucTeachAssInitialize();
            ucExcResourceInitialize();
            AddEvent();
            ShowDataMethod();


            // This runs on the calling thread; code 0 maps to com_type 1, which ShowDowningBook
            // adds to the textbook shelf without any first-open check.
            ThreadShowDowning(0);


            // commityService_AddCommityHandler passes this delegate to Invoke to reach
            // ShowDownLoadSussece on the UI thread.
            ShowDownloadSusseceHandler = new UpdateControlHandler(ShowDownLoadSussece);

            pnlNav.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;

            ShowTabMethod();
            BeginLayout();
        }

        /// <summary>
        /// On systems whose major Windows version is above 5, this adds extended style bit
        /// 0x02000000 to the window creation parameters; on older systems the base parameters pass
        /// through unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                if (Environment.OSVersion.Version.Major > 5)
                    cp.ExStyle |= (int)(0x02000000);

                return cp;
            }
        }

        /// <summary>
        /// Pairs with StopLayout; passing false resumes layout without forcing an immediate layout
        /// pass.
        /// </summary>
        protected virtual void BeginLayout()
        {
            this.ResumeLayout(false);
        }

        protected virtual void StopLayout()
        {
            this.SuspendLayout();
        }

        #region   资源设置
        /// <summary>
        /// Runs the branch- and product-specific setup, then gives all three labels the normal text
        /// color from the product resources, so it must follow InitializeComponent.
        /// </summary>
        private void Setresource()
        {

            // Method names are passed as strings, so the compiler does not check them against the
            // methods below.
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "SetWorkItemProperty");
            GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "SetInterface");

            lblTeachAss.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.btnNavNormalForColor);
            lblMyBook.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.btnNavNormalForColor);
            lblMyResource.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.btnNavNormalForColor);

        }


        /// <summary>
        /// The base variant shows all three labels in a regular 16-pixel font; the suffixed
        /// variants differ only in bold weight, and the alvorioteachtest variant also hides the
        /// labels.
        /// </summary>
        private void SetWorkItemProperty()
        {
            bool visibles = true;
            Font font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            SetBtnVisb(visibles, font);
        }
        private void SetWorkItemProperty_common2x()
        {
            bool visibles = true;

            Font font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            SetBtnVisb(visibles, font);
        }

        private void SetWorkItemProperty_peldara()
        {
            bool visibles = true;
            Font font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            SetBtnVisb(visibles, font);
        }
        private void SetWorkItemProperty_zaldara()
        {
            bool visibles = true;
            Font font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);

            SetBtnVisb(visibles, font);
        }

        private void SetWorkItemProperty_selbevex()
        {
            bool visibles = true;
            Font font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);

            SetBtnVisb(visibles, font);
        }

        private void SetWorkItemProperty_alvorioteachtest()
        {
            bool visibles = false;
            Font font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            SetBtnVisb(visibles, font);
        }
        /// <summary>
        /// Applies one visibility setting and one font to all three navigation labels together.
        /// </summary>
        private void SetBtnVisb(bool visibles, Font font)
        {
            lblTeachAss.Visible = visibles;
            lblMyBook.Visible = visibles;
            lblMyResource.Visible = visibles;
            lblTeachAss.Font = font;
            lblMyBook.Font = font;
            lblMyResource.Font = font;
        }
        /// <summary>
        /// The base variant changes nothing; only SetInterface_resPlatform hides the labels.
        /// </summary>
        private void SetInterface()
        {
        }
        private void SetInterface_resPlatform()
        {//资源平台不需要按钮
            lblTeachAss.Visible = false;
            lblMyBook.Visible = false;
            lblMyResource.Visible = false;
        }
        #endregion

        #region  设置标签按钮是否显示

        /// <summary>
        /// The variants change only the video-lesson label's visibility. The constructor calls this
        /// after ShowDataMethod, so this visibility is the one that stays.
        /// </summary>
        private void ShowTabMethod()
        {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "ShowTab");
        }
        void ShowTab()
        {

        }

        void ShowTab_common2x()
        {
            lblMyResource.Visible = true;
        }

        void ShowTab_peldara()
        {
            lblMyResource.Visible = false;
        }

        void ShowTab_zaldara()
        {
            lblMyResource.Visible = false;
        }
        void ShowTab_selbevex()
        {
            lblMyResource.Visible = false;
        }
        #endregion

        #region 显示当前选中的标签页面的数据
        /// <summary>
        /// Picks the start tab per branch; each variant highlights one label and fills the panel
        /// with one shelf.
        /// </summary>
        private void ShowDataMethod()
        {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "ShowData");
        }

        private void ShowData()
        {

            SetSelectedLabel(this.lblMyBook);//设置标签高亮
            this.ShowMyBookShelf();//显示我的书架                                                       
        }

        private void ShowData_belrotro()
        {
            SetSelectedLabel(this.lblMyBook);//设置标签高亮
            this.ShowMyBookShelf();//显示我的书架  
        }

        private void ShowData_alvorioselftest()
        {
            SetSelectedLabel(this.lblMyBook);//设置标签高亮
            this.ShowTeachAss();//显示电子教辅
        }

        private void ShowData_alvorioteachtest()
        {
            SetSelectedLabel(this.lblTeachAss);//设置标签高亮
            this.ShowTeachAss();//显示电子教辅
        }
        #endregion
        #region 书架操作

        /// <summary>
        /// 图书任务管理服务
        /// </summary>
        IBookTaskManager BookTaskManager
        {
            get
            {
                // Resolved from the Unity container by registration name on every access rather
                // than cached in a field.
                return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IBookTaskManager>("BookTaskManager");
            }
        }


        /// <summary>
        /// 图书提交服务
        /// </summary>
        private DorlaTo.ModelService.ICommityService commityService
        {
            get
            {
                // Always returns CommityService.Instance; the three Show methods read its per-type
                // model lists.
                return DorlaTo.ModelService.Service.CommityService.Instance;
            }
        }

        /// <summary>
        /// Builds the textbook shelf without showing it, and ShowMyBookShelf later adds it to
        /// pnlContenent. With Dock set to Fill, the initial Size is only a starting value.
        /// </summary>
        private void dorlaToShelfInitialize()
        {
            ucBookshelf = new UCBookshelfTeacher();
            //
            // dorlaToShelf
            //
            this.ucBookshelf.BackColor = System.Drawing.Color.White;
            this.ucBookshelf.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ucBookshelf.Location = new System.Drawing.Point(0, 0);
            this.ucBookshelf.Name = "ucBookshelf";
            this.ucBookshelf.Size = new System.Drawing.Size(pnlContenent.Width, pnlContenent.Height);
            this.ucBookshelf.TabIndex = 0;
            this.ucBookshelf.Dock = DockStyle.Fill;
        }
        private void dorlaToShelfDeleteData(BookModel book)
        {
            ucBookshelf.DeleteData(book);
        }
        private void dorlaToShelfAddData(BookModel book)
        {
            ucBookshelf.AddData(book);
        }

        /// <summary>
        /// 显示我的电子课本
        /// </summary>
        private void ShowMyBookShelf()
        {

            // Controls.Clear removes the previous shelf without disposing it, so that shelf can be
            // shown again on a later tab switch.
            pnlContenent.Controls.Clear();
            // Sorts newest first by download_time. DateTime.Parse throws FormatException on a
            // value it cannot read, and downloads stamped in this control use the yyyy-MM-dd HH:mm
            // form. Of two items from the same day at 08:15 and 09:30, the 09:30 one comes first.
            var result = commityService.TeachMatlModelList.OrderByDescending(item => DateTime.Parse(((BookModel)item).commidity.download_time)).ToList();
            List<BookModel> dataSour = new List<BookModel>();
            foreach (var sour in result)
            {
                dataSour.Add(sour);
            }
            // The second argument is 1 here, 3 for video and 24 for aids, matching the com_type
            // each shelf receives in the delete handler.
            ucBookshelf.InitialData(dataSour, 1);

            //以下为这本书没有添加任何电子课本资源时
            if (dataSour.Count == 0)
            {
                // With no items, the shelf also shows its shop prompt in the book view.
                ucBookshelf.ShowShowShop(ShopViewType.BOOK);
            }

            ucBookshelf.ShowOrigion();
            pnlContenent.Controls.Add(ucBookshelf);



        }

        /// <summary>
        /// 关闭教学用书
        /// </summary>
        private void DisposeBookShelf()
        {
            DisposeObject(ucBookshelf);
        }
        #endregion


        #region 视频课堂
        /// <summary>
        /// Same setup as the textbook shelf; this shelf receives com_type 3 items.
        /// </summary>
        private void ucExcResourceInitialize()
        {
            ucExcResource = new UCBookshelfTeacher();
            //
            // ucExcResource
            //
            this.ucExcResource.BackColor = System.Drawing.Color.White;
            this.ucExcResource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ucExcResource.Location = new System.Drawing.Point(0, 0);
            this.ucExcResource.Name = "ucTeachAss";
            this.ucExcResource.Size = new System.Drawing.Size(pnlContenent.Width, pnlContenent.Height);
            this.ucExcResource.Dock = DockStyle.Fill;
        }
        private void ucExcResourceDeleteData(BookModel book)
        {
            ucExcResource.DeleteData(book);
        }
        private void ucExcResourceAddData(BookModel book)
        {
            ucExcResource.AddData(book);
        }

        private void ShowExcResource()
        {

            pnlContenent.Controls.Clear();

            var result = commityService.ExcResourceModelList.OrderByDescending(item => DateTime.Parse(((BookModel)item).commidity.download_time)).ToList();
            List<BookModel> dataSour = new List<BookModel>();
            foreach (var sour in result)
            {
                dataSour.Add(sour);
            }
            ucExcResource.InitialData(dataSour, 3);

            if (dataSour.Count == 0)
            {
                ucExcResource.ShowShowShop(ShopViewType.VIDEO);
            }

            ucExcResource.ShowOrigion();
            pnlContenent.Controls.Add(ucExcResource);


            // Only the first opening loads in-progress downloads, because code 3 maps to com_type
            // 3 in SetDowningBook. The flag is set first so ShowDowningBook accepts them, and
            // after that it adds each newly started download itself.
            if ((!_IsFirstOpenExResource))
            {
                _IsFirstOpenExResource = true;
                ThreadShowDowning(3);
            }

        }

        private void DisposeExcResource()
        {
            DisposeObject(ucExcResource);
        }
        #endregion
        #region 电子教辅
        /// <summary>
        /// Same setup as the other shelves; this one receives com_type 24 items.
        /// </summary>
        private void ucTeachAssInitialize()
        {
            ucTeachAss = new UCBookshelfTeacher();
            //
            // ucTeachAss
            // 
            this.ucTeachAss.BackColor = System.Drawing.Color.White;
            this.ucTeachAss.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ucTeachAss.Location = new System.Drawing.Point(0, 0);
            this.ucTeachAss.Name = "ucTeachAss";
            this.ucTeachAss.Size = new System.Drawing.Size(pnlContenent.Width, pnlContenent.Height);
            this.ucTeachAss.Dock = DockStyle.Fill;
        }
        private void ucTeachAssDeleteData(BookModel book)
        {
            ucTeachAss.DeleteData(book);
        }
        private void ucTeachAssAddData(BookModel book)
        {
            ucTeachAss.AddData(book);
        }
        private void ShowTeachAss()
        {

            pnlContenent.Controls.Clear();

            var result = commityService.TeachAssModelList.OrderByDescending(item => DateTime.Parse(((BookModel)item).commidity.download_time)).ToList();
            List<BookModel> dataSour = new List<BookModel>();
            foreach (var sour in result)
            {
                dataSour.Add(sour);
            }
            ucTeachAss.InitialData(dataSour, 24);

            if (dataSour.Count == 0)
            {
                ucTeachAss.ShowShowShop(ShopViewType.TASS);
            }

            ucTeachAss.ShowOrigion();
            pnlContenent.Controls.Add(ucTeachAss);

            // Same first-open rule for aids: code 2 maps to com_type 24 in SetDowningBook.
            if ((!_IsFirstOpenTeachAss))
            {
                _IsFirstOpenTeachAss = true;
                ThreadShowDowning(2);
            }

        }

        private void DisposeTeachAss()
        {
            DisposeObject(ucTeachAss);
        }
        #endregion








        #region  设置当前选中标签的状态及背景图

        /// <summary>
        /// Returns the previous selection to the normal color and clears its background image, then
        /// marks the new label white; a null label changes nothing.
        /// </summary>
        private void SetSelectedLabel(Label curentselect)
        {
            if (curentselect == null)
                return;
            if (LastSelectNavLabel != null)
            {
                LastSelectNavLabel.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.btnNavNormalForColor);
                LastSelectNavLabel.SetImage(t => t.BackgroundImage, null);
            }

            curentselect.ForeColor = Color.White;

            LastSelectNavLabel = curentselect;
        }
        /// <summary>
        /// 操作nvg
        /// </summary>
        private void lblMywwstudy_Click(object sender, EventArgs e)
        {

            // Layout is suspended around the swap so that removing one shelf and adding another
            // lays out once, at ResumeLayout(true).
            this.SuspendLayout();
            Label currentSelectLabel = sender as Label;
            if (currentSelectLabel == null)
                return;
            this.SetSelectedLabel(currentSelectLabel);

            // Each Show method clears the panel again; a Label sender that matches none of the
            // three leaves the panel empty.
            pnlContenent.Controls.Clear();

            if (sender == this.lblMyBook)
            {
                this.ShowMyBookShelf();
            }
            else if (sender == this.lblMyResource)
            {
                this.ShowExcResource();
            }
            else if (sender == this.lblTeachAss)
            {
                this.ShowTeachAss();
            }

            this.ResumeLayout(true);
        }

        #endregion
        /// <summary>
        /// 图书删除
        /// </summary>
        private void commityService_DeletedCommityHandler(object sender, CommityEventArgs e)
        {

            commidity comCity = e.Book.commidity;

            CheckGuid checkGuid = new CheckGuid();

            // CheckGuid.CanDelete decides whether the removal is applied; when it returns false,
            // no shelf changes.
            if (!checkGuid.CanDelete(e.Book))
            {
                return;
            }

            // Both 1 and 2 go to the textbook shelf; any com_type other than 1, 2, 3 or 24 is
            // ignored.
            if (comCity.com_type == 1
                || comCity.com_type == 2)
            {//电子课本
                dorlaToShelfDeleteData(e.Book);
            }
            else if (comCity.com_type == 3)
            {//特色资源
                ucExcResourceDeleteData(e.Book);
            }
            else if (comCity.com_type == 24)
            {//电子教辅
                ucTeachAssDeleteData(e.Book);
            }
        }

        private void commityService_AddCommityHandler(object sender, CommityEventArgs e)
        {
            // Skipped until the window handle exists, since Control.Invoke needs one; Invoke
            // blocks the raising thread until ShowDownLoadSussece has finished on the UI thread.
            if (IsHandleCreated)
            {
                this.Invoke(ShowDownloadSusseceHandler, new object[] { e.Book });
            }
        }

        /// <summary>
        /// Takes the model as object so that Invoke can pass it inside an object array.
        /// </summary>
        public delegate void UpdateControlHandler(object data);
        private UpdateControlHandler ShowDownloadSusseceHandler;
        /// <summary>
        /// k书的任务开始下载时触发
        /// </summary>
        private void _iBookTaskManager_BookTaskStarted(object sender, BookTaskEventArgs e)
        {
            // Moves the work to a pool thread so the task manager's raising thread returns at
            // once; ShowDowningBook later marshals back to the UI thread.
            ThreadPool.QueueUserWorkItem(ShowDowningLoadbook, e.ServerFileTaskInf);
        }

        private void ShowDowningLoadbook(object FileTransferInf1)
        {
            if (FileTransferInf1 != null)
            {
                // The direct cast throws InvalidCastException if the argument is not a
                // BookFileTaskInf; the as cast yields null for any other payload, which is then
                // skipped.
                commidity svrCom = ((BookFileTaskInf)FileTransferInf1).commidity as commidity;
                if (svrCom != null)
                {
                    // The as cast keeps the same reference, so these writes change the commidity
                    // object held by the task info itself.
                    svrCom.id = ((BookFileTaskInf)FileTransferInf1).CommidityId;
                    BookModel book = CommidityModelFactory.CreateCommidityModel(svrCom.com_type);
                    book.commidity = svrCom;
                    // The current time is stamped in a form that DateTime.Parse in the Show
                    // methods reads back, so a new download sorts to the top of its shelf.
                    book.commidity.download_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    book.BookFileTaskInf = FileTransferInf1;//给模型的资源信息赋值
                    ShowDowningBook(book);
                }
            }
        }
        /// <summary>
        /// 根据图书类型标识，显示下载中的图书
        /// </summary>
        /// <param name="type">0：电子课本，2：电子教辅，3：视频课堂</param>
        private void ThreadShowDowning(int type)
        {

            SetDowningBook(type);
        }
        private void SetDowningBook(object type)
        {
            List<BookFileTaskInf> comFiles = new List<BookFileTaskInf>();
            // The loop runs over a copy, so changes to the manager's list during the loop do not
            // affect this enumeration.
            comFiles.AddRange(BookTaskManager.BookFileTaskInfList);//获取bookTask里现有的文件资源
            foreach (BookFileTaskInf comCityall in comFiles)
            {

                commidity comCity = comCityall.commidity as commidity;

                int comType = 0;
                // Maps the tab code to com_type: 0 to 1, 1 to 2, 2 to 24 and 3 to 3. Any other
                // code leaves 0, which matches only items whose com_type is 0.
                switch ((int)type)
                {
                    case 0:
                        comType = 1;
                        break;
                    case 1:
                        comType = 2;
                        break;
                    case 2:
                        comType = 24;
                        break;
                    case 3:
                        comType = 3;
                        break;
                }

                // Tasks with no commidity, or with a commidity of another type, are skipped.
                if (comCity != null && comCity.com_type == comType)
                {
                    ShowDowningLoadbookall(comCityall, comCity);
                }
            }
        }


        /// <summary>
        /// Builds the model the same way as ShowDowningLoadbook, but from a commidity that
        /// SetDowningBook has already cast and type-checked.
        /// </summary>
        void ShowDowningLoadbookall(BookFileTaskInf FileTransferInf1, commidity svrCom)
        {
            if (FileTransferInf1 != null)
            {
                svrCom.id = FileTransferInf1.CommidityId;
                BookModel book = CommidityModelFactory.CreateCommidityModel(svrCom.com_type);
                book.commidity = svrCom;
                book.commidity.download_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                book.BookFileTaskInf = FileTransferInf1;//给模型的资源信息赋值
                ShowDowningBook(book);
            }
        }

        private delegate void ShowDowningBookDelegate(BookModel book);
        private void ShowDowningBook(BookModel book)
        {
            // Reached from pool threads and from the UI thread; when off the UI thread, it
            // re-enters itself through Invoke and returns.
            if (this.InvokeRequired)
            {
                ShowDowningBookDelegate d = new ShowDowningBookDelegate(ShowDowningBook);
                this.Invoke(d, new object[] { book });
                return;
            }
            // Any exception while adding is caught and discarded, so one bad item neither stops
            // the SetDowningBook loop nor escapes to a pool thread.
            try
            {
                // Only types 1, 24 and 3 are handled. Types 24 and 3 are added only after their
                // tab has opened once, because that first opening loads the existing downloads
                // itself.
                switch (book.commidity.com_type)
                {//下载登记册管理
                    case 1://电子课本
                        ShowDownLoadSussece(book);
                        break;
                    case 24://电子教辅
                        if (_IsFirstOpenTeachAss)
                            ShowDownLoadSussece(book);
                        break;
                    case 3://特色资源
                        if (_IsFirstOpenExResource)
                            ShowDownLoadSussece(book);
                        break;
                }
            }
            catch (Exception)
            {
            }


        }
        /// <summary>
        /// Takes object to fit UpdateControlHandler and routes the model by com_type to the AddData
        /// of one shelf.
        /// </summary>
        private void ShowDownLoadSussece(object Commidity)
        {
            BookModel book = Commidity as BookModel;
            commidity svrCom = book.commidity;
            if (svrCom != null)
            {
                switch (svrCom.com_type)
                {//下载登记册管理
                    case 1://电子课本
                    case 2:
                        dorlaToShelfAddData(book);
                        // The download-start path always sets BookFileTaskInf, so the textbook
                        // notice appears only for models that arrive without task info.
                        if (book.BookFileTaskInf == null)
                        {
                            Notification notification = new Notification(string.Format("{0}成功添加到书架", svrCom.com_name));
                            notification.Show();
                        }
                        break;
                    case 3://视频课堂
                        // Video and aid items always get a notice, whether or not they come from a
                        // download task.
                        ucExcResourceAddData(book);

                        Notification notification3 = new Notification(string.Format("{0}成功添加到书架", svrCom.com_name));
                        notification3.Show();
                        break;
                    case 24://电子教辅
                        ucTeachAssAddData(book);

                        Notification notification1 = new Notification(string.Format("{0}成功添加到书架", svrCom.com_name));
                        notification1.Show();
                        break;
                }
            }


        }


        /// <summary>
        /// Colors the hovered label and remembers it for the leave handler.
        /// </summary>
        private void lblMyBook_Enter(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            if (lbl == null)
                return;
            lbl.ForeColor = ColorTranslator.FromHtml("#a39a91");
            _lastHoverLabel = lbl;
        }

        private void lblMyBook_Leave(object sender, EventArgs e)
        {
            if (!(sender is Label))
                return;
            // The selected label returns to white instead of the normal color, which keeps the
            // selection visible after hovering.
            if (_lastHoverLabel == LastSelectNavLabel)
            {
                _lastHoverLabel.ForeColor = Color.White;
                return;
            }
            _lastHoverLabel.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.btnNavNormalForColor);
            _lastHoverLabel.SetImage(t => t.BackgroundImage, null);
        }

        /// <summary>
        /// 导航
        /// </summary>
        /// <param name="param"></param>
        public void Navgat(string param)
        {
            // Only the MyBook key does anything. It reuses the click handler with lblMyBook as
            // sender, so selection and shelf display follow the same path as a click.
            if (param == MyBook)
            {
                this.lblMywwstudy_Click(this.lblMyBook, null);
            }
        }


        /// <summary>
        /// 释放对象资源
        /// </summary>
        private void DisposeObject(IDisposable d)
        {
            // Disposes the given object when it is not null.
            if (d != null)
            {
                d.Dispose();
            }

            d = null;
        }



        /// <summary>
        /// BackgroundImageHelper members are reached through the type name, so disposing and
        /// nulling them here affects every user of those images, not only this control. Disposing
        /// before nulling frees the images' GDI+ resources instead of leaving them to finalization.
        /// </summary>
        private void DisposeImage()
        {
            if (BackgroundImageHelper.LeftImage != null)
            {
                BackgroundImageHelper.LeftImage.Dispose();
            }
            if (BackgroundImageHelper.MiddleImage != null)
            {
                BackgroundImageHelper.MiddleImage.Dispose();
            }
            if (BackgroundImageHelper.TopImage != null)
            {
                BackgroundImageHelper.TopImage.Dispose();
            }
            if (BackgroundImageHelper.RightTotalImage != null)
            {
                BackgroundImageHelper.RightTotalImage.Dispose();
            }
            if (BackgroundImageHelper.ButtomImage != null)
            {
                BackgroundImageHelper.ButtomImage.Dispose();
            }
            if (BackgroundImageHelper.TotalImage != null)
            {
                BackgroundImageHelper.TotalImage.Dispose();
            }
            if (pnlContenent.LogonImage != null)
            {
                pnlContenent.LogonImage.Dispose();
            }

            BackgroundImageHelper.LeftImage = null;
            BackgroundImageHelper.MiddleImage = null;
            BackgroundImageHelper.TopImage = null;
            BackgroundImageHelper.RightTotalImage = null;
            BackgroundImageHelper.ButtomImage = null;
            BackgroundImageHelper.TotalImage = null;
            pnlContenent.LogonImage = null;

            // Clears the background images of the selected label and the navigation panel.
            if (LastSelectNavLabel != null)
                LastSelectNavLabel.SetImage(t => t.BackgroundImage, null);
            pnlNav.SetImage(t => t.BackgroundImage, null);

        }

        /// <summary>
        /// Subscribes to the shared commodity service and the task manager; RemoveEvent undoes each
        /// of these four subscriptions when the control is disposed.
        /// </summary>
        private void AddEvent()
        {
            commityService.AddCommityHandler += commityService_AddCommityHandler;
            commityService.DeletedCommityHandler += commityService_DeletedCommityHandler;
            BookTaskManager.BookTaskStarted += _iBookTaskManager_BookTaskStarted;
            this.Disposed += UCLessonCenterTeacher_Disposed;
        }

        private void RemoveEvent()
        {
            if (commityService != null)
            {
                commityService.AddCommityHandler -= commityService_AddCommityHandler;
                commityService.DeletedCommityHandler -= commityService_DeletedCommityHandler;
            }
            if (BookTaskManager != null)
            {
                BookTaskManager.BookTaskStarted -= _iBookTaskManager_BookTaskStarted;
            }

            this.Disposed -= UCLessonCenterTeacher_Disposed;

        }

        /// <summary>
        /// Runs on Disposed. It explicitly disposes all three shelves, including those not
        /// currently in the panel, then the images, then detaches from the services so they stop
        /// calling into this control.
        /// </summary>
        private void UCLessonCenterTeacher_Disposed(object sender, EventArgs e)
        {
            DisposeBookShelf();
            DisposeTeachAss();
            DisposeExcResource();
            DisposeImage();
            RemoveEvent();
            ShowDownloadSusseceHandler = null;
        }


        /// <summary>
        /// Runs the product-specific SetInterface variant by name.
        /// </summary>
        private void setLabelButtonSize()
        {
            GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "SetInterface");

        }
        /// <summary>
        /// Dereferences LastSelectNavLabel, so a selection must exist first; lblTeachAss is resized
        /// only when it is the selected label.
        /// </summary>
        void setLabelSize()
        {
            this.lblMyBook.Size = this.lblMyResource.Size = this.LastSelectNavLabel.Size = new Size(87, 28);

        }
        void setLabelSize_zaldenex()
        {

            this.lblMyBook.Size = this.lblMyResource.Size = this.LastSelectNavLabel.Size = new Size(87, 33);

        }

        /// <summary>
        /// Disposes the designer container that was passed to pnlContenent, and then base disposal,
        /// which raises Disposed and so runs UCLessonCenterTeacher_Disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// The three labels are 87 pixels wide and sit end to end at x 35, 122 and 209 (35 + 87 =
        /// 122, 122 + 87 = 209), sharing one set of click and hover handlers. WinForms docks
        /// later-added controls first, so pnlNav takes the top 36 pixels and pnlContenent fills the
        /// remaining 670 of 706.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTeachAss = new System.Windows.Forms.Label();
            this.lblMyBook = new System.Windows.Forms.Label();
            this.lblMyResource = new System.Windows.Forms.Label();
            this.pnlNav = new System.Windows.Forms.Panel();
            this.pnlContenent = new FixedBackgroundPanel(this.components);
            this.pnlNav.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTeachAss
            // 
            this.lblTeachAss.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTeachAss.Font = new System.Drawing.Font("Microsoft YaHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTeachAss.ForeColor = System.Drawing.Color.FromArgb(86, 77, 68);
            this.lblTeachAss.Location = new System.Drawing.Point(122, 4);
            this.lblTeachAss.Name = "lblTeachAss";
            this.lblTeachAss.Size = new System.Drawing.Size(87, 28);
            this.lblTeachAss.TabIndex = 4;
            this.lblTeachAss.Text = "电子教辅";
            this.lblTeachAss.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTeachAss.Click += new System.EventHandler(this.lblMywwstudy_Click);
            this.lblTeachAss.MouseEnter += new System.EventHandler(this.lblMyBook_Enter);
            this.lblTeachAss.MouseLeave += new System.EventHandler(this.lblMyBook_Leave);
            // 
            // lblMyBook
            // 
            this.lblMyBook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMyBook.Font = new System.Drawing.Font("Microsoft YaHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMyBook.ForeColor = System.Drawing.Color.FromArgb(86, 77, 68);
            this.lblMyBook.Location = new System.Drawing.Point(35, 4);
            this.lblMyBook.Name = "lblMyBook";
            this.lblMyBook.Size = new System.Drawing.Size(87, 28);
            this.lblMyBook.TabIndex = 3;
            this.lblMyBook.Text = "电子课本";
            this.lblMyBook.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMyBook.Click += new System.EventHandler(this.lblMywwstudy_Click);
            this.lblMyBook.MouseEnter += new System.EventHandler(this.lblMyBook_Enter);
            this.lblMyBook.MouseLeave += new System.EventHandler(this.lblMyBook_Leave);
            // 
            // lblMyResource
            // 
            this.lblMyResource.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMyResource.Font = new System.Drawing.Font("Microsoft YaHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMyResource.ForeColor = System.Drawing.Color.FromArgb(86, 77, 68);
            this.lblMyResource.Location = new System.Drawing.Point(209, 4);
            this.lblMyResource.Name = "lblMyResource";
            this.lblMyResource.Size = new System.Drawing.Size(87, 28);
            this.lblMyResource.TabIndex = 1;
            this.lblMyResource.Text = "视频课堂";
            this.lblMyResource.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMyResource.Click += new System.EventHandler(this.lblMywwstudy_Click);
            this.lblMyResource.MouseEnter += new System.EventHandler(this.lblMyBook_Enter);
            this.lblMyResource.MouseLeave += new System.EventHandler(this.lblMyBook_Leave);
            // 
            // pnlNav
            // 
            this.pnlNav.BackColor = System.Drawing.Color.Transparent;
            this.pnlNav.Controls.Add(this.lblMyResource);
            this.pnlNav.Controls.Add(this.lblTeachAss);
            this.pnlNav.Controls.Add(this.lblMyBook);
            this.pnlNav.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNav.Location = new System.Drawing.Point(0, 0);
            this.pnlNav.Name = "pnlNav";
            this.pnlNav.Size = new System.Drawing.Size(1024, 36);
            this.pnlNav.TabIndex = 7;
            // 
            // pnlContenent
            // 
            this.pnlContenent.BackColor = System.Drawing.Color.Transparent;
            this.pnlContenent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContenent.FixedBackground = true;
            this.pnlContenent.Location = new System.Drawing.Point(0, 36);
            this.pnlContenent.LogonImage = null;
            this.pnlContenent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContenent.Name = "pnlContenent";
            this.pnlContenent.Size = new System.Drawing.Size(1024, 670);
            this.pnlContenent.TabIndex = 3;
            // 
            // UCLessonCenterTeacher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlContenent);
            this.Controls.Add(this.pnlNav);
            this.Font = new System.Drawing.Font("SimSun", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UCLessonCenterTeacher";
            this.Size = new System.Drawing.Size(1024, 706);
            this.pnlNav.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
