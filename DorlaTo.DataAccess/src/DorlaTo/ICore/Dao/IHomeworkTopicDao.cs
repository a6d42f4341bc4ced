/*
 * Declares the operations on the homework_topic table. DaoFacade.CreateHomeworkTopicDao returns a
 * new HomeworkTopicAdoRespository directly, not through DaoFactory. As with the other homework
 * interfaces, failures in the batch add and delete are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 作业题目统计表(homework_topic)访问接口
    /// </summary>
    public interface IHomeworkTopicDao
    {
        /// <summary>
        /// The bool result tells whether a matching row was found, and model receives it.
        /// </summary>
        bool TryGetModel(Expression<Func<homework_topic, bool>> predicate, out homework_topic model);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<homework_topic> GetModelsByCriteria(Expression<Func<homework_topic, bool>> predicate);

        void AddModel(homework_topic model);

        void DeleteModel(homework_topic model);

        /// <summary>
        /// 批量添加，出错时记入日志不抛出
        /// </summary>
        void AddMultiModelSafe(homework_topic[] models);

        /// <summary>
        /// 批量删除，出错时记入日志不抛出
        /// </summary>
        void DeleteMultiModelSafe(homework_topic[] models);
    }
}
