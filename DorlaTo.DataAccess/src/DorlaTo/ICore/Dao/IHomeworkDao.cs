/*
 * Declares the operations on the local homework table. DaoFacade.CreateHomeworkDao returns a new
 * HomeworkAdoRespository directly, not through DaoFactory. Batch methods that log errors instead
 * of throwing mean a failed batch is visible only in the log.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 本地作业表(homework)访问接口
    /// </summary>
    public interface IHomeworkDao
    {
        /// <summary>
        /// The bool result tells whether a match was found, and model carries the matched row.
        /// </summary>
        bool TryGetModel(Expression<Func<homework, bool>> predicate, out homework model);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<homework> GetModelsByCriteria(Expression<Func<homework, bool>> predicate);

        void AddModel(homework model);

        void DeleteModel(homework model);

        /// <summary>
        /// 批量添加，出错时记入日志不抛出
        /// </summary>
        void AddMultiModelSafe(homework[] models);

        /// <summary>
        /// 批量删除，出错时记入日志不抛出
        /// </summary>
        void DeleteMultiModelSafe(homework[] models);
    }
}
