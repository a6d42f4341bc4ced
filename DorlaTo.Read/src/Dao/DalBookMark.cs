/*
 * Gives the reader's bookmark operations over a bookmark DAO that is built once per instance for
 * the SQLite repository type. Add, update and delete are passed straight to that DAO. The two
 * queries use LinqKit's PredicateBuilder to join conditions on user, book and page, then run them
 * through the DAO's criteria lookup.
 */
using System.Collections.Generic;
using System.Linq;
using LinqKit;
using DorlaTo.DataAccess;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.Read.Dao
{
    /// <summary>
    /// 书签操作
    /// </summary>
    public class DalBookMark
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every call on this instance goes to
        /// the same SQLite-backed DAO.
        /// </summary>
        private readonly IBookmarkDao ibookmarkservice;

        public DalBookMark()
        {
            ibookmarkservice = DaoFactory.CreateBookmarkDao(RepositoryType.SQLiteServer);
        }

        /// <summary>
        /// 添加书签
        /// </summary>
        /// <param name="mark"></param>
        public void AddMark(book_mark mark)
        {
            ibookmarkservice.AddBookmark(mark);
        }

        /// <summary>
        /// 更新书签
        /// </summary>
        /// <param name="mark"></param>
        public void UpdateMark(book_mark mark)
        {
            ibookmarkservice.UpdateBookmark(mark);
        }

        /// <summary>
        /// 删除书签
        /// </summary>
        /// <param name="mark"></param>
        public void DeleteMark(book_mark mark)
        {
            ibookmarkservice.DeleteBookmark(mark);
        }

        /// <summary>
        /// 获取页码范围内的所有书签
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="pagestart"></param>
        /// <param name="pageend"></param>
        /// <returns></returns>
        public List<book_mark> QueryMarks(string userid, string bookid, int pagestart, int pageend)
        {
            var marklist = new List<book_mark>();

            // Starting from True lets each And clause narrow the filter, so the final predicate
            // matches only rows where every condition holds.
            var parent = PredicateBuilder.True<book_mark>();
            parent = parent.And(p => p.user_platform_id == userid);
            parent = parent.And(p => p.commdity_id == bookid);
            // Both bounds are inclusive: pagestart 3 and pageend 5 match pages 3, 4 and 5. If
            // pagestart is greater than pageend, no row can match and the list is empty.
            parent = parent.And(p => p.page_index >= pagestart);
            parent = parent.And(p => p.page_index <= pageend);
            // ToList runs the query once and returns a list the caller owns; an empty list, not
            // null, means no bookmarks were found.
            return ibookmarkservice.GetBookmarksByCriteria(parent).ToList();
        }

        /// <summary>
        /// 获取一页的书签
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public book_mark QueryMark(string userid, string bookid, int PageIndex)
        {
            var marklist = new List<book_mark>();

            var parent = PredicateBuilder.True<book_mark>();
            parent = parent.And(p => p.user_platform_id == userid);
            parent = parent.And(p => p.commdity_id == bookid);
            parent = parent.And(p => p.page_index == PageIndex);

            // Returns null when that page has no bookmark; if several rows match the same page,
            // only the first one is returned.
            return ibookmarkservice.GetBookmarksByCriteria(parent).FirstOrDefault();
        }
    }
}
