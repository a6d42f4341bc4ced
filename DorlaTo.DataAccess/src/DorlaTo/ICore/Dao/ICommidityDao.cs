/*
 * Declares the operations on the commidity table. DaoFacade and DaoFactory return
 * CommidityAdoRepository for it, and AddOrUpdateCommidity picks insert or update by id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 商品表(commidity)访问接口
    /// </summary>
    public interface ICommidityDao
    {
        /// <summary>
        /// The bool result reports whether a match was found, and com receives the matched row.
        /// </summary>
        bool TryGetCommidity(Expression<Func<commidity, bool>> predicate, out commidity com);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<commidity> GetCommiditysByCriteria(Expression<Func<commidity, bool>> predicate);

        void AddCommidity(commidity com);

        void DeleteCommidity(commidity com);

        void UpdateCommidity(commidity com);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateCommidity(commidity com);
    }
}
