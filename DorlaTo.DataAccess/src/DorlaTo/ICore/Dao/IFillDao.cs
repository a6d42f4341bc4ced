/*
 * Declares the operations on the fill table. DaoFacade.CreateFillDao returns FillAdoRepository
 * through DaoFactory. Batch SQL of the delete-then-insert shape is built by
 * FillAdoRepositoryHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 填充表(fill)访问接口
    /// </summary>
    public interface IFillDao
    {
        void AddFill(fill f);

        /// <summary>
        /// 批量添加（先删除同ID的行）
        /// </summary>
        void AddFills(IList<fill> models);

        /// <summary>
        /// Removes the rows that share ids with models; "Delet" is the spelling as it stands.
        /// </summary>
        void DeletFills(IList<fill> models);

        void DeleteFill(fill f);

        void UpdateFill(fill f);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateFill(fill fi);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<fill> GetFillsByCriteria(Expression<Func<fill, bool>> predicate);

        /// <summary>
        /// The bool result tells whether a matching fill row exists, and f carries it.
        /// </summary>
        bool TryGetFill(Expression<Func<fill, bool>> predicate, out fill f);
    }
}
