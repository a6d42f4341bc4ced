/*
 * Declares the operations on the book_mark table. DaoFactory.CreateBookmarkDao returns
 * BookmarkAdoRepository for every RepositoryType.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 书签表(book_mark)访问接口
    /// </summary>
    public interface IBookmarkDao
    {
        void AddBookmark(book_mark mark);

        void DeleteBookmark(book_mark mark);

        void UpdateBookmark(book_mark mark);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<book_mark> GetBookmarksByCriteria(Expression<Func<book_mark, bool>> predicate);
    }
}
