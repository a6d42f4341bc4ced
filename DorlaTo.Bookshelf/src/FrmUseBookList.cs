/*
 * Lets the user pick one teaching-material book from those on the shelf and open it. On load it
 * gathers each item whose state is InBookshelf, sorts them by download time, newest first, and
 * shows them five at a time in the five detail controls. The search control filters the full list
 * into CurrentShowBookList, which both the pager and ShowBook read. Clicking a filled detail opens
 * that book, logs a user action and sets DialogResult to OK, which closes the form when it is
 * shown modally, so the caller can read SelectedBookModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model;
using DorlaTo.ModelService.Service;
using DorlaTo.Common.Controls;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;
using System.Drawing;

namespace DorlaTo.Bookshelf
{
    public partial class FrmUseBookList : FrmBaseBigMsgDlg
    {
        /// <summary>
        /// BookList keeps every shelf book in sorted order, and each search starts from it;
        /// CurrentShowBookList is the filtered subset being paged.
        /// </summary>
        List<BookModel> BookList;
        List<BookModel> CurrentShowBookList;
        /// <summary>
        /// ShowBook fills these by index, so they are added in top-to-bottom order, with
        /// dorlaToDetailInList1 at y=0 first.
        /// </summary>
        List<DorlaToDetailInList> DorlaToDetailInList = new List<DorlaToDetailInList>();
        private UCSearch UCSearch { get; set; }
        public BookModel SelectedBookModel { get; set; }

        public FrmUseBookList()
        {
            InitializeComponent();

            //SearchControl初始化
            UCSearch = new UCSearch();
            UCSearch.cbxSort.SelectedIndex = 0;
            UCSearch.Location = new Point(0, 0);
            UCSearch.pbxSearch.Click+=new EventHandler(pbxSearch_Click);
            pnlCommand.Controls.Add(UCSearch);

            dorlaToDetailInList1.Click += new EventHandler(dorlaToDetailInList_Click);
            dorlaToDetailInList2.Click += new EventHandler(dorlaToDetailInList_Click);
            dorlaToDetailInList3.Click += new EventHandler(dorlaToDetailInList_Click);
            dorlaToDetailInList4.Click += new EventHandler(dorlaToDetailInList_Click);
            dorlaToDetailInList5.Click += new EventHandler(dorlaToDetailInList_Click);
            

            this.DorlaToDetailInList.Add(dorlaToDetailInList1);
            this.DorlaToDetailInList.Add(dorlaToDetailInList2);
            this.DorlaToDetailInList.Add(dorlaToDetailInList3);
            this.DorlaToDetailInList.Add(dorlaToDetailInList4);
            this.DorlaToDetailInList.Add(dorlaToDetailInList5);

            customPaging1.PageChanged+=new DorlaTo.Common.Controls.TrunPage.PageChangedEventHandler(customPaging1_PageChanged);

            ucShowShop1.btnGotoShop.Click += new EventHandler(btnGotoShop_Click);
        }

        void btnGotoShop_Click(object sender, EventArgs e)
        {
            Close();
        }

        void customPaging1_PageChanged(object sender, EventArgs e)
        {
            ShowBook(customPaging1.CurrentPage);
        }

        void pbxSearch_Click(object sender, EventArgs e)
        {
            string key = UCSearch.tbxSearchKey.Text.Trim();
            string Subject =null;
            if(UCSearch.cbxSubject.SelectedItem !=null)
            {
                Subject  = UCSearch.cbxSubject.SelectedItem.ToString();
            }
            string GreadLeve = null;
            if(UCSearch.cbxGrade_level.SelectedItem !=null)
            {
                GreadLeve = UCSearch.cbxGrade_level.SelectedItem.ToString();
            }
            
            IEnumerable<BookModel> books = BookList;
            // Each placeholder text means "no filter". A null Subject also passes this outer test,
            // but the inner null checks then skip it. When all three fields show their
            // placeholders, books stays the whole BookList.
            if (Subject != "学科" || GreadLeve != "年级" || key != "请输入关键字")
            {
                if(!string.IsNullOrEmpty(Subject) && Subject !="学科")
                    books = books.Where(item => item.commidity.subject == Subject);
                if(!string.IsNullOrEmpty(GreadLeve) && GreadLeve !="年级")
                    books = books.Where(item => item.commidity.grade_level == GreadLeve);
                if (!string.IsNullOrEmpty(key) && key !="请输入关键字")
                    books = books.Where(item => item.commidity.com_name.Contains(key));
                
            }
            CurrentShowBookList = books.ToList();
            // The page size of 5 matches the five detail slots. For example, 12 matches give pages
            // 1 to 3, and page 3 shows items 11 and 12.
            customPaging1.InitPageInfo(CurrentShowBookList.Count,5);
            customPaging1.CurrentPage = 1;
            ShowBook(1);
        }

        void dorlaToDetailInList_Click(object sender, EventArgs e)
        {
            DorlaToDetailInList detail = sender as DorlaToDetailInList;
            // Slots that ShowBook cleared hold a null Book, so a click on an empty row does
            // nothing.
            if (detail.Book ==null)
            {
                return;
            }
            SelectedBookModel = detail.Book;

            // SelectedBookModel is already set at this point, but when the book can't be opened,
            // DialogResult stays unset and the form remains open.
            if (!CommityService.Instance.CanOpenCommity(SelectedBookModel))
            {
                using (MessageBoxDlg dlg = new MessageBoxDlg())
                {
                    dlg.InitialData("该文件无法打开，请稍后再试！", "",
                                     MessageBoxButtons.OK,
                                     MessageBoxDlgIcon.Error);
                    dlg.ShowDialog();
                }
                return;
            }
            CommityService.Instance.OpenCommity(SelectedBookModel);
            FacadeExtension.BusLayer(MyApp.Facade).UserAction.AddUserAction("shelf_refbeike", DateTime.Now, "ClickTime",
                new ValueKeyPair("platform_id", SelectedBookModel.commidity.platform_id),
                 new ValueKeyPair("com_name", SelectedBookModel.commidity.com_name),
                new ValueKeyPair("publisher", SelectedBookModel.commidity.publisher),
                new ValueKeyPair("grade_level", SelectedBookModel.commidity.grade_level));

          
            this.DialogResult = DialogResult.OK;
            
        }

        #region InitialData 课本列表初始数据
        public void InitialData(List<BookModel> bookList)
        {
            #region 数据是否为空
            // An empty list only hides the panel; the search control and pager are still set up
            // with a count of 0.
            if (bookList.Count == 0)
            {
                this.pnlBooKList.Visible = false;
            }
            #endregion
          
            
            this.UCSearch.InitialData(bookList);

            // DateTime.Parse throws if any download_time string can't be parsed, so InitialData
            // would fail before anything is shown.
            BookList = bookList.OrderByDescending(item => DateTime.Parse(item.commidity.download_time)).ToList();

            CurrentShowBookList = BookList;
            customPaging1.InitPageInfo(CurrentShowBookList.Count, 5);
            customPaging1.CurrentPage = 1;
            ShowBook(1);
        }
        #endregion

        private void ShowBook(int page)
        {
            
            // For example, page 2 skips 5 and takes the next 5, which are items 6 to 10.
            var books = CurrentShowBookList.Skip((page - 1) * 5).Take(5);
            // Every slot is cleared first, so on a short last page the slots after the final book
            // stay empty.
            foreach (var item in DorlaToDetailInList)
            {
                item.InitiaData(null);
            }
            int count = 0;
            foreach (var item in books)
            {
                DorlaToDetailInList[count].InitiaData(item);
                count++;
            }
        }

        /// <summary>
        /// Only items in the InBookshelf state are offered, and InitialData is then called with
        /// that list.
        /// </summary>
        private void FrmUseBookList_Load(object sender, EventArgs e)
        {
            List<BookModel> books = new List<BookModel>();
            foreach (var item in CommityService.Instance.TeachMatlModelList)
            {
                if (item.BookState == BookState.InBookshelf)
                {
                    books.Add(item);
                }
            }
            this.InitialData(books);
        }
    }
}
