/*
 * Hosts a teacher's bookshelf: a flow panel of UcShowBookTeacher tiles, one per book, built from
 * BookModel lists and kept in step with download tasks. InitialData rebuilds the shelf, AddData
 * and DeletBook update single tiles found by commodity id, and SearchSort hides, filters and
 * reorders the existing tiles in place without recreating them. Books that still carry a transfer
 * task get a download tile whose Tag and delete-button Tag hold the transfer ID; the transfer
 * helper's completed and deleted events find tiles by that ID. COMMIDITY_TYPE is shared state:
 * InitialData sets it, AddControlDown may overwrite it, and AddData and DeletBook read it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model;
using DorlaTo.ICore.ITransfer;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.Core;
using System.Reflection;
using DorlaTo.Common.Res;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Common;

namespace DorlaTo.Bookshelf
{
    public partial class UCThumbnailBooksTeacher : UserControl
    {
        /// <summary>
        /// Filled on first use by the TransferHelper property and cleared again in
        /// UCThumbnailBooks_Disposed.
        /// </summary>
        private DorlaTo.ICore.ITransfer.ITransferHelper _iTransferHelper;
        /// <summary>
        /// Stays -100 until InitialData runs; the value 1 makes AddData and DeletBook send
        /// multimedia child books to their Father's tile.
        /// </summary>
        private int COMMIDITY_TYPE = -100;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // On OS major versions above 5 one extended style bit is added to the window;
                // older versions get the base parameters unchanged.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }

        /// <summary>
        /// Resolves the helper lazily from the Unity container under the name "TransferHelper" and
        /// then reuses it; the event subscriptions in the constructor trigger the first resolve.
        /// </summary>
        private DorlaTo.ICore.ITransfer.ITransferHelper TransferHelper
        {
            get
            {
                if (_iTransferHelper == null)
                {
                    _iTransferHelper = DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<DorlaTo.ICore.ITransfer.ITransferHelper>("TransferHelper");
                }
                return _iTransferHelper;
            }
        }

        public UCThumbnailBooksTeacher()
        {
            InitializeComponent();

            //开启双缓冲
            this.DoubleBuffered = true;

            //设置双缓存
            this.flpBooks.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.flpBooks, true, null);

            // Set after InitializeComponent so these values replace the designer's null
            // DrawLineImage.
            flpBooks.DrawLineImage = SpliterEmageHelper.SpHorizontalGrayImg;
            flpBooks.FixedBackground = true;
            flpBooks.splitBookcase = true;

            // Every handler added here is removed in UCThumbnailBooks_Disposed; the helper's event
            // lists would otherwise keep referencing this control after it is gone.
            this.Disposed += new EventHandler(UCThumbnailBooks_Disposed);

            this.SizeChanged += new EventHandler(UCThumbnailBooksTeacher_SizeChanged);

            TransferHelper.TransferTaskCompeleted += new EventHandler<DorlaTo.ICore.ITransfer.TransferTaskEventArgs>(TransferHelper_TransferTaskCompeleted);
            TransferHelper.TransferTaskDeleted += new EventHandler<DorlaTo.ICore.ITransfer.TransferTaskEventArgs>(TransferHelper_TransferTaskDeleted);
        }

        void UCThumbnailBooksTeacher_SizeChanged(object sender, EventArgs e)
        {
            flpBooks.RefreshLayout();
        }

        void UCThumbnailBooks_Disposed(object sender, EventArgs e)
        {
            TransferHelper.TransferTaskCompeleted -= new EventHandler<TransferTaskEventArgs>(TransferHelper_TransferTaskCompeleted);
            TransferHelper.TransferTaskDeleted -= new EventHandler<TransferTaskEventArgs>(TransferHelper_TransferTaskDeleted);
            this.Disposed -= new EventHandler(UCThumbnailBooks_Disposed);
            this.SizeChanged -= new EventHandler(UCThumbnailBooksTeacher_SizeChanged);
            // After this, reading TransferHelper would resolve a fresh helper from the container.
            _iTransferHelper = null;
        }

        /// <summary>
        /// Stores the type before adding tiles, because AddControlDown can overwrite it while the
        /// list is processed. Each book goes through AddControl, so multimedia books not in Show
        /// state are skipped and the shelf can hold fewer tiles than bookList has items.
        /// </summary>
        public void InitialData(List<BookModel> bookList, int _COMMIDITY_TYPE)
        {
            COMMIDITY_TYPE = _COMMIDITY_TYPE;
            this.flpBooks.Controls.Clear();
            foreach (var item in bookList)
            {
                AddControl(item);
            }
            flpBooks.RefreshLayout();
        }

        public int BookCount
        {
            // Counts every child control, including tiles hidden by SearchSort.
            get { return flpBooks.Controls.Count; }
        }

        /// <summary>
        /// 根据BookModel生成书本控件
        /// </summary>
        /// <param name="item"></param>
        private void AddControl(BookModel item)
        {
            // A multimedia book gets a tile only in Show state; in any other state nothing is
            // added.
            if (item is MultimediaBookModel && item.BookState != BookState.Show)
            {
                return;
            }

            UcShowBookTeacher ubk = null;
            if (ubk == null)
            {
                // Without a transfer task the book is treated as finished: its tile hides the
                // download panel and uses the commodity name as tooltip. Otherwise AddControlDown
                // builds a download tile and re-sorts the whole shelf.
                if (item.BookFileTaskInf == null)
                {
                    ubk = new UcShowBookTeacher();
                    ubk.DeleteHandler += new MethodInvoker(ubk_DeleteHandler);
                    ubk.pnldownpage.Visible = false;
                    ubk.InitialData(item);
                    this.flpBooks.Controls.Add(ubk);

                    toolTipBook.SetToolTip(ubk, item.commidity.com_name);
                }
                else
                {
                    ubk = AddControlDown(item);
                }
            }

        }



        /// <summary>
        /// 用于更新书本的状态
        /// </summary>
        /// <param name="book"></param>
        internal void AddData(BookModel book)
        {
            // In type 1 a multimedia child does not get a tile of its own; the tile of its Father,
            // matched by commodity id, is reinitialised from the Father model instead. A child
            // without a Father changes nothing.
            if (COMMIDITY_TYPE == 1 && book is MultimediaBookModel)
            {
                MultimediaBookModel m = book as MultimediaBookModel;

                if (m != null && m.Father != null)
                {
                    foreach (Control _show in flpBooks.Controls)
                    {
                        UcShowBookTeacher uc = _show as UcShowBookTeacher;
                        if (uc != null && uc.Book.commidity.id == ((BookModel)m.Father).commidity.id)
                        {
                            uc.pnldownpage.Visible = false;
                            uc.InitialData(((BookModel)m.Father));
                            break;
                        }
                    }
                }
            }
            else
            {
                // An existing tile with the same commodity id is refreshed, made visible, moved to
                // index 0 and laid out again; only when none matches is a new tile added.
                foreach (Control _show in flpBooks.Controls)
                {
                    UcShowBookTeacher uc = _show as UcShowBookTeacher;
                    if (uc != null && uc.Book.commidity.id == book.commidity.id)
                    {
                        uc.pnldownpage.Visible = false;
                        uc.InitialData(book);
                        uc.Visible = true;
                        flpBooks.Controls.SetChildIndex(uc, 0);
                        flpBooks.RefreshLayout();
                        return;
                    }
                }
                AddControl(book);
                flpBooks.RefreshLayout();
            }
        }

        /// <summary>
        /// 按条件搜索书本
        /// </summary>
        /// <param name="key"></param>
        /// <param name="Subject"></param>
        /// <param name="GreadLeve"></param>
        /// <param name="Sortkey"></param>
        public void SearchSort(string key, string Subject, string GreadLeve, string Sortkey)
        {
            // The panel stays hidden while tiles are toggled and reordered, so only the final
            // arrangement is shown.
            flpBooks.Visible = false;
            // Every tile starts hidden; only those that pass the filters are shown again below.
            List<UcShowBookTeacher> _AllBook = new List<UcShowBookTeacher>();
            foreach (Control con in this.flpBooks.Controls)
            {
                UcShowBookTeacher uc = con as UcShowBookTeacher;
                if (uc != null)
                {
                    _AllBook.Add(uc);
                    uc.Visible = false;
                }
            }

            IEnumerable<UcShowBookTeacher> _Linq = _AllBook;
            // The three label strings act like empty values and apply no filter. Filters combine
            // with AND: a subject plus a key keeps tiles whose subject matches and whose com_name
            // contains the key.
            if (!(Subject == "学科" && GreadLeve == "年级" && key == "请输入关键字")) // 根据筛选条件进行筛选
            {
                if (!string.IsNullOrEmpty(Subject) && Subject != "学科")
                {
                    _Linq = from item in _Linq where item.Book.commidity.subject == Subject select item;
                }
                if (!string.IsNullOrEmpty(GreadLeve) && GreadLeve != "年级")
                {
                    _Linq = from item in _Linq where item.Book.commidity.grade_level == GreadLeve select item;
                }
                if (!string.IsNullOrEmpty(key) && key != "请输入关键字")
                {
                    _Linq = from item in _Linq where item.Book.commidity.com_name.Contains(key) select item;
                }
            }

            // 名称 sorts ascending by TitleFirstWord, 大小 by commodity size with the largest first.
            if (Sortkey == "名称") // 根据排序条件进行筛选
            {
                _Linq = from item in _Linq orderby item.Book.TitleFirstWord select item;
            }
            else if (Sortkey == "大小")
            {
                _Linq = from item in _Linq orderby item.Book.commidity.size descending select item;
            }
            else
            {
                // Any other sort key, including the empty one sent by AddControlDown, sorts by
                // newest download. A download_time that cannot be read, or a null one, sorts as
                // the oldest.
                _Linq = from item in _Linq orderby ParseDownloadTime(item.Book.commidity.download_time) descending select item;
            }

            List<UcShowBookTeacher> _ResultBook = _Linq.ToList();
            // Calling SetChildIndex(tile, i) in result order moves the matches to the front. With
            // five tiles and two matches, the matches take indexes 0 and 1 and the three hidden
            // tiles follow.
            for (int i = 0; i < _ResultBook.Count(); i++) // 抽取出满足搜索条件的书
            {
                _ResultBook[i].Visible = true;
                flpBooks.Controls.SetChildIndex(_ResultBook[i], i);
            }
            flpBooks.Visible = true;
        }

        private static DateTime ParseDownloadTime(string value)
        {
            DateTime result;
            // TryParse reads the string by the current culture's rules.
            return DateTime.TryParse(value, out result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// 是否出书本删除按钮
        /// </summary>
        public void ShowDelet(bool param)
        {
            // Hidden tiles are changed too, so a later search shows them in the same mode.
            foreach (Control con in this.flpBooks.Controls)
            {
                UcShowBookTeacher uc = con as UcShowBookTeacher;
                if (uc != null)
                {
                    uc.ShowDelet = param;
                }

            }
        }

        public void DeletBook(BookModel book)
        {
            // In type 1 a multimedia child with a Father is not removed: the parent's tile is
            // reinitialised from the Father model and the method returns. Any other book falls
            // through to removal.
            if (COMMIDITY_TYPE == 1)
            {
                MultimediaBookModel m = book as MultimediaBookModel;
                if (m != null && m.Father != null)
                {
                    foreach (Control _show in flpBooks.Controls)
                    {
                        UcShowBookTeacher uc = _show as UcShowBookTeacher;
                        if (uc != null && uc.Book.commidity.id == ((BookModel)m.Father).commidity.id)
                        {
                            uc.InitialData(((BookModel)m.Father));
                            break;
                        }
                    }
                    return;
                }
            }


            UcShowBookTeacher temp = null;
            foreach (Control con in this.flpBooks.Controls)
            {
                UcShowBookTeacher uc = con as UcShowBookTeacher;
                if (uc != null && uc.Book.commidity.id == book.commidity.id)
                {
                    temp = uc;
                    break;
                }
            }

            // Only the first tile with the matching commodity id is removed and disposed; when
            // none matches the shelf is left as it was. No relayout is requested here.
            if (temp != null)
            {
                flpBooks.Controls.Remove(temp);
                temp.Dispose();
            }
        }

        private void flpBooks_Scroll(object sender, ScrollEventArgs e)
        {
            ((Control)sender).Focus();
        }

        /// <summary>
        /// Turns AutoScroll off and on around a repaint and ends with the horizontal scroll at 0,
        /// so after a resize the panel shows its left edge.
        /// </summary>
        private void flpBooks_SizeChanged(object sender, EventArgs e)
        {
            flpBooks.AutoScroll = false;
            flpBooks.HorizontalScroll.Value = 1;
            flpBooks.Refresh();
            flpBooks.AutoScroll = true;
            flpBooks.HorizontalScroll.Value = 0;
        }

        /// <summary>
        /// Finds the tile whose transfer ID matches the finished task and hides its delete-download
        /// button through DeletnbtnShowBook, which moves the work to the UI thread when needed.
        /// </summary>
        private void TransferHelper_TransferTaskCompeleted(object sender, TransferTaskEventArgs e)
        {
            UcShowBookTeacher temp = null;
            foreach (Control item in flpBooks.Controls)
            {
                UcShowBookTeacher uc = item as UcShowBookTeacher;
                if (uc.FileTransferInf != null && uc.FileTransferInf.ID == e.FileTransferInf.ID)
                {
                    temp = uc;
                    break;
                }
            }
            if (temp != null)
            {
                DeletnbtnShowBook(temp);
            }
        }

        /// <summary>
        /// Finds the tile of the deleted task by transfer ID and removes it from the panel through
        /// DeletDowningBook.
        /// </summary>
        private void TransferHelper_TransferTaskDeleted(object sender, TransferTaskEventArgs e)
        {
            UcShowBookTeacher temp = null;
            foreach (Control item in flpBooks.Controls)
            {
                UcShowBookTeacher uc = item as UcShowBookTeacher;
                if (uc.FileTransferInf != null && uc.FileTransferInf.ID == e.FileTransferInf.ID)
                {
                    temp = uc;
                    break;
                }
            }
            if (temp != null)
            {
                DeletDowningBook(temp);
            }
        }

        private UcShowBookTeacher AddControlDown(BookModel item)
        {


            // Commodity types 3 and 24 replace the shelf's COMMIDITY_TYPE; any other com_type
            // leaves it unchanged.
            if (item.commidity.com_type == 3)
            {
                this.COMMIDITY_TYPE = 3;
            }
            else if (item.commidity.com_type == 24)
            {
                this.COMMIDITY_TYPE = 24;
            }

            // The transfer ID is stored in the tile's Tag and in the delete button's Tag, so
            // pboxBookDDel_Click and the transfer events can find the task.
            var f = (BookFileTaskInf)item.BookFileTaskInf;

            #region MyRegion
            UcShowBookTeacher ubk = new UcShowBookTeacher();
            ubk.DeleteHandler += new MethodInvoker(ubk_DeleteHandler);
            ubk.Tag = f.FileTransferInf.ID;
            ubk.InitialData(f.FileTransferInf, item);
            ubk.pboxBookDDel.Click += new EventHandler(pboxBookDDel_Click);
            ubk.pboxBookDDel.Tag = f.FileTransferInf.ID;
            var cm = (DorlaTo.Model.Database.commidity)f.commidity;
            // Download tiles show the subject as title and grade_level followed by fascicule as
            // class line.
            ubk.lblBookName.Text = cm.subject;
            ubk.lblBookClass.Text = cm.grade_level + cm.fascicule;

            toolTipBook.SetToolTip(ubk.panel1, f.FileTransferInf.Title);
            toolTipBook.SetToolTip(ubk, f.FileTransferInf.Title);

            #region 将taskpanel图片烘焙到一张图上 可以方便操作

            // The picture panel is rendered once into a bitmap, which then becomes its own
            // background.
            Bitmap tpbuffer = new Bitmap(ubk.pnlpbxBookimag.Width, ubk.pnlpbxBookimag.Height);
            ubk.pnlpbxBookimag.DrawToBitmap(tpbuffer, new Rectangle(0, 0, ubk.pnlpbxBookimag.Width, ubk.pnlpbxBookimag.Height));
            ubk.pnlpbxBookimag.BackgroundImage = tpbuffer;
            ubk.pnldownpage.Visible = true;

            this.flpBooks.Controls.Add(ubk);
            // Empty arguments apply no filter and sort by download time, so every tile is shown
            // again and any earlier search is dropped.
            SearchSort("", "", "", "");
            #endregion
            #endregion MyRegion

            return ubk;
        }


        /// <summary>
        /// The sender's Tag carries the transfer ID set in AddControlDown; after the helper deletes
        /// that resource the shelf is laid out again and RefreshShowShop runs.
        /// </summary>
        void pboxBookDDel_Click(object sender, EventArgs e)
        {
            PictureBox temp = (PictureBox)sender;
            TransferHelper.DeleResByLoading(temp.Tag.ToString());
            ubk_DeleteHandler();
        }

        delegate void DeletDowningBookDelegate(object obj);
        private void DeletDowningBook(object obj)
        {
            // Calls itself again on the UI thread through Invoke, which blocks the calling thread
            // until the removal is done.
            if (InvokeRequired)
            {
                DeletDowningBookDelegate Delets = new DeletDowningBookDelegate(DeletDowningBook);
                this.Invoke(Delets, new object[] { obj });
            }
            else
            {
                UcShowBookTeacher test = (UcShowBookTeacher)obj;
                flpBooks.Controls.Remove(test);
            }
        }


        delegate void DeletnbtnShowDelegate(object obj);
        private void DeletnbtnShowBook(object obj)
        {
            // Same UI-thread hand-off as DeletDowningBook.
            if (InvokeRequired)
            {
                DeletnbtnShowDelegate Delets = new DeletnbtnShowDelegate(DeletnbtnShowBook);
                this.Invoke(Delets, new object[] { obj });
            }
            else
            {
                UcShowBookTeacher test = (UcShowBookTeacher)obj;
                test.pboxBookDDel.Visible = false;
            }
        }

        /// <summary>
        /// Optional callback run after a tile deletes itself; when it is null only the relayout
        /// happens.
        /// </summary>
        public MethodInvoker RefreshShowShop { get; set; }

        void ubk_DeleteHandler()
        {
            flpBooks.RefreshLayout();

            if (this.RefreshShowShop != null)
            {
                this.RefreshShowShop();
            }
        }
    }
}
