/*
 * Stores named property values for resources in teach_object_property, each row tied to a resource
 * by res_id and identified by its own id. Single-row work goes through the base AdoRepository
 * calls. The overloads taking resId and name look a property up by that pair through TryGetObject
 * and then update, insert or delete it. Batch insert and delete get one SQL string from
 * TeachObjectDaoRepositoryHelper and run it with ExecuteNonQuery, and a batch insert first deletes
 * every row whose id appears in the batch. The helper writes only non-null fields and doubles
 * single quotes in each text value.
 */
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using System.Text;
using System;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 对象属性访问
    /// </summary>
    public class TeachObjectPropertyDaoRepository : AdoRepository<teach_object_property>, ITeachObjectDao
    {
        /// <summary>
        /// Stateless helper that turns property objects into SQL text for the batch methods.
        /// </summary>
        TeachObjectDaoRepositoryHelper Helper = new TeachObjectDaoRepositoryHelper();
        /// <summary>
        /// 增加对象
        /// </summary>
        /// <param name="obj">添加的资源对象</param>
        public void AddObject(teach_object_property obj)
        {
            Add(obj);
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        public void DeleteObject(teach_object_property obj)
        {
            // Matches on id only; the other fields of the passed object are ignored.
            Delete(tobj => tobj.id == obj.id);
        }

        /// <summary>
        /// 按照Id和名字删除属性
        /// </summary>
        /// <param name="resId">所属资源</param>
        /// <param name="name">属性名</param>
        public void DeleteObject(string resId, string name)
        {
            teach_object_property obj = null;
            // Only the first row matching the resource and name is found, so if several rows share
            // that pair, one call removes one of them; no match does nothing.
            if (TryGetObject(o => o.res_id == resId && o.name == name, out obj))
            {
                DeleteObject(obj);
            }
        }

        /// <summary>
        /// 修改对象
        /// </summary>
        /// <param name="obj">修改后的对象</param>
        public void UpdateObject(teach_object_property obj)
        {
            Update(obj);
        }

        /// <summary>
        /// 存储或更新对象
        /// </summary>
        /// <param name="obj">存储和更新的对象</param>
        public void AddOrUpdateObject(teach_object_property obj)
        {
            teach_object_property toUpdateObj = null;
            // Lookup is by id. When a row is found, Copy is called on the stored instance with the
            // incoming object and that stored instance is what Update receives; otherwise the
            // argument is inserted.
            if (TryGetObject(o => o.id == obj.id, out toUpdateObj))
            {
                toUpdateObj.Copy(obj);
                UpdateObject(toUpdateObj);
            }
            else
                AddObject(obj);
        }

        /// <summary>
        /// 按照资源Id和属性名存储或更新属性值
        /// </summary>
        /// <param name="resId">所属资源</param>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        public void AddOrUpdateObject(string resId, string name, string value)
        {
            teach_object_property toUpdateObj = null;
            // The pair of res_id and name acts as the key here, not id. An existing row only has
            // the_value replaced, leaving its other fields as stored.
            if (TryGetObject(o => o.res_id == resId && o.name == name, out toUpdateObj))
            {
                toUpdateObj.the_value = value;
                UpdateObject(toUpdateObj);
            }
            else
            {
                toUpdateObj = new teach_object_property();
                // A new row takes its id from GenerateEncKey of the database tools reached through
                // MyApp.Facade; description stays unset.
                toUpdateObj.id = MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
                toUpdateObj.res_id = resId;
                toUpdateObj.name = name;
                toUpdateObj.the_value = value;
                AddObject(toUpdateObj);
            }
        }

        /// <summary>
        /// 按照查询条件查找指定的对象
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>满足条件的对象集合</returns>
        public IEnumerable<teach_object_property> GetObjectsByCriteria(System.Linq.Expressions.Expression<Func<teach_object_property, bool>> predicate)
        {
            // A null predicate returns every property row through Fetch.
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }

        /// <summary>
        ///  按照查询条件查找指定的对象
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <param name="obj">满足条件的对象</param>
        /// <returns>若满足查询条件，则返回<code>true</code>, 否则返回<code>false</code></returns>
        public bool TryGetObject(System.Linq.Expressions.Expression<Func<teach_object_property, bool>> predicate, out teach_object_property obj)
        {
            IEnumerable<teach_object_property> objs = GetObjectsByCriteria(predicate);
            // Several matches yield the first in the order returned; none leaves obj null and
            // returns false.
            if (objs.Count() != 0)
            {
                obj = objs.First();
                return true;
            }
            obj = null;
            return false;
        }

        /// <summary>
        /// 批量添加模型
        /// </summary>
        /// <param name="models">批量的对象</param>
        public void AddObjects(IList<teach_object_property> models)
        {

            // Runs the delete of all listed ids plus one insert per object as one command string.
            string sql = Helper.GetAddSql(models);
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 批量删除对象
        /// </summary>
        public void DeletObjects(IList<teach_object_property> models)
        {
            // Each object in the list needs a non-null id, because the helper calls Replace on it.
            string sql = Helper.DeleteListSql(models);
            this.ExecuteNonQuery(sql);
        }
    }
    public class TeachObjectDaoRepositoryHelper
    {
        /// <summary>
        /// Builds one insert statement from the non-null fields only. When every field is null the
        /// column builder is empty and Remove(-1) throws, so at least one field must be set.
        /// </summary>
        public string GetAddSql(teach_object_property model)
        {
            StringBuilder strSql = new StringBuilder();

            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            if (model.id != null)
            {
                strSql1.Append("id,");
                strSql2.Append("'" + model.id.Replace("'", "''") + "',");
            }
            if (model.res_id != null)
            {
                strSql1.Append("res_id,");
                strSql2.Append("'" + model.res_id.Replace("'", "''") + "',");
            }
            if (model.name != null)
            {
                strSql1.Append("name,");
                strSql2.Append("'" + model.name.Replace("'", "''") + "',");
            }
            if (model.the_value != null)
            {
                strSql1.Append("the_value,");
                // the_value and description are quoted text like the rest, so a value such as it's
                // becomes 'it''s'.
                strSql2.Append("'" + model.the_value.Replace("'", "''") + "',");
            }
            if (model.description != null)
            {
                strSql1.Append("description,");
                strSql2.Append("'" + model.description.Replace("'", "''") + "',");
            }
            strSql.Append("insert into teach_object_property(");
            // Remove drops the comma each appended part ends with. For id "k", res_id "r", name
            // "w", the_value "5" and no description this gives insert into
            // teach_object_property(id,res_id,name,the_value) values ('k','r','w','5');
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(");");
            return strSql.ToString();
        }

        public string GetAddSql(IList<teach_object_property> models)
        {
            StringBuilder strSql = new StringBuilder();
            // Deleting the listed ids first lets a batch re-save objects that already exist
            // without a duplicate id on insert.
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
        public string DeleteListSql(IList<teach_object_property> models)
        {
            string idlist = "";
            StringBuilder ids = new StringBuilder();
            foreach (var item in models)
            {
                // Ids k and m become 'k','m', and the trailing comma is cut only when at least one
                // id was added.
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
            // Uses idlist verbatim, so it must already be quoted and escaped the way the list
            // overload does it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from teach_object_property ");
            strSql.Append(" where id in (" + idlist + ")" + ";");
            return strSql.ToString();
        }
    }
}
