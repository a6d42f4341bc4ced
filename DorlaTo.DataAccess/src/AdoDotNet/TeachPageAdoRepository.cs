/*
 * Reads and writes teach_page rows, pages that belong to a flow node through flow_node_id and can
 * point at a background fill through back_fill_id. Single-page calls use the base AdoRepository
 * operations, and AddOrUpdatePage picks update or insert after a lookup by id. The batch calls get
 * one SQL string from TeachPageAdoRepositoryHelper and send it to ExecuteNonQuery. The helper's
 * batch insert starts with a delete of all ids in the batch, so repeating a batch replaces those
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;
using System.Text;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 单页数据访问
    /// </summary>
    public class TeachPageAdoRepository : AdoRepository<teach_page>, ITeachPageDao
    {

        /// <summary>
        /// Stateless helper producing the SQL text for AddPages and DeletPages.
        /// </summary>
        TeachPageAdoRepositoryHelper Helper = new TeachPageAdoRepositoryHelper();
        /// <summary>
        /// 增加单页
        /// </summary>
        /// <param name="page">增加的单页</param>
        public void AddPage(teach_page page)
        {
            Add(page);
        }

        /// <summary>
        /// 删除单页
        /// </summary>
        /// <param name="page">删除的单页</param>
        public void DeletePage(teach_page page)
        {
            // Removes rows by the page's id alone.
            Delete(tpage => tpage.id == page.id);
        }

        /// <summary>
        /// 修改单页信息
        /// </summary>
        /// <param name="page">修改后的单页</param>
        public void UpdatePage(teach_page page)
        {
            Update(page);
        }

        /// <summary>
        /// 存储或更新单页信息
        /// </summary>
        /// <param name="page">存储或修改的单页信息</param>
        public void AddOrUpdatePage(teach_page page)
        {
            teach_page toUpdatePage = null;
            // When a page with that id exists, Copy is called on the stored instance with the
            // incoming page and the stored instance is passed to Update; otherwise the argument
            // itself is added.
            if (TryGetPage(p => p.id == page.id, out toUpdatePage))
            {
                toUpdatePage.Copy(page);
                UpdatePage(toUpdatePage);
            }
            else
                AddPage(page);
        }

        /// <summary>
        /// 按照查询条件查找指定的单页
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>满足条件的单页集合</returns>
        public IEnumerable<teach_page> GetPagesByCriteria(System.Linq.Expressions.Expression<Func<teach_page, bool>> predicate)
        {
            // Passing null yields every page via Fetch instead of a filtered Find.
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }
        /// <summary>
        ///  按照查询条件查找指定的单页
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <param name="page">满足条件的单页</param>
        /// <returns>若满足查询条件，则返回<code>true</code>, 否则返回<code>false</code></returns>
        public bool TryGetPage(System.Linq.Expressions.Expression<Func<teach_page, bool>> predicate, out teach_page page)
        {
            IEnumerable<teach_page> pages = GetPagesByCriteria(predicate);
            // More than one match hands back only the first in the order returned; none sets page
            // to null.
            if (pages.Count() != 0)
            {
                page = pages.First();
                return true;
            }

            page = null;
            return false;
        }

        /// <summary>
        /// 批量添加模型
        /// </summary>
        /// <param name="models">批量的对象</param>
        public void AddPages(IList<teach_page> models)
        {

            // The delete of the listed ids and one insert per page are all executed as one
            // statement string.
            string sql = Helper.GetAddSql(models);
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 批量删除模型
        /// </summary>
        /// <param name="models">模型</param>
        public void DeletPages(IList<teach_page> models)
        {

            // Every page in the list must have a non-null id, since the helper calls Replace on
            // each.
            string sql = Helper.DeleteListSql(models);
            this.ExecuteNonQuery(sql);
        }
    }
    public class TeachPageAdoRepositoryHelper
    {
        /// <summary>
        /// Any field that is null is skipped in both lists. At least one field must be set,
        /// otherwise the empty column builder makes Remove(-1) throw.
        /// </summary>
        public string GetAddSql(teach_page model)
        {
            StringBuilder strSql = new StringBuilder();

            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            if (model.id != null)
            {
                strSql1.Append("id,");
                strSql2.Append("'" + model.id.Replace("'", "''") + "',");
            }
            if (model.name != null)
            {
                strSql1.Append("name,");
                strSql2.Append("'" + model.name.Replace("'", "''") + "',");
            }
            if (model.page_index != null)
            {
                strSql1.Append("page_index,");
                // page_index, x, y, width and height are written unquoted through their default
                // string conversion. The id, fill, thumbnail and node references are quoted text
                // with single quotes doubled.
                strSql2.Append(model.page_index + ",");
            }
            if (model.back_fill_id != null)
            {
                strSql1.Append("back_fill_id,");
                strSql2.Append("'" + model.back_fill_id.Replace("'", "''") + "',");
            }
            if (model.x != null)
            {
                strSql1.Append("x,");
                strSql2.Append(model.x + ",");
            }
            if (model.y != null)
            {
                strSql1.Append("y,");
                strSql2.Append(model.y + ",");
            }
            if (model.width != null)
            {
                strSql1.Append("width,");
                strSql2.Append(model.width + ",");
            }
            if (model.height != null)
            {
                strSql1.Append("height,");
                strSql2.Append(model.height + ",");
            }
            if (model.thumbFileName != null)
            {
                strSql1.Append("thumbFileName,");
                strSql2.Append("'" + model.thumbFileName.Replace("'", "''") + "',");
            }
            if (model.flow_node_id != null)
            {
                strSql1.Append("flow_node_id,");
                strSql2.Append("'" + model.flow_node_id.Replace("'", "''") + "',");
            }
            strSql.Append("insert into teach_page(");
            // Remove cuts the trailing comma left by the last part. For id "p1", page_index 0,
            // flow_node_id "n1" and the rest null this yields insert into
            // teach_page(id,page_index,flow_node_id) values ('p1',0,'n1');
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(");");
            return strSql.ToString();
        }

        public string GetAddSql(IList<teach_page> models)
        {
            StringBuilder strSql = new StringBuilder();
            // The delete must precede the inserts so that pages already stored under these ids are
            // replaced rather than inserted twice.
            strSql.Append(this.DeleteListSql(models));
            foreach (var item in models)
            {
                string tempSql = GetAddSql(item);
                strSql.Append(tempSql);
            }

            return strSql.ToString();
        }
        /// <summary>
        /// 根据对象集合删除
        /// </summary>
        public string DeleteListSql(IList<teach_page> models)
        {
            string idlist = "";
            StringBuilder ids = new StringBuilder();
            foreach (var item in models)
            {
                // Ids p1 and p2 become 'p1','p2'; the last comma is dropped only when the list
                // produced something.
                ids.Append("'" + item.id.Replace("'", "''") + "',");
            }

            idlist = ids.ToString();
            if (idlist.Length > 0)
                idlist = idlist.Remove(idlist.Length - 1);

            return DeleteListSql(idlist);
        }
        /// <summary>
        /// 根据字符串ID拼接获取删除对象集合语句
        /// </summary>
        /// <param name="idlist">格式：「1,2,3,...,100」或「'1','2',...,'100'」</param>
        string DeleteListSql(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            // The id list is placed into the statement unchanged, so callers must quote and escape
            // it first. For 'p1','p2' the text is delete from teach_page  where id in ('p1','p2');
            strSql.Append("delete from teach_page ");
            strSql.Append(" where id in (" + idlist + ")" + ";");
            return strSql.ToString();
        }
    }
}
