/*
 * A bookshelf tile that shows one book's cover and opens, deletes or updates that book through the
 * platform's services, or instead tracks a download's progress. InitialData(BookModel) fills the
 * tile from a book model. A single click on the cover opens an action dialog, and dlg_EventDoBook
 * routes the user's choice to delete, update or read. A double click goes through the product
 * project's InvokeProductMethod under the name HandleDoubleClick. The other InitialData overload
 * binds the tile to a FileTransferInf, whose progress and completion events are marshalled onto
 * the UI thread with Invoke. All subscriptions are removed when the control's Disposed event
 * fires, before its references are cleared.
 */
using log4net;
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.ModelService.Service;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Common.CharHelper;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Util;
using DorlaTo.Platform.Error;
using DorlaTo.ModelService.TeachAction;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.ITransfer.Enum;
using DorlaTo.Shop.Service;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using System.Diagnostics;
using DorlaTo.Model.TeachModel;
using DorlaTo.Bookshelf.Service;
using DorlaTo.ICore.ITransfer.Args;
using DorlaTo.Common.Extension;

namespace DorlaTo.Bookshelf
{       
    public partial class UcShowBookTeacher : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// One logger shared by every instance, named after this class; used for the missing-book
        /// error and for open failures.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Backing field for ShowDelet; it defaults to false.
        /// </summary>
        private bool _ShowDelet = false;

        /// <summary>
        /// Backing field for ShowInList; its value is passed to the click dialog as ThumbModel.
        /// </summary>
        private bool _showInList = false;
       

        /// <summary>
        /// 点击删除按钮委托
        /// </summary>
        public event MethodInvoker DeleteHandler;

