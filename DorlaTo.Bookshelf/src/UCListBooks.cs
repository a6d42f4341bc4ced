/*
 * Keeps one DorlaToDetailInList row per book in a top-down, vertically scrolling flow panel.
 * InitialData rebuilds every row and records the list type, AddData and DeletBook update single
 * rows by commidity id, and SearchSort filters and reorders the existing rows by toggling their
 * visibility and child index. When the list type is 1, a multimedia book with a Father updates the
 * row of its Father instead of having a row of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Core;
using DorlaTo.ICore;
using DorlaTo.Platform;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;


namespace DorlaTo.Bookshelf
{
    public partial class UCListBooks : UserControl
    {
        /// <summary>
        /// Stays -100 until InitialData sets it; only the value 1 changes how AddData and DeletBook
        /// treat multimedia books.
        /// </summary>
        int COMMIDITY_TYPE = -100;

        public UCListBooks()
        {
            InitializeComponent();
            this.flpBookDetail.LogonImage = BackgroundImageHelper.RightTotalImage;
            this.flpBookDetail.DrawLineImage = SpliterEmageHelper.SpHorizontalGrayImg;
            this.flpBookDetail.FixedBackground = true;
            this.flpBookDetail.showShadow = true;
            // On every layout pass, AutoScroll is briefly turned off and the horizontal maximum is
            // set to 0, so the panel only ever scrolls vertically.
            this.flpBookDetail.Layout += delegate(object o, LayoutEventArgs e) { this.flpBookDetail.AutoScroll = false; this.flpBookDetail.HorizontalScroll.Maximum = 0; this.flpBookDetail.AutoScroll = true;};
            this.flpBookDetail.HorizontalScroll.Enabled = false;
        }

        private void flpBookDetail_Paint(object sender, PaintEventArgs e)
        {
        }
        internal void AddData(BookModel book)
        {
            // In a type-1 list, a multimedia book never gets a row of its own: the row whose id
            // matches its Father is re-initialised with the Father, and nothing is added if Father
            // is null or no such row exists.
            if (COMMIDITY_TYPE == 1 && book is MultimediaBookModel)//如果是多媒体图书，而且当前展示列表是多媒体列表
            {

                var mb = book as MultimediaBookModel;
                if (mb != null && mb.Father != null)
                {
                    foreach (var control in this.flpBookDetail.Controls)
                    {
                        var ud = control as DorlaToDetailInList;
                        if (ud != null && ud.Book.commidity.id == (mb.Father as BookModel).commidity.id)
                        {
                            ud.InitiaData(mb.Father);
                            break;
                        }
                    }
                }
                return;
            }

            // A row with the same commidity id is refreshed and made visible again, since
            // SearchSort may have hidden it. It is then moved to child index 0 so it shows first;
            // only when no row matches is a new one created.
            foreach (var control in this.flpBookDetail.Controls)
            {
                var ud = control as DorlaToDetailInList;
                if (ud != null && ud.Book.commidity.id == book.commidity.id)
                {
                    ud.InitiaData(book);
                    ud.Visible = true;
                    this.flpBookDetail.Controls.SetChildIndex(ud, 0);
                    return;
                }
            }
            AddControl(book);
        }
        public void InitialData(List<BookModel> bookList, int _COMMIDITY_TYPE)
        {
            COMMIDITY_TYPE = _COMMIDITY_TYPE;
            // The controls are copied to a list before disposing them, because disposing a child
            // removes it from the Controls collection being enumerated.
            foreach (var item in this.flpBookDetail.Controls.Cast<Control>().ToList())
            {
                item.Dispose();
            }
            this.flpBookDetail.Controls.Clear();
            foreach (BookModel item in bookList)
            {
                AddControl(item);
            }

        }
        private void AddControl(BookModel item)
        {
            // Multimedia books whose state is not BookState.Finish get no row, so for such a book
            // neither InitialData nor AddData adds anything.
            if (item is MultimediaBookModel)
            {
                if ((item as MultimediaBookModel).BookState != BookState.Finish)
                {
                    return;
                }
            }

            DorlaToDetailInList dorlato = new DorlaToDetailInList();

            dorlato.BackColor = System.Drawing.Color.Transparent;
            // The row is created and filled while its parent is this control; Controls.Add then
            // moves it into the flow panel, at the end.
            dorlato.Parent = this;
            dorlato.CreateControl();
            dorlato.InitiaData(item);
            this.flpBookDetail.Controls.Add(dorlato);



        }

        public void SearchSort(string key, string Subject, string GreadLeve, string Sortkey)
        {
            // Hiding the panel keeps each row's hide and reorder step from being drawn one at a
            // time.
            this.flpBookDetail.Visible = false;
            {
                List<DorlaToDetailInList> Bookdetail = new List<DorlaToDetailInList>();

                foreach (var control in this.flpBookDetail.Controls)
                {
                    var ud = control as DorlaToDetailInList;
                    if (ud != null)
                    {
                        Bookdetail.Add(ud);
                        ud.Visible = false;
                    }
                }

                var allBkinfo = Bookdetail.AsEnumerable();

                // The placeholder texts, as well as null or empty values, mean "no filter"; the
                // filters that apply are combined, so a row must match all of them.
                if (Subject != "学科" || GreadLeve != "年级" || key != "请输入关键字")
                {
                    if (!String.IsNullOrEmpty(Subject) && Subject != "学科")
                    {
                        allBkinfo = allBkinfo.Where(item => item.Book.commidity.subject == Subject);
                    }
                    if (!String.IsNullOrEmpty(GreadLeve) && GreadLeve != "年级")
                    {
                        allBkinfo = allBkinfo.Where(item => item.Book.commidity.grade_level == GreadLeve);
                    }
                    if (!String.IsNullOrEmpty(key) && key != "请输入关键字")
                    {
                        allBkinfo = allBkinfo.Where(item => item.Book.commidity.com_name.Contains(key));
                    }
                }
                // "名称" sorts by TitleFirstWord ascending and "大小" by size, largest first. Any
                // other key sorts by download_time, newest first, and DateTime.Parse throws if
                // that time cannot be parsed.
                if (Sortkey == "名称")
                {
                    allBkinfo = allBkinfo.OrderBy(item => item.Book.TitleFirstWord);
                }
                else if (Sortkey == "大小")
                {
                    allBkinfo = allBkinfo.OrderByDescending(item => item.Book.commidity.size);
                }
                else
                {
                    allBkinfo = allBkinfo.OrderByDescending(item => DateTime.Parse(item.Book.commidity.download_time));
                }
                var li = allBkinfo.ToList();

                // With three matching rows, they become visible at child indexes 0, 1 and 2, and
                // the rows that were filtered out stay hidden after them.
                for (int i = 0; i < li.Count();i++ )
                {
                    li[i].Visible = true;
                    this.flpBookDetail.Controls.SetChildIndex(li[i], i);
                }
            }
            this.flpBookDetail.Visible = true;
        }

        private void flpBookDetail_Scroll(object sender, ScrollEventArgs e)
        {
            (sender as Control).Focus();
            // Focuses the panel and repaints it fully on every scroll event.
            this.flpBookDetail.Refresh();
        }

        public void DeletBook(BookModel book)
        {
            // Unlike AddData, this does not first check that the book is multimedia. A type-1
            // multimedia book with a Father only refreshes its Father's row and removes nothing;
            // every other book goes on to removal by id.
            if (COMMIDITY_TYPE == 1)//如果是多媒体图书，而且当前展示列表是多媒体列表
            {

                var mb = book as MultimediaBookModel;
                if (mb != null && mb.Father != null)
                {
                    foreach (var control in this.flpBookDetail.Controls)
                    {
                        var ud = control as DorlaToDetailInList;
                        if (ud != null && ud.Book.commidity.id == (mb.Father as BookModel).commidity.id)
                        {
                            ud.InitiaData(mb.Father);
                            break;
                        }
                    }
                    return;
                }
            }

            DorlaToDetailInList temp = null;
            foreach (var addControl in this.flpBookDetail.Controls)
            {
                var ud = addControl as DorlaToDetailInList;
                if (ud != null && ud.Book.commidity.id == book.commidity.id)
                {
                    temp = ud;
                    break;
                }
            }
            // A matching row is taken out of the panel and then disposed; if no row matches, the
            // list is left unchanged.
            if (temp != null)
            {
                this.flpBookDetail.Controls.Remove(temp);
                temp.Dispose();
            }
        }
    }
}
