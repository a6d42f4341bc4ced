/*
 * Declares the operations on the homework_answer table. DaoFacade.CreateHomeworkAnswerDao returns
 * a new HomeworkAnswerAdoRespository directly, not through DaoFactory. The "Safe" batch methods
 * log failures instead of throwing, so their callers cannot tell from an exception that a batch
 * failed.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 作业答题统计表(homework_answer)访问接口
    /// </summary>
    public interface IHomeworkAnswerDao
    {
        /// <summary>
        /// The bool result tells whether a matching row exists, and model receives it.
        /// </summary>
        bool TryGetModel(Expression<Func<homework_answer, bool>> predicate, out homework_answer model);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<homework_answer> GetModelsByCriteria(Expression<Func<homework_answer, bool>> predicate);

        void AddModel(homework_answer model);

        void DeleteModel(homework_answer model);

        /// <summary>
        /// 批量添加，出错时记入日志不抛出
        /// </summary>
        void AddMultiModelSafe(homework_answer[] models);

        /// <summary>
        /// 批量删除，出错时记入日志不抛出
        /// </summary>
        void DeleteMultiModelSafe(homework_answer[] models);
    }
}
