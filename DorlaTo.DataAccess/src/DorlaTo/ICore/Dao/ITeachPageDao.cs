/*
 * Declares the operations on the teach_page table. DaoFactory.CreateTeachPageDao returns
 * TeachPageAdoRepository for every RepositoryType. The batch add replaces existing rows by id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 教学工程页面表(teach_page)访问接口
    /// </summary>
    public interface ITeachPageDao
    {
        void AddPage(teach_page page);

        void DeletePage(teach_page page);

        void UpdatePage(teach_page page);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdatePage(teach_page page);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<teach_page> GetPagesByCriteria(Expression<Func<teach_page, bool>> predicate);

        /// <summary>
        /// The bool result tells whether a matching page exists, and page receives it.
        /// </summary>
        bool TryGetPage(Expression<Func<teach_page, bool>> predicate, out teach_page page);

        /// <summary>
        /// 批量添加（先删除同ID的行）
        /// </summary>
        void AddPages(IList<teach_page> models);

        /// <summary>
        /// Removes the rows whose ids appear in models; "Delet" is the spelling as it stands.
        /// </summary>
        void DeletPages(IList<teach_page> models);
    }
}
