/*
 * Maps teach_flow_node rows onto the generic AdoRepository operations and adds batch insert and
 * delete that run hand-built SQL. Single-row calls go through Add, Update, Delete, Fetch and Find
 * of the base class. The batch calls ask TeachFlownodeAdoRepositoryHelper for one SQL string and
 * hand it to ExecuteNonQuery. AddOrUpdateFlownode looks a node up by id through TryGetFlownode and
 * then chooses update or insert. A batch insert first deletes every row whose id is in the batch,
 * so sending the same nodes again replaces them instead of adding rows with repeated ids.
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
    /// 结点数据访问实现
    /// </summary>
    public class TeachFlownodeAdoRepository : AdoRepository<teach_flow_node>, ITeachFlownodeDao
    {

        /// <summary>
        /// One helper per repository instance; it holds no state and only turns node lists into SQL
        /// text.
        /// </summary>
        TeachFlownodeAdoRepositoryHelper Helper = new TeachFlownodeAdoRepositoryHelper();
        /// <summary>
        /// 添加结点对象
        /// </summary>
        /// <param name="node">添加的结点对象</param>
        public void AddFlownode(teach_flow_node node)
        {
            Add(node);
        }

        /// <summary>
        /// 删除结点对象
        /// </summary>
        /// <param name="node">删除结点对象</param>
        public void DeleteFlownode(teach_flow_node node)
        {
            // Only the id of the passed node matters; every row with that id is removed, whatever
            // its other fields hold.
            Delete(flownode => flownode.id == node.id);
        }

        /// <summary>
        /// 修改结点
        /// </summary>
        /// <param name="node">修改后的结点</param>
        public void UpdateFlownode(teach_flow_node node)
        {
            Update(node);
        }

        /// <summary>
        /// 存储或更新结点信息
        /// </summary>
        /// <param name="node">存储或更新的对象</param>
        public void AddOrUpdateFlownode(teach_flow_node node)
        {
            teach_flow_node toUpdateNode = null;
            // Lookup is by id alone. When a row is found, Copy is called on the stored instance
            // with the incoming node, and that stored instance, not the argument, is sent to
            // Update; otherwise the argument is inserted as is.
            if (TryGetFlownode(n => n.id == node.id, out toUpdateNode))
            {
                toUpdateNode.Copy(node);
                UpdateFlownode(toUpdateNode);
            }
            else
                AddFlownode(node);
        }

        /// <summary>
        /// 按照查询条件查找指定的结点
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>满足条件的结点集合</returns>
        public IEnumerable<teach_flow_node> GetFlownodesByCriteria(System.Linq.Expressions.Expression<Func<teach_flow_node, bool>> predicate)
        {
            // A null predicate means no filter, so Fetch returns all rows of the table.
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }

        /// <summary>
        /// 按照查询条件查找指定的结点
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <param name="node">满足条件的结点</param>
        /// <returns>若满足查询条件，则返回<code>true</code>,否则返回<code>false</code></returns>
        public bool TryGetFlownode(System.Linq.Expressions.Expression<Func<teach_flow_node, bool>> predicate, out teach_flow_node node)
        {
            IEnumerable<teach_flow_node> nodes = GetFlownodesByCriteria(predicate);
            // When several rows match, only the first in the order Find or Fetch returns them is
            // handed out; zero matches leave the out value null.
            if (nodes.Count() != 0)
            {
                node = nodes.First();
                return true;
            }

            node = null;
            return false;
        }

        /// <summary>
        /// 批量添加模型
        /// </summary>
        /// <param name="models">批量的对象</param>
        public void AddFlownodes(IList<teach_flow_node> models)
        {
            // The helper's text holds a delete for all ids in the list followed by one insert per
            // node, and the whole string runs as a single ExecuteNonQuery call.
            string sql = Helper.GetAddSql(models);
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 批量删除结点
        /// </summary>
        public void DeletFlownodes(IList<teach_flow_node> models)
        {
            // Every node in the list needs a non-null id, since the helper calls Replace on each
            // id while building the list.
            string sql = Helper.DeleteListSql(models);
            this.ExecuteNonQuery(sql);
        }
    }

    /// <summary>
    /// Builds SQL text by string concatenation, doubling each single quote in text values, so that
    /// O'Neil is written as 'O''Neil'.
    /// </summary>
    public class TeachFlownodeAdoRepositoryHelper
    {
        public string GetAddSql(teach_flow_node model)
        {
            StringBuilder strSql = new StringBuilder();

            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            // Text columns whose value is null are left out of both the column list and the value
            // list.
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

            // node_index is always written, unquoted, through its default string conversion, so
            // the column list is never empty and the trailing-comma Remove below always has a
            // character to drop.
            if (true)
            {
                strSql1.Append("node_index,");
                strSql2.Append(model.node_index + ",");
            }
            if (model.project_id != null)
            {
                strSql1.Append("project_id,");
                strSql2.Append("'" + model.project_id.Replace("'", "''") + "',");
            }
            strSql.Append("insert into teach_flow_node(");
            // Each part ends with a comma, and Remove cuts off the last one. For id "a", name
            // null, node_index 2 and project_id "p" the result is insert into
            // teach_flow_node(id,node_index,project_id) values ('a',2,'p');
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(");");
            return strSql.ToString();
        }

        public string GetAddSql(IList<teach_flow_node> models)
        {
            StringBuilder strSql = new StringBuilder();
            // The delete for the same ids comes first so the inserts that follow do not collide
            // with rows already stored under those ids.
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
        public string DeleteListSql(IList<teach_flow_node> models)
        {
            string idlist = "";
            StringBuilder ids = new StringBuilder();
            foreach (var item in models)
            {
                // For ids a and b this builds 'a','b', and the call below turns it into delete
                // from teach_flow_node  where id in ('a','b');
                ids.Append("'" + item.id.Replace("'", "''") + "',");
            }

            idlist = ids.ToString();
            // With an empty list nothing is trimmed and the id list stays empty inside the
            // parentheses.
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
            // Inserts idlist as given, so callers must pass values already quoted and escaped.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from teach_flow_node ");
            strSql.Append(" where id in (" + idlist + ")" + ";");
            return strSql.ToString();
        }
    }
}