        /// <summary>
        /// On Windows major version 6 and above, the extended style WS_EX_COMPOSITED is added, so
        /// the window and its child controls are painted together through an off-screen buffer,
        /// which reduces flicker where the cover, labels and progress bar overlap. On version 5 and
        /// below the base parameters are returned unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (Environment.OSVersion.Version.Major>5)
                {
                    cp.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED
                }
                return cp;
            }
        }

        public UcShowBookTeacher()
        {
            this.InitializeComponent();

            // Layout is suspended while styles, images and handlers are set, and BeginLayout
            // resumes it at the end without an immediate layout pass; both are virtual, so a
            // derived tile can change this bracket.
            this.StopLayout();

            this.DoubleBuffered = true;

            // AllPaintingInWmPaint together with the double-buffer styles makes painting skip the
            // separate background erase and draw through a buffer; UpdateStyles applies the new
            // styles to a handle that already exists.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

            ImageInitial();
            AddEvent();

            this.BeginLayout();
        }

        protected virtual void BeginLayout()
        {
            this.ResumeLayout(false);
        }

        protected virtual void StopLayout()
        {
            this.SuspendLayout();
        }

        #region 事件处理程序

        private void DorlaTo_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the control is disposed. RemoveEvent must come before DisposeReferece:
        /// DisposeReferece nulls FileTransferInf, and after that RemoveFileTransferinf would find
        /// nothing and would leave this control's handlers attached to the transfer.
        /// </summary>
        private void UcShowBook_Disposed(object sender, EventArgs e)
        {
            this.ImageDispse();
            this.RemoveEvent();
            this.DisposeReferece();
        }

        public void DisposeReferece()
        {
            this.DisposeFileTransfer();
            this.pboxDelBlue.Dispose();
            this.pboxBookDDel.Dispose();
        }

        #endregion

        #region 方法

        /// <summary>
        /// Sets the normal delete icon; the hover handlers swap it between this image and the over
        /// image.
        /// </summary>
        private void ImageInitial()
        {
            this.pboxBookDDel.SetImage(t => t.Image, ImageResource.teach_Loadingcmd_close_up);
        }

        /// <summary>
        /// Releases the delete icon and the control's background image by setting both to null
        /// through SetImage.
        /// </summary>
        public void ImageDispse()
        {
            this.pboxBookDDel.SetImage(t => t.Image, null);
            this.SetImage(t => t.BackgroundImage, null);
        }

        /// <summary>
        /// Single and double clicks come from the custom cover picture box's SingleClick and
        /// DBClick events, not from the standard Click events.
        /// </summary>
        private void AddEvent()
        {
            this.pboxBookDDel.MouseEnter += new EventHandler(pboxDele_MouseEnter);
            this.pboxBookDDel.MouseLeave += new EventHandler(pboxDele_MouseLeave);
            this.pbxBookimag.SingleClick += pbxBookimag_MouseClick;
            this.pbxBookimag.DBClick += pbxBookimag_DoubleClick;
            this.pnldownpage.Paint += new PaintEventHandler(panel1_Paint);
            this.Load += new EventHandler(DorlaTo_Load);
            this.Disposed += new EventHandler(UcShowBook_Disposed);
        }

        /// <summary>
        /// Undoes AddEvent and also detaches from the file transfer; the null checks let it run
        /// even when child controls are already gone.
        /// </summary>
        public void RemoveEvent()
        {
            this.RemoveFileTransferinf();
            if (pboxBookDDel != null)
            {
                this.pboxBookDDel.MouseEnter -= new EventHandler(pboxDele_MouseEnter);
                this.pboxBookDDel.MouseLeave -= new EventHandler(pboxDele_MouseLeave);
            }

            if (pbxBookimag != null)
            {
                this.pbxBookimag.SingleClick -= pbxBookimag_MouseClick;
                this.pbxBookimag.DBClick -= pbxBookimag_DoubleClick;
            }

            if (pnldownpage != null)
            {
                this.pnldownpage.Paint -= new PaintEventHandler(panel1_Paint);
            }

            this.Load -= new EventHandler(DorlaTo_Load);
            this.Disposed -= new EventHandler(UcShowBook_Disposed);
        }

        /// <summary>
        /// 获取或设置，是否可以删除
        /// </summary>
        public bool ShowDelet
        {
            get
            {
                return _ShowDelet;
            }
            set
            {
                _ShowDelet = value;
            }
        }

        /// <summary>
        /// 获取书籍模型
        /// </summary>
        public BookModel Book
        {
            get;

            set;
        }

        /// <summary>
        /// Fills the tile from a book; a null model leaves the tile unchanged. The body runs inside
        /// TryCatchUILayer.
        /// </summary>
        public void InitialData(BookModel model)
        {
            if (model == null)
            {
                return;
            }

            ExcepionHandler.TryCatchUILayer(() =>
            {
                this.Book = model;

                // A Normal book shows a copy of its cover bitmap, so the picture box does not
                // share the model's image; with no cover, the picture stays as it was. Any other
                // state shows the deleted-book image and calls the method named
                // SetDeletedInterface through the product project rather than directly.
                if (this.Book.BookState == BookState.Normal)
                {
                    if (model.ConverBmp != null)
                    {
                        this.pbxBookimag.SetImage(t => t.Image, (Image)model.ConverBmp.Clone());
                    }
                }
                else
                {
                    this.pbxBookimag.SetImage(t => t.Image, BookFileHelper.DeletedBookImg);

                    GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "SetDeletedInterface");
                }

                this.toolTippbx.SetToolTip(this.pbxBookimag, this.Book.commidity.com_name); //悬浮显示书名,其他地方就不需要添加催处理。
            });

            return;
        }

        /// <summary>
        /// Empty default target for the name-based SetDeletedInterface call.
        /// </summary>
        private void SetDeletedInterface() { }

        //平台相关处理
        private void SetDeletedInterface_resPlatform()
        {
            //根据data创建一个删除的蒙版显示效果
            Label label = new Label();
            // Overlay label with the book name. At (20, 99) and 99 by 20 pixels, it sits over the
            // lower part of the cover, which spans y 6 to 146 at x 20; BringToFront keeps it above
            // the picture box.
            label.BackColor = Color.Black;
            label.Font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            label.ForeColor = Color.FromArgb(153, 153, 153);
            label.Location = new Point(20, 99);
            label.Name = "lblBookName";
            label.Size = new Size(99, 20);
            label.TabIndex = 10;
            label.Text = this.Book.commidity.com_name;
            label.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(label);
            label.BringToFront();
        }

        /// <summary>
        /// 获取隐藏显示条件 
        /// </summary>
        public bool ShowInList
        {
            get
            {
                return _showInList;
            }
            set
            {
                _showInList = value;
            }
        }

        /// <summary>
        /// Shows a wait cursor on the parent and refreshes it so the change is drawn before
        /// DeleteUcShowBook blocks on its confirmation dialog, then restores the default cursor.
        /// </summary>
        private void pbxDelet_Click(object sender, EventArgs e)
        {
            Control ctrl = this.Parent;

            if (ctrl != null)
            {
                ctrl.Cursor = Cursors.WaitCursor;
                this.Parent.Refresh();
            }

            this.DeleteUcShowBook(this.Book);

            if (ctrl != null)
            {
                ctrl.Cursor = Cursors.Default;
            }
        }

        private void ToolStripMenuItemRead_Click(object sender, EventArgs e)
        {
            this.pbxBookimag_DoubleClick();
        }

        /// <summary>
        /// Same as pbxDelet_Click, but it also refreshes the parent after deleting and before
        /// restoring the cursor; dlg_EventDoBook reaches this for action 0.
        /// </summary>
        private void ToolStripMenuItemDelet_Click(object sender, EventArgs e)
        {
            Control ctrl = this.Parent;

            if (ctrl != null)
            {
                ctrl.Cursor = Cursors.WaitCursor;
                this.Parent.Refresh();
            }

            this.DeleteUcShowBook(this.Book);
            if (ctrl != null)
            {
                ctrl.Refresh();
                ctrl.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Action 1 from the click dialog: hands the current book to UpdateBook.
        /// </summary>
        private void ToolStripMenuItemRefreshDownLoad_Click(object sender, EventArgs e)
        {
            this.UpdateBook(this.Book);
        }

        /// <summary>
        /// Shows the book-info dialog modally. On OK the book is opened as on a double click,
        /// except for a ProjectModel, which returns without opening.
        /// </summary>
        private void ToolStripMenuItemShowInf_Click(object sender, EventArgs e)
        {
            using (FrmBookInfo frm = new FrmBookInfo())
            {
                frm.InitiaData(this.Book);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (this.Book is ProjectModel)
                    {
                        return;
                    }
                    this.pbxBookimag_DoubleClick();
                }
            }
        }

        /// <summary>
        /// Only Normal books open the action dialog. The dialog is modeless and owned by this
        /// control. It closes itself when it loses focus, unless an action is running (isDoBook) or
        /// it has already been closed once (isdeact).
        /// </summary>
        private void pbxBookimag_MouseClick()
        {
            if (this.Book.BookState != BookState.Normal)
            {
                return;
            }
        bool isdeact = false;
            FrmNewBookInfoTeacher dlg = new FrmNewBookInfoTeacher();
            dlg.ThumbModel = this.ShowInList;
            dlg.InitiaData(this.Book);
            dlg.EventDoBook += dlg_EventDoBook;
            dlg.Deactivate += (o, v) =>
            {
                if (isDoBook)
                {
                    return;
                }
                if (isdeact)
                {
                    return;
                }
                isdeact = true;
                dlg.Close();
            };
            // Removing the EventDoBook subscription on close means the closed dialog keeps no
            // handler pointing back to this tile.
            dlg.FormClosed += (s, e) => 
            {
                dlg.EventDoBook -= dlg_EventDoBook;
            };
            // Location is set after Show. With a 138 by 152 tile and a 300 by 200 dialog, X is the
            // tile's screen X plus 81 and Y is its screen Y minus 48, so the dialog's bottom edge
            // lines up with the tile's bottom edge.
            dlg.Show(this);

            var p = this.PointToScreen(new Point(0, 0));
            dlg.Location = new Point(p.X + (dlg.Width - this.Width) / 2, p.Y + (this.Height - dlg.Height));
        }
        /// <summary>
        /// True while dlg_EventDoBook runs, so the Deactivate handler does not try to close the
        /// dialog again while the chosen action shows its own windows.
        /// </summary>
        bool isDoBook = false;
        /// <summary>
        /// Handles an action chosen in the click dialog: it closes the dialog, then runs 0 delete,
        /// 1 update or 2 read, and ignores any other code. DeleteHandler is raised after every
        /// code, including unknown ones and cancelled deletions.
        /// </summary>
        void dlg_EventDoBook(int obj, Form fm)
        {
            this.isDoBook = true;
            fm.Deactivate -= (o, v) => { };
            fm.Close();
            switch (obj)
            {
                case 0:
                    this.ToolStripMenuItemDelet_Click(this, EventArgs.Empty);
                    break;
                case 1:
                    this.ToolStripMenuItemRefreshDownLoad_Click(this, EventArgs.Empty);
                    break;
                case 2:
                    this.ToolStripMenuItemRead_Click(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
            if (this.DeleteHandler != null)
            {
                this.DeleteHandler.Invoke();
            }
            this.isDoBook = false;
        }

        /// <summary>
        /// A null Book is only logged. Otherwise the method named HandleDoubleClick is called
        /// through the product project, between two performance-counter marks.
        /// </summary>
        private void pbxBookimag_DoubleClick()
        {
            if (this.Book == null)
            {
                _logger.Error("书籍不存在");
                return;
            }

            DebugHelper.PerformanceCounter("性能测试-点击电子课本封面开始");
            GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "HandleDoubleClick");
            DebugHelper.PerformanceCounter("性能测试-点击电子课本封面结束");
        }

        /// <summary>
        /// Reads the book unless its commodity data is marked deleted; in that case the user is
        /// told the resource has been deleted.
        /// </summary>
        private void HandleDoubleClick()
        {
            if (!this.Book.commidity.IsDataDeleted())
            {
                ReadBook(this.Book);
            }
            else
            {
                using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                {
                    msgDlg.InitialData("该资源已经被删除！", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);

                    msgDlg.ShowDialog();
                }
            }
        }

        //平台相关处理
        private void HandleDoubleClick_resPlatform()
        {
            // For a book not in the Normal state, the shop service downloads the file by platform
            // id and entity id, and the local commodity is then deleted; a Normal book follows
            // HandleDoubleClick.
            if (Book.BookState != BookState.Normal)
            {
                ShopService shopService = new ShopService();
                shopService.DownloadFile(Book.commidity.platform_id, 0, this.Book.commidity.ID_ENTITY);
                CommityService.Instance.DeletCommity(Book);
            }
            else
            {
                HandleDoubleClick();
            }

        }

        /// <summary>
        /// 删除页面资源
        /// </summary>
        public void DeleteUcShowBook(BookModel model)
        {
            // Deletion proceeds only when CheckGuid allows it for this model; otherwise nothing
            // happens and no message is shown.
            if (new CheckGuid().CanDelete(model))
            {
                DeletBookData(model);              
            }

        }

        /// <summary>
        /// 删除书籍
        /// </summary>
        /// <param name="model"></param>
        private void DeletBookData(BookModel model)
        {
            // Teaching-material books get a warning that their companion resources are deleted
            // too. Other books get the re-download warning, shortened for projects. Only an OK
            // answer calls DeletCommity.
            TeachMatlModel tbm = model as TeachMatlModel;
            if (tbm != null)
            {
                using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                {
                    msgDlg.InitialData("删除书籍，将同时删除该书籍配套的资源，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question);
                    msgDlg.SetMessageFont(new Font("微软雅黑", 12F, FontStyle.Regular));

                    if (msgDlg.ShowDialog() == DialogResult.OK)
                    {
                        CommityService.Instance.DeletCommity(tbm);
                    }
                }
            }
            else
            {
                using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                {
                    string content = "删除后需要重新下载，你确定要删除吗？";
                    if (model is ProjectModel)
                    {
                        content = "你确定要删除吗？";
                       
                        // A project that is the active one in the teaching context cannot be
                        // deleted: the user is asked to close it first, and the method returns
                        // whichever button is pressed. Each link of the chain is null-checked
                        // before the ids are compared.
                        if (FacadeExtension.BusLayer(MyApp.Facade).TeachBus != null && FacadeExtension.BusLayer(MyApp.Facade).TeachBus.TeachContext != null && FacadeExtension.BusLayer(MyApp.Facade).TeachBus.TeachContext.ActivieProject != null && FacadeExtension.BusLayer(MyApp.Facade).TeachBus.TeachContext.ActivieProject.commidity.id == model.commidity.id)
                        {
                            msgDlg.InitialData("请先关闭该备授课后再试！", "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question); 
                            msgDlg.ShowDialog();
                            return;
                        }
                    }
                    msgDlg.InitialData(content, "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question);

                    if (msgDlg.ShowDialog() == DialogResult.OK)
                    {
                        CommityService.Instance.DeletCommity(model);
                    }
                }
            }
        }

        /// <summary>
        /// 打开书籍文件
        /// 书籍类型：报告、批改、作答、练习、电子课本等。根据类型调用相关模块开启相应阅读。（请在公用方法中处理,该方法只能作为公有的开启服务）
        /// </summary>
        private void ReadBook(BookModel book)
        {
            // Any exception thrown while checking or opening the book is caught below and reported
            // as an open failure.
            try
            {
                //判断书籍是否失效
                if (book is MultimediaBookModel && ((BookModel)((MultimediaBookModel)book).Father).BookState != BookState.Normal)
                {
                    // A multimedia resource whose parent textbook is no longer Normal is refused
                    // before any service is asked.
                    using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                    {
                        msgDlg.InitialData("该资源对应的电子课本已经被删除！", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);

                        msgDlg.ShowDialog();
                    }
                    return;
                }                

                // This check runs before OpenCommity. If the book cannot be opened, the user is told
                // and nothing is shown.
                if (!CommityService.Instance.CanOpenCommity(book))
                {   
                    using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                    {
                        msgDlg.InitialData("该文件无法打开，请稍后再试！", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                        msgDlg.ShowDialog();
                    }
                    
                    return;
                }              

                // OpenCommity runs first; ShouldShow then decides whether a view must be brought
                // up.
                CommityService.Instance.OpenCommity(book);

                if (CommityService.Instance.ShouldShow(book))
                {
                    // Content type 470 opens without a view change. Types 904 and 1100 go to the
                    // Xtz view of the homework UI, and every other type goes to the reader module.
                    // In both branches, a view already open for that module is closed before the
                    // view is opened again.
                    if (book.commidity.content_type != 470)
                    {
                        //有可能有打开练习册，需要关闭起来。
                        if (book.commidity.content_type == 904 || book.commidity.content_type == 1100)
                        {
                            string modeName = "moduleOpenXtz";
                            var pedagogyUIFormServices = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
                            CloseReaderView(modeName);

                            FacadeExtension.UILayer(MyApp.Facade).HomeWorkUI.OpenXtzView();
                        }
                        else
                        {
                            string modeName = "moduleReader";
                            var readerServices = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
                            CloseReaderView(modeName);

                            readerServices.PerformClick(modeName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure message is shown and the exception message is logged at debug level.
                using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                {
                    msgDlg.InitialData("打开失败！", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                    msgDlg.ShowDialog();
                    _logger.DebugFormat(ex.Message);
                }
            }
        }

        /// <summary>
        /// 关闭常用阅读器
        /// </summary>
        private static void CloseReaderView(string name)
        {
            // Resolves the host registered under the given name and, if it currently has a view,
            // asks the main bus to close that view.
            var hostReader = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IHost>(name) as HostBase;
            if (hostReader.ViewExist)
            {
                FrmViewBase baseViewPanel = hostReader.View as FrmViewBase;
                FacadeExtension.BusLayer(MyApp.Facade).MainBus.CloseModuleView(baseViewPanel);
            }
        }

        /// <summary>
        /// 书籍更新
        /// </summary>
        private void UpdateBook(BookModel book)
        {
            // The shop module name carries the detail path as a query. Platform id 42 gives
            // moduleShop?shop/toCommidityDetail.do?id=42, which is passed to PerformClick in the
            // same way ReadBook passes plain module names.
            string name = "moduleShop?shop/toCommidityDetail.do?id=" + book.commidity.platform_id;
            var mainViewServices = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
            mainViewServices.PerformClick(name);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// 删除图标鼠标放上
        /// </summary>
        private void pboxDele_MouseEnter(object sender, EventArgs e)
        {
            // Hovering swaps the delete icon to its over image; MouseLeave restores the up image.
            this.pboxBookDDel.SetImage(t => t.Image, ImageResource.teach_Loadingcmd_close_over);
        }

        /// <summary>
        /// 删除图标鼠标移开
        /// </summary>
        private void pboxDele_MouseLeave(object sender, EventArgs e)
        {
            this.pboxBookDDel.SetImage(t => t.Image, ImageResource.teach_Loadingcmd_close_up);
        }

        #endregion

        #region 下载

        /// <summary>
        /// 文件传输控制块
        /// </summary>
        public FileTransferInf FileTransferInf = null;
        /// <summary>
        /// 线程的委托 更行界面进度
        /// </summary>
        private TransferInvoke TransferProgressInvoke = null;

        /// <summary>
        /// 线程的委托 更行界面完成情况
        /// </summary>
        private TransferInvoke TransferCompleteInvoke = null;

        /// <summary>
        /// 最后发送数据量
        /// </summary>
        private long lastTransferred = 0;

        /// <summary>
        /// 初始化书籍Control内容
        /// </summary>
        /// <param name="ftfi"></param>
        public void InitialData(FileTransferInf ftfi,BookModel item)
        {
            // Binds the tile to a download. The invoke delegates are created before
            // AddFileTransferInfEvent subscribes, because the transfer handlers pass them to
            // Invoke. A placeholder courseware image replaces any cover, the download time is
            // stamped as yyyy-MM-dd HH:mm, and the progress text restarts at 0%.
            FileTransferInf = ftfi;

            TransferProgressInvoke = new TransferInvoke(UpdateControlProgress);
            TransferCompleteInvoke = new TransferInvoke(UpdateControlComplete);

            this.pbxBookimag.SetImage(t => t.Image,  ImageResource.bookshelf_kejian_beike);
            this.Book = item;
            this.Book.commidity.download_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            this.toolTippbx.SetToolTip(this.pbxBookimag, FileTransferInf.Title);
            AddFileTransferInfEvent();
            lblbookDProcess.Text = "0%";
        }

        /// <summary>
        /// 添加控制块相关事件
        /// </summary>
        private void AddFileTransferInfEvent()
        {
            // These subscriptions stay until RemoveEvent calls RemoveFileTransferinf during
            // disposal.
            FileTransferInf.Transfer.TransferProgress += Transfer_TransferProgress;
            FileTransferInf.Transfer.TransferComplete += Transfer_TransferComplete;
        }

        /// <summary>
        /// 移除控制块相关事件
        /// </summary>
        private void RemoveFileTransferinf()
        {
            if (FileTransferInf != null)
            {
                if (FileTransferInf.Transfer != null)
                {
                    FileTransferInf.Transfer.TransferProgress -= Transfer_TransferProgress;
                    FileTransferInf.Transfer.TransferComplete -= Transfer_TransferComplete;
                } 
            }
        }

        /// <summary>
        /// 销毁下载引用
        /// </summary>
        private void DisposeFileTransfer()
        {
            // Drops the tile's references to the transfer, its invoke delegates and the book.
            this.FileTransferInf = null;
            this.TransferProgressInvoke = null;
            this.TransferCompleteInvoke = null;
            this.Book = null;
        }

        /// <summary>
        /// 通知下载结束
        /// </summary>
        private void Transfer_TransferComplete(object sender, TransferCompleteEventArgs e)
        {
            // Transfer events may be raised off the UI thread, so Invoke runs the update on the
            // control's thread and waits for it. Without a window handle Invoke would throw, so in
            // that case the event is dropped.
            if (this.IsHandleCreated)
            {
                this.Invoke(TransferCompleteInvoke, sender, e);
            }
        }

        /// <summary>
        /// 文件传输进度更新
        /// </summary>
        private void Transfer_TransferProgress(object sender, TransferProgressEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                // Updates are throttled to steps larger than one hundredth of the total. With
                // 1,000,000 bytes the threshold is 10,000 (integer division), so a report at
                // 10,001 after 0 updates the bar and moves lastTransferred. A report equal to the
                // total is always shown, even within the threshold, so the display reaches 100%.
                if (e.BytesTransferred - lastTransferred > e.BytesTotalNeedTransferred / 100)
                {
                    lastTransferred = e.BytesTransferred;

                    this.Invoke(TransferProgressInvoke, sender, e);
                }
                else if (e.BytesTransferred == e.BytesTotalNeedTransferred)
                {
                    this.Invoke(TransferProgressInvoke, sender, e);
                }
            }
        }

        /// <summary>
        /// 更新控件
        /// </summary>
        private void UpdateControlComplete(object sender, object data)
        {
            {
                // After the last byte, the label switches to a checking-data message and the bar
                // keeps its last value.
                this.lblbookDProcess.Text = "正在检查数据";
            }
        }

        /// <summary>
        /// 更新控件
        /// </summary>
        private void UpdateControlProgress(object sender, object data)
        {
            // Feeds the total and transferred bytes to the transfer bar and writes a whole-percent
            // label: 1234 of 5000 is 0.2468, which rounds to 0.25 and gives 25%.
            TransferProgressEventArgs tpe = data as TransferProgressEventArgs;
            {
                this.fileTransfersBar1.FileSize = tpe.BytesTotalNeedTransferred;
                this.fileTransfersBar1.TotalTransfersSize = tpe.BytesTransferred;
               
                this.lblbookDProcess.Text = (System.Math.Round((float)tpe.BytesTransferred / tpe.BytesTotalNeedTransferred,2) * 100)+ "%";
            }
        }

        #endregion
    }
}
