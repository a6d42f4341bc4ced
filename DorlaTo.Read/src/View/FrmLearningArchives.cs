/*
 * A learning archive view built on FrmViewBase. A left list shows the books the user has read,
 * newest first, and the other list shows the bookmarks of the selected book.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Read.Dao;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 学习档案：最近读过的书（按最后阅读时间从近到远）和选中的书上的书签
    /// </summary>
    public class FrmLearningArchives : FrmViewBase
    {
        private readonly ListBox _books = new ListBox { Name = "books", Dock = DockStyle.Left, Width = 300, DisplayMember = "title" };
        private readonly ListBox _marks = new ListBox { Dock = DockStyle.Fill };

        public FrmLearningArchives()
        {
            Name = "FrmLearningArchives";
            Text = lblTitle.Text = "学习档案";
            var content = new Panel { Dock = DockStyle.Fill };
            content.Controls.Add(_marks);
            // Added after the marks list so that docking places the left list first and the Fill
            // list takes the rest.
            content.Controls.Add(_books);
            Controls.Add(content);
            // Brought to front so it is docked last and fills the space left by the base form's
            // own docked controls.
            content.BringToFront();
            _books.SelectedIndexChanged += Books_SelectedIndexChanged;
            // The handler is attached before binding, so binding can already load the marks of the
            // first book.
            LoadBooks();
        }

        /// <summary>
        /// 读过的书
        /// </summary>
        private void LoadBooks()
        {
            // Books never read are left out; last_read_time strings are compared ordinally, newest
            // first.
            _books.DataSource = CommityService.Instance.BookModelList
                .Where(b => !string.IsNullOrEmpty(b.commidity.last_read_time))
                .OrderByDescending(b => b.commidity.last_read_time, StringComparer.Ordinal)
                .ToList();
        }

        private void Books_SelectedIndexChanged(object sender, EventArgs e)
        {
            _marks.Items.Clear();
            BookModel book = _books.SelectedItem as BookModel;
            if (book == null)
            {
                return;
            }
            // Loads all of the current user's marks for this book, from 0 to int.MaxValue, ordered
            // by page and shown with one-based page numbers.
            foreach (book_mark mark in new DalBookMark().QueryMarks(GlobalVariant.Instance.User.id, book.commidity.id, 0, int.MaxValue).OrderBy(m => m.page_index))
            {
                _marks.Items.Add(string.Format("第{0}页  {1}", mark.page_index + 1, mark.label));
            }
        }
    }
}
