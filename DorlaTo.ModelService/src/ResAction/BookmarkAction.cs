/*
 * Reads and deletes bookmark rows in the local SQLite store by commodity id. The string overload
 * of CleanBookmark looks the rows up through FindBookmark and hands them to the list overload,
 * which deletes them one at a time.
 */
using System.Collections.Generic;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Collections;
using DorlaTo.DataAccess;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.ModelService.ResAction
{
    /// <summary>
    /// 书签操作
    /// </summary>
    public class BookmarkAction
    {
        #region 公有方法

        /// <summary>
        /// 查询书签
        /// </summary>
        /// <param name="comId"></param>
        /// <returns></returns>
        public IEnumerable<book_mark> FindBookmark(string comId)
        {
            // A new SQLite-backed DAO is created for each call, and the filter keeps every
            // bookmark whose commdity_id equals comId exactly.
            IBookmarkDao dao = DaoFactory.CreateBookmarkDao(RepositoryType.Sqlite);
            return dao.GetBookmarksByCriteria(r => r.commdity_id == comId);
        }

        /// <summary>
        /// 清除书签
        /// </summary>
        /// <param name="resources">书签</param>
        public void CleanBookmark(IList resources)
        {
            foreach (book_mark resource in resources)
            {
                // A DAO is created for each bookmark, and each row is deleted by its own call.
                IBookmarkDao dao = DaoFactory.CreateBookmarkDao(RepositoryType.Sqlite);
                dao.DeleteBookmark(resource);
            }
        }

        /// <summary>
        /// 清除书签
        /// </summary>
        /// <param name="comId">书签id</param>
        public void CleanBookmark(string comId)
        {
            IList resources = FindBookmark(comId) as IList;
            CleanBookmark(resources);
        }
        #endregion
    }
}
