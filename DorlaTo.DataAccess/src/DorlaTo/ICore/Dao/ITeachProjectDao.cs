/*
 * Declares the operations on the teach_project table. DaoFacade.CreateTeachProjectDao returns
 * TeachProjectAdoRepository through DaoFactory. Two DeleteProject overloads differ in reach: the
 * string one also removes the related rows, while the object one is listed as a plain delete.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 教学工程表(teach_project)访问接口
    /// </summary>
    public interface ITeachProjectDao
    {
        void AddProject(teach_project prj);

        /// <summary>
        /// This overload takes the row object. The overload below takes an id string and also
        /// clears the related tables.
        /// </summary>
        void DeleteProject(teach_project prj);

        /// <summary>
        /// 删除工程及其结点、页面、填充、资源和对象属性
        /// </summary>
        void DeleteProject(string id);

        void UpdateProject(teach_project prj);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateProject(teach_project prj);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<teach_project> GetProjectsByCriteria(Expression<Func<teach_project, bool>> predicate);

        /// <summary>
        /// The bool result tells whether a matching project exists, and prj receives it.
        /// </summary>
        bool TryGetProject(Expression<Func<teach_project, bool>> predicate, out teach_project prj);
    }
}
