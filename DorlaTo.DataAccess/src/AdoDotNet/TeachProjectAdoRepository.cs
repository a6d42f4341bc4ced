/*
 * Stores teach_project rows and deletes a project together with the rows that depend on it.
 * Single-row add, update, delete and lookup go through the base AdoRepository calls, and
 * AddOrUpdateProject chooses update or insert after a lookup by id. DeleteProject with a string id
 * instead runs one multi-statement script from TeachProjectAdoRepositoryHelper. That script clears
 * properties, resources, fills, pages and flow nodes reached from the project before removing the
 * project row itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Common;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 教学工程数据访问实现
    /// </summary>
    public class TeachProjectAdoRepository : AdoRepository<teach_project>, ITeachProjectDao
    {

        /// <summary>
        /// Stateless helper that produces the cascading delete script.
        /// </summary>
        TeachProjectAdoRepositoryHelper Helper = new TeachProjectAdoRepositoryHelper();

        /// <summary>
        /// 增加一个工程
        /// </summary>
        /// <param name="prj">添加的工程</param>
        public void AddProject(teach_project prj)
        {
            Add(prj);
        }

        /// <summary>
        /// 删除一个工程
        /// </summary>
        /// <param name="prj">删除的工程</param>
        public void DeleteProject(teach_project prj)
        {
            // Removes only the project row matched by id; dependent rows are left, unlike with the
            // string overload below.
            Delete(prjct => prjct.id == prj.id);
        }

        /// <summary>
        /// 删除工程及其依赖性主键数据
        /// </summary>
        /// <param name="id">主键</param>
        public void DeleteProject(string id)
        {

            // The whole script runs in one ExecuteNonQuery call.
            string sql = Helper.DeletSql(id);
            this.ExecuteNonQuery(sql);

        }


        /// <summary>
        /// 更新工程
        /// </summary>
        /// <param name="prj">更新后的工程</param>
        public void UpdateProject(teach_project prj)
        {
            Update(prj);
        }

        /// <summary>
        /// 存储或更新工程信息
        /// </summary>
        /// <param name="prj">存储或更新的工程信息</param>
        public void AddOrUpdateProject(teach_project prj)
        {
            teach_project toUpdateUser = null;
            // Lookup is by id. When a row is found, Copy is called on the stored instance with the
            // incoming project and that instance is updated; otherwise the argument is inserted.
            if (TryGetProject(p => p.id == prj.id, out toUpdateUser))
            {
                toUpdateUser.Copy(prj);
                UpdateProject(toUpdateUser);
            }
            else
                AddProject(prj);
        }

        /// <summary>
        /// 按照查询条件查找指定的工程
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>满足条件的工程集合</returns>
        public IEnumerable<teach_project> GetProjectsByCriteria(System.Linq.Expressions.Expression<Func<teach_project, bool>> predicate)
        {
            // A null predicate returns all projects via Fetch.
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }

        /// <summary>
        ///  按照查询条件查找指定的工程
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <param name="prj">满足条件的工程</param>
        /// <returns>若满足查询条件，则返回<code>true</code>, 否则返回<code>false</code></returns>
        public bool TryGetProject(System.Linq.Expressions.Expression<Func<teach_project, bool>> predicate, out teach_project prj)
        {
            IEnumerable<teach_project> prjs = GetProjectsByCriteria(predicate);
            // Gives back the first match only; no match sets prj to null.
            if (prjs.Count() != 0)
            {
                prj = prjs.First();
                return true;
            }
            prj = null;
            return false;
        }
    }
    public class TeachProjectAdoRepositoryHelper
    {
        public string DeletSql(string id)
        {
            // Single quotes in the id are doubled because the id is placed inside quoted literals
            // in every statement.
            id = id.Replace("'", "''");
            // Order matters: each statement finds its rows through teach_flow_node, teach_page,
            // fill or teach_project, so the rows those subqueries read are deleted only after the
            // rows that depend on them. Properties go before resources, resources before the fills
            // that point to them, page fills before pages, pages before flow nodes, and the
            // project's default fill before the project row. commidity and table_extension rows
            // are matched by the same id value.
            return String.Format(@"DELETE  FROM teach_object_property WHERE teach_object_property.res_id in( SELECT resource.id FROM resource WHERE resource.chapter_id in( SELECT id FROM teach_flow_node WHERE teach_flow_node.project_id='{0}'));

DELETE FROM resource WHERE resource.chapter_id in( SELECT id FROM teach_flow_node WHERE teach_flow_node.project_id='{0}');
DELETE FROM resource WHERE resource.id in ( select resource_id from fill WHERE fill.id in ( SELECT def_page_fill_id FROM teach_project WHERE teach_project.id='{0}') );
DELETE FROM resource WHERE resource.id in ( select resource_id from fill WHERE fill.id in ( SELECT back_fill_id FROM teach_page WHERE teach_page.flow_node_id in ( SELECT id FROM teach_flow_node WHERE teach_flow_node.project_id='{0}' )) );

DELETE FROM fill WHERE fill.id in( SELECT teach_page.back_fill_id FROM teach_page WHERE teach_page.flow_node_id in( SELECT id FROM 
teach_flow_node WHERE teach_flow_node.project_id='{0}'));
DELETE FROM teach_page WHERE teach_page.flow_node_id in( SELECT id FROM teach_flow_node WHERE teach_flow_node.project_id='{0}');

DELETE FROM teach_flow_node WHERE teach_flow_node.project_id='{0}';
DELETE FROM fill WHERE fill.id in( SELECT teach_project.def_page_fill_id FROM teach_project WHERE teach_project.id='{0}');
DELETE  FROM teach_project WHERE teach_project.id=  '{0}';
DELETE  FROM commidity WHERE commidity.id=  '{0}';
DELETE  FROM table_extension WHERE table_extension.ext1=  '{0}';
", id);

        }
    }
}
