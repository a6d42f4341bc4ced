/*
 * Maps IBookmarkDao onto the generic AdoRepository operations for book_mark rows.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 书签访问
    /// </summary>
    public class BookmarkAdoRepository : AdoRepository<book_mark>, IBookmarkDao
    {
        public void AddBookmark(book_mark mark)
        {
            Add(mark);
        }

        /// <summary>
        /// 按ID删除
        /// </summary>
        public void DeleteBookmark(book_mark mark)
        {
            // Matches on id alone, so the other fields of mark do not affect which row is removed.
            Delete(item => item.id == mark.id);
        }

        public void UpdateBookmark(book_mark mark)
        {
            Update(mark);
        }

        public IEnumerable<book_mark> GetBookmarksByCriteria(Expression<Func<book_mark, bool>> predicate)
        {
            // A null predicate returns every bookmark through Fetch instead of filtering.
            if (predicate == null)
            {
                return Fetch();
            }
            return Find(predicate);
        }
    }
}
