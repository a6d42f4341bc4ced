/*
 * Declares the operations on the browserhistory table. DaoFactory.CreateBrowserhistoryDao returns
 * BrowserhistoryrAdoRepository, and that method takes no RepositoryType.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 商城浏览记录表(browserhistory)访问接口
    /// </summary>
    public interface IBrowserhistoryDao
    {
        void AddBrowserhistory(browserhistory down);

        void DeleteBrowserhistory(browserhistory down);

        void UpdateBrowserhistory(browserhistory down);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<browserhistory> GetBrowserhistoryByCriteria(Expression<Func<browserhistory, bool>> predicate);

        /// <summary>
        /// The bool result reports whether a row was found; the row itself comes back through down.
        /// </summary>
        bool TryGetBrowserhistory(Expression<Func<browserhistory, bool>> predicate, out browserhistory down);
    }
}
