/*
 * A WinForms control that shows a teacher's bookshelf as a thumbnail grid filling the detail
 * panel, with a shop prompt laid over it when the grid holds no books. The public calls
 * InitialData, AddData, DeleteData, ShowOrigion and ShowShowShop each fan out to per-part helpers
 * for the search box, list view, thumbnail grid and shop prompt, in a fixed order. The
 * hasInitialData flag lets only the first InitialData call fill the cached list and the grid.
 * Whether the shop prompt shows is decided from the grid's BookCount. When the control is
 * disposed, it unhooks its handlers and disposes its child parts and the cached list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using DorlaTo.Model.CommidityModel;
using DorlaTo.ModelService;
using DorlaTo.ModelService.Service;

namespace DorlaTo.Bookshelf
{
   public class UCBookshelfTeacher : UserControl
    {
        #region 字段与属性

        /// <summary>
        /// 是否允许删除（大图标操作菜单）
        /// </summary>
        private bool OpenDelete = false;
        /// <summary>
        /// 显示购物按钮
        /// </summary>
        private UcShowShopTeacher _ucShowShop;
        /// <summary>
        /// 大图标的UCListBooks
        /// </summary>
        private UCThumbnailBooksTeacher _ucThumbnailBooks;
        /// <summary>
        /// 是否已经初始化数据
        /// </summary>
        private bool hasInitialData = false;
        /// <summary>
        /// 缓存图书信息
        /// </summary>
        private List<BookModel> BookModelList = new List<BookModel>();
        /// <summary>
        /// 标识当前是小学还是初高中，0：小学 1：初高中 -100：非同步课堂连线
        /// </summary>
        private int COMMIDITY_TYPE = -100;

        private IContainer components;
        private Panel pnlCommand;
        private Panel pnlDetail;
        #endregion 字段与属性

        #region 构造函数
        /// <summary>
        /// InitializeComponent must run first because the helpers below read pnlDetail.Width and
        /// hook pnlDetail.SizeChanged, and layout stays suspended while the child parts are added.
        /// </summary>
        public UCBookshelfTeacher()
        {
            InitializeComponent();

            StopLayout();

            InitialControl();

            AddEvent();

            BeginLayout();
        }

        /// <summary>
        /// Virtual so a subclass can change how layout resumes; passing false resumes without
        /// forcing an immediate layout pass.
        /// </summary>
        protected virtual void BeginLayout()
        {
            ResumeLayout(false);
        }

        protected virtual void StopLayout()
        {
            SuspendLayout();
        }
        #endregion 构造函数

        #region 控件初始化
        /// <summary>
        /// 控件初始化
        /// </summary>
        public void InitialControl()
        {
            // The grid is added to pnlDetail before the shop prompt, and the prompt is then
            // brought to the front, so it sits above the docked grid.
            ucListBooksInitialize();

            ucThumbnailBooksInitialize();

            ucShowShopIntialize();

            ucSearchIntialize();
        }
        #endregion 控件初始化



        #region 重新布局与锚点
        /// <summary>
        /// Re-centres the shop prompt each time the detail panel is resized.
        /// </summary>
        private void pnlDetail_SizeChanged(object sender, EventArgs e)
        {
            AdjustucShowShopLocation();
        }
        #endregion 重新布局与锚点

        /// <summary>
        /// Resolves to the CommityService singleton on every access.
        /// </summary>
        private DorlaTo.ModelService.ICommityService commityService
        {
            get { return CommityService.Instance; }
        }

        #region 事件挂载与移除

        /// <summary>
        /// 操作挂载事件
        /// </summary>
        private void AddEvent()
        {
            AdducSearchEvent();
            

            pnlDetail.SizeChanged += new EventHandler(pnlDetail_SizeChanged);

            this.Disposed += new EventHandler(UCBookshelf_Disposed);
        }

        /// <summary>
        /// 操作移除事件
        /// </summary>
        private void RemoveEvent()
        {
            RemoveucSearchEvent();

            // Removing through a new delegate works because delegates compare equal when their
            // target and method match.
            pnlDetail.SizeChanged -= new EventHandler(pnlDetail_SizeChanged);

            this.Disposed -= new EventHandler(UCBookshelf_Disposed);
        }

        #endregion 事件挂载与移除

        #region UCSearch接口
        /// <summary>
        /// UCSearch初始化
        /// </summary>
        private void ucSearchIntialize()
        {
        }

        /// <summary>
        /// UCSearch添加事件
        /// </summary>
        private void AdducSearchEvent()
        {
        }
        /// <summary>
        /// UCSearch移除事件
        /// </summary>
        private void RemoveucSearchEvent()
        {
        }

        private void SetSearchTerm(ref string key, ref string subject, ref string greadLeve, ref string sortkey)
        {
        }

        private void ucSearch_AddBookModel()
        {
        }

        private void ucSearch_InitialData()
        {
        }

        private void ucSearch_ShowOrigion()
        {

        }

        private void ucSearchDispose()
        {
        }

        #endregion UCSearch接口

        #region ucListBooks接口
        /// <summary>
        /// ucListBooks初始化控件
        /// </summary>
        private void ucListBooksInitialize()
        {
        }

        /// <summary>
        /// ucListBooks_AddBookModel
        /// </summary>
        /// <param name="book"></param>
        private static void ucListBooks_AddBookModel(BookModel book)
        {
        }

        /// <summary>
        /// ucListBooks_Search
        /// </summary>
        private static void ucListBooks_Search(string key, string subject, string greadLeve, string sortkey)
        {
        }

        /// <summary>
        /// ucListBooks_DeleteData
        /// </summary>
        /// <param name="model"></param>
        private static void ucListBooks_DeleteData(BookModel model)
        {
        }

        /// <summary>
        /// ucListBooks_InitialData
        /// </summary>
        /// <param name="bookList"></param>
        private void ucListBooks_InitialData(List<BookModel> bookList)
        {
        }

        /// <summary>
        /// ucListBooksShowOrigion
        /// </summary>
        private void ucListBook_ShowOrigion()
        {
        }

        /// <summary>
        /// ucListBooks释放资源
        /// </summary>
        private void ucListBooksDispose()
        {
        }

        #endregion ucListBooks接口

        #region " 购物控件"
        private void ucShowShopIntialize()
        {
            _ucShowShop = new UcShowShopTeacher(ShopViewType.BOOK);
            _ucShowShop.Visible = false;
            // Centres the prompt horizontally 20 pixels from the top; for example, a 966-pixel
            // panel and a 300-pixel prompt give x = 333.
            _ucShowShop.Location = new Point((pnlDetail.Width - _ucShowShop.Width) / 2, 20);
            this.pnlDetail.Controls.Add(_ucShowShop);

            _ucShowShop.BringToFront();

        }

        private void AdjustucShowShopLocation()
        {
            _ucShowShop.Location = new Point((pnlDetail.Width - _ucShowShop.Width) / 2, 20);
        }

        /// <summary>
        /// Adding any book hides the prompt and pushes it behind the grid, since the shelf is no
        /// longer empty.
        /// </summary>
        private void ucShowShop_AddBookModel()
        {
            if (_ucShowShop.Visible)
            {
                _ucShowShop.Visible = false;
            }
            _ucShowShop.SendToBack();
        }
        /// <summary>
        /// Runs after ucThumbnailBooks_InitialData, so BookCount already reflects the new list. On
        /// a first call with books, the prompt is hidden; then, if the grid is empty, showing is
        /// handed off and the method returns; otherwise the prompt is hidden again.
        /// </summary>
        private void ucShowShop_InitialData(List<BookModel> bookList)
        {
            if (!hasInitialData && bookList.Count > 0)
            {
                if (_ucShowShop.Visible)
                {
                    _ucShowShop.Visible = false;
                }
                _ucShowShop.SendToBack();
            }

            if (_ucThumbnailBooks.BookCount == 0)
            {
                // Passes this control and the name of SetUcShowShopInterface as a string; the
                // prompt is made visible here only if the product project acts on that name.
                GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "SetUcShowShopInterface", new object[0]);

                return;
            }

            if (_ucShowShop.Visible)
            {
                _ucShowShop.Visible = false;
            }

            _ucShowShop.SendToBack();
        }

        /// <summary>
        /// Target of the named product call: shows the prompt and raises it above the grid.
        /// </summary>
        private void SetUcShowShopInterface()
        {
            _ucShowShop.Visible = true;
            _ucShowShop.BringToFront();
        }

        /// <summary>
        /// The opposite of SetUcShowShopInterface: hides the prompt and sends it behind the grid.
        /// </summary>
        private void SetUcShowShopInterface_resPlatform()
        {
            _ucShowShop.Visible = false;
            _ucShowShop.SendToBack();
        }

        /// <summary>
        /// 显示购物按钮
        /// </summary>
        public void ShowShowShop(ShopViewType type = ShopViewType.BOOK)
        {
            // ViewType is set before the count check, so it takes effect even when the prompt
            // stays hidden.
            _ucShowShop.ViewType = type;
            // A non-empty grid hides the prompt; an empty one hands showing off to the product
            // project.
            if (_ucThumbnailBooks.BookCount > 0)
            {
                _ucShowShop.SendToBack();
                _ucShowShop.Visible = false;
                return;
            }
            GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "SetUcShowShopInterface", new object[0]);
        }
        /// <summary>
        /// 显示购物按钮并显示文字提示
        /// </summary>
        public void ShowShowShop(string msg)
        {
            // The message is applied first; unlike the other overload, an empty grid shows the
            // prompt directly, without the product call, and ViewType is left unchanged.
            _ucShowShop.ShowMsg(msg);
            if (_ucThumbnailBooks.BookCount == 0)
            {
                _ucShowShop.Visible = true;
                _ucShowShop.BringToFront();

                return;
            }
            if (_ucShowShop.Visible)
            {
                _ucShowShop.Visible = false;
            }

            _ucShowShop.SendToBack();
        }
        private void ucShowShopDispose()
        {
            DisposeObject(_ucShowShop);
        }
        #endregion " 购物控件 "

        #region ucThumbnailBooks接口
        /// <summary>
        /// ucThumbnailBooks初始化控件
        /// </summary>
        private void ucThumbnailBooksInitialize()
        {
            _ucThumbnailBooks = new UCThumbnailBooksTeacher();
            _ucThumbnailBooks.Dock = DockStyle.Fill;
            _ucThumbnailBooks.Visible = true;
            // Lets the grid ask the host to re-check the prompt after its contents change; this
            // always uses the default BOOK view type.
            _ucThumbnailBooks.RefreshShowShop = () =>
            {
                ShowShowShop();
            };
            this.pnlDetail.Controls.Add(_ucThumbnailBooks);
        }

        /// <summary>
        /// ucThumbnailBooks_AddBookModel
        /// </summary>
        /// <param name="book"></param>
        private void ucThumbnailBooks_AddBookModel(BookModel book)
        {
            _ucThumbnailBooks.AddData(book);
            // Re-applies the current delete mode so the new tile matches the tiles already shown.
            _ucThumbnailBooks.ShowDelet(OpenDelete);
        }

        /// <summary>
        /// ucThumbnailBooks_Search
        /// </summary>
        private void ucThumbnailBooks_Search(string key, string subject, string greadLeve, string sortkey)
        {
            _ucThumbnailBooks.SearchSort(key, subject, greadLeve, sortkey);
        }

        /// <summary>
        /// ucThumbnailBooks_DeleteData
        /// </summary>
        /// <param name="model"></param>
        private void ucThumbnailBooks_DeleteData(BookModel model)
        {
            _ucThumbnailBooks.DeletBook(model);
        }

        /// <summary>
        /// ucThumbnailBooks_InitialData
        /// </summary>
        /// <param name="bookList"></param>
        private void ucThumbnailBooks_InitialData(List<BookModel> bookList)
        {
            // Only the first InitialData fills the grid; later calls leave it as it is.
            if (!hasInitialData)
            {
                _ucThumbnailBooks.InitialData(bookList, COMMIDITY_TYPE);
            }
        }

        /// <summary>
        /// ucThumbnailBooksShowOrigion
        /// </summary>
        private void ucThumbnailBooks_ShowOrigion()
        {
            _ucThumbnailBooks.Visible = true;

            // Leaving delete mode clears the flag and hides the delete controls on all tiles.
            if (OpenDelete)
            {
                OpenDelete = false;
                _ucThumbnailBooks.ShowDelet(false);
            }
        }

        /// <summary>
        /// ucThumbnailBooks释放资源
        /// </summary>
        private void ucThumbnailBooksDispose()
        {
            DisposeObject(_ucThumbnailBooks);
        }

        /// <summary>
        /// After this runs BookModelList is null, so AddData must not be called on a disposed
        /// control.
        /// </summary>
        private void BookModelListDispose()
        {
            if (BookModelList != null)
            {
                BookModelList.Clear();
            }

            BookModelList = null;
        }

        private void AddBookModel(BookModel book)
        {
            BookModelList.Add(book);
        }

        private void BookModelList_InitialData(List<BookModel> bookList)
        {
            if (!hasInitialData)
            {
                // Keeps the caller's list itself rather than a copy, so later AddBookModel calls
                // append to it and BookModelListDispose clears it.
                BookModelList = bookList;
            }
        }

        #endregion ucThumbnailBooks接口

        #region 加载发送数据或用户自身数据

        /// <summary>
        /// 增加新的书籍资源
        /// </summary>
        /// <param name="book"></param>
        public void AddData(BookModel book)
        {
            // Multimedia books not in the mounted state are dropped before any state changes.
            if (book is MultimediaBookModel && book.BookState != BookState.mounted)
                return;

            // The book is cached, the prompt is hidden and the grid is updated before SearchSort
            // re-applies the current filter and sort, so the new book is placed by the same terms
            // as the rest.
            AddBookModel(book);
            ucShowShop_AddBookModel();
            ucThumbnailBooks_AddBookModel(book);
            ucListBooks_AddBookModel(book);
            ucSearch_AddBookModel();
            SearchSort();
        }
        private void SearchSort()
        {
            // Terms start as null and are passed by ref to SetSearchTerm; whatever it leaves in
            // them is what the grid and the list receive.
            string key = null;
            string subject = null;
            string greadLeve = null;
            string sortkey = null;
            SetSearchTerm(ref key, ref subject, ref greadLeve, ref sortkey);
            ucThumbnailBooks_Search(key, subject, greadLeve, sortkey);
            ucListBooks_Search(key, subject, greadLeve, sortkey);
        }
        /// <summary>
        /// Removes the book only from the views; BookModelList still holds it.
        /// </summary>
        public void DeleteData(BookModel model)
        {
            ucListBooks_DeleteData(model);
            ucThumbnailBooks_DeleteData(model);
        }
        /// <summary>
        /// 窗体首次显示时，启用缓存数据去填充显示界面
        /// </summary>
        public void InitialData(List<BookModel> bookList, int _COMMIDITY_TYPE)
        {
            // Updated on every call, but it is only used on the first, when the grid is filled.
            COMMIDITY_TYPE = _COMMIDITY_TYPE;
            BookModelList_InitialData(bookList);

            ucSearch_InitialData();
            ucListBooks_InitialData(bookList);
            ucThumbnailBooks_InitialData(bookList);
            ucShowShop_InitialData(bookList);

            // Set last so every helper above sees false on the first call.
            hasInitialData = true;
        }

        /// <summary>
        /// 取消能购买
        /// </summary>
        public void ShowOrigion()
        {
            // Restores the normal view by leaving delete mode, showing the grid and re-applying
            // the current search terms.
            ucSearch_ShowOrigion();
            ucThumbnailBooks_ShowOrigion();
            ucListBook_ShowOrigion();
            SearchSort();
           
        }

        #endregion 加载发送数据或用户自身数据

        #region IDispose
        /// <summary>
        /// Handlers are unhooked before the parts are disposed, so a resize during teardown cannot
        /// reach a disposed prompt.
        /// </summary>
        private void UCBookshelf_Disposed(object sender, EventArgs e)
        {
            RemoveEvent();

            ucThumbnailBooksDispose();
            ucSearchDispose();
            ucShowShopDispose();
            BookModelListDispose();
        }
        /// <summary>
        /// Setting d to null clears only the parameter; the fields still refer to the disposed
        /// controls.
        /// </summary>
        private void DisposeObject(IDisposable d)
        {
            if (d != null)
            {
                d.Dispose();
            }

            d = null;
        }
        #endregion IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlCommand is a hidden 35-pixel strip docked to the top, and pnlDetail fills the rest.
        /// With pnlCommand hidden, the detail panel takes the control's full height.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCommand = new System.Windows.Forms.Panel();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlCommand
            // 
            this.pnlCommand.BackColor = System.Drawing.Color.White;
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCommand.Location = new System.Drawing.Point(0, 0);
            this.pnlCommand.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(966, 35);
            this.pnlCommand.TabIndex = 0;
            this.pnlCommand.Visible = false;
            // 
            // pnlDetail
            // 
            this.pnlDetail.BackColor = System.Drawing.Color.White;
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail.Location = new System.Drawing.Point(0, 35);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(966, 570);
            this.pnlDetail.TabIndex = 1;
            // 
            // UCBookshelfTeacher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.pnlCommand);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UCBookshelfTeacher";
            this.Size = new System.Drawing.Size(966, 605);
            this.ResumeLayout(false);

        }
    }
}
