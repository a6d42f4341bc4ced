/*
 * Declares the operations on the teach_flow_node table. DaoFacade.CreateTeachFlownodeDao returns
 * TeachFlownodeAdoRepository through DaoFactory. The batch add replaces rows that have the same
 * ids, and AddOrUpdateFlownode chooses between insert and update by id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 教学工程流程结点表(teach_flow_node)访问接口
    /// </summary>
    public interface ITeachFlownodeDao
    {
        void AddFlownode(teach_flow_node node);

        void DeleteFlownode(teach_flow_node node);

        void UpdateFlownode(teach_flow_node node);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateFlownode(teach_flow_node node);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<teach_flow_node> GetFlownodesByCriteria(Expression<Func<teach_flow_node, bool>> predicate);

        /// <summary>
        /// The bool result tells whether a matching node exists, and node receives it.
        /// </summary>
        bool TryGetFlownode(Expression<Func<teach_flow_node, bool>> predicate, out teach_flow_node node);

        /// <summary>
        /// 批量添加（先删除同ID的行）
        /// </summary>
        void AddFlownodes(IList<teach_flow_node> models);

        /// <summary>
        /// Removes the rows whose ids appear in models; "Delet" is the spelling as it stands.
        /// </summary>
        void DeletFlownodes(IList<teach_flow_node> models);
    }
}
