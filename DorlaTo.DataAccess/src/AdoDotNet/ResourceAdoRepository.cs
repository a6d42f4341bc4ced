/*
 * Reads and writes the resource table: lookups and single-row changes go through the inherited
 * AdoRepository methods, while bulk deletes by id list or commodity id are sent as raw SQL text,
 * built by ResourceAdoRepositoryHelper or inline, and run with ExecuteNonQuery. One batch add
 * pairs DeleteMultiSafe with AddMultiSafe to replace rows that share ids. RepairFileName walks a
 * package's resources, aligns file names with their type and renames matching files on disk. The
 * helper builds INSERT and DELETE statements by concatenating values, doubling single quotes
 * inside string literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorlaTo.ICore.Dao;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using System.Linq.Expressions;
using System.IO;
using System.Collections;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class ResourceAdoRepository : AdoRepository<resource>, IResourceDao
    {
        /// <summary>
        /// The helper holds no state; it only turns resource objects into SQL strings.
        /// </summary>
        ResourceAdoRepositoryHelper Helper = new ResourceAdoRepositoryHelper();

        #region 产品包资源部分

        /// <summary>
        /// A null or empty packageId leaves the always-true predicate in place, which is non-null,
        /// so the query goes through Find rather than Fetch and returns every resource.
        /// </summary>
        public IEnumerable<resource> GetResourceByPackageid(string packageId)
        {
            Expression<Func<resource, bool>> expr = (r => true);
            if (!string.IsNullOrEmpty(packageId))
                expr = (r => r.commidity_id == packageId);
            return GetResourcesByCriteria(expr);
        }

        /// <summary>
        /// 根据条件查询资源
        /// </summary>  
        public bool TryGetResource(Expression<Func<resource, bool>> predicate, out resource res)
        {
            // Filtering is left to GetResourcesByCriteria and only the first result is kept, so a
            // null predicate returns the first of all rows; no match sets res to null and returns
            // false.
            IEnumerable<resource> temp = this.GetResourcesByCriteria(predicate);
            if (temp.Count() == 0)
            {
                res = null;
                return false;
            }
            else
            {
                res = temp.First();
                return true;
            }
        }

        /// <summary>
        /// 根据条件查询资源
        /// </summary>        
        public IEnumerable<resource> GetResourcesByCriteria(Expression<Func<resource, bool>> predicate)
        {
            // A null predicate is taken as no filter and returns all rows via Fetch.
            if (predicate == null)
            {
                return Fetch();
            }
            else
            {
                return Find(predicate);
            }
        }

        /// <summary>
        /// 新增资源
        /// </summary>
        /// <param name="res"></param>
        public void AddResource(resource res)
        {
            Add(res);
        }

        /// <summary>
        /// 批量新增资源
        /// </summary>
        /// <param name="ress"></param>
        public void AddResources(resource[] ress)
        {
            // Unlike the IList<resource> overload, this one does not call DeleteMultiSafe first.
            AddMultiSafe(ress);
        }

        /// <summary>
        /// 批量新增资源：包名路径经过转换
        /// </summary>
        /// <param name="ress"></param>
        public void AddResources(IList<ResourceBase> ress)
        {
            // Null or empty input is a no-op, so AddMultiSafe never gets an empty array from here.
            if (ress == null || ress.Count == 0) return;
            resource[] rs = new resource[ress.Count];
            for (int i = 0; i < ress.Count; i++)
            {
                // Only the res property of each wrapper is stored, and the array keeps the input
                // order.
                rs[i] = ress[i].res;//转换路径
            }
            AddMultiSafe(rs);
        }
        /// <summary>
        /// Replaces rows by id: every resource is first deleted through DeleteMultiSafe and then
        /// re-inserted with AddMultiSafe, so rows with matching ids end with the new values and new
        /// ids are simply added. A null list throws from ToArray.
        /// </summary>
        public void AddResources(IList<resource> ress)
        {
            resource[] rs = ress.ToArray();
            DeleteMultiSafe(rs);
            AddMultiSafe(rs);
        }

        private void Test_Db(resource resOrg)
        {
            int maxCount = 100;
            IResourceDao resourceDao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            resource[] ress = new resource[maxCount];
            for (int i = 0; i < maxCount; i++)
            {
                resource res = new resource();
                res.Copy(resOrg);
                res.id = i.ToString();
                ress[i] = res;
            }
            AddMultiSafe(ress);
            DeleteMultiSafe(ress);
            int ticks = 0;
            int tick = Environment.TickCount;
            DeleteMultiSafe(ress);
            AddMultiSafe(ress);

            ticks = Environment.TickCount - tick;
            string sql = Helper.DeleteListSql(ress);
            ExecuteNonQuery(sql);

        }

        /// <summary>
        /// 删除多个资源
        /// </summary>
        /// <param name="ress"></param>
        public void DeletResources(IList<resource> ress)
        {
            // Helper.DeleteListSql turns the list into a single DELETE ... WHERE id IN (...)
            // statement, so all ids are removed in one ExecuteNonQuery call; each id must be
            // non-null.
            string sql = Helper.DeleteListSql(ress);
            ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除商品Id资源
        /// </summary>
        /// <param name="comId"></param>
        public void DeletResourcesByCommityId(string comId)
        {
            // Single quotes in comId are doubled to keep it inside the SQL literal, and a null
            // comId is matched as the empty string.
            string sql = @"delete from resource where resource.commidity_id='" + (comId ?? "").Replace("'", "''") + "'";
            ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 有则覆盖，无则添加
        /// </summary>
        /// <param name="res"></param>
        public void AddOrUpdateResource(resource res)
        {
            // Upsert keyed on id: when a row exists, the fetched instance takes the new values
            // through Copy and is written with Update; otherwise res itself is inserted.
            resource m;
            if (TryGetResource(r => r.id == res.id, out m))
            {
                m.Copy(res);
                UpdateResource(m);
                return;
            }
            AddResource(res);//编辑不存在的数据
        }

        public void DeleteResources(resource[] ress)
        {
            DeleteMultiSafe(ress);
        }

        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="res"></param>
        public void DeleteResource(resource res)
        {
            // Rows are matched on id alone, so the other fields of res do not affect which rows
            // are removed.
            Delete(resItem => resItem.id == res.id);
        }

        /// <summary>
        /// 修改资源
        /// </summary>
        /// <param name="res"></param>
        public void UpdateResource(resource res)
        {
            Update(res);
        }

        /// <summary>
        /// 平台修复资源文件名
        /// </summary>
        /// <param name="packageId"></param>
        public void RepairFileName(string packageId)
        {
            // packageId is passed straight through, so a null or empty id repairs every resource
            // in the table.
            IEnumerable<resource> reses = GetResourceByPackageid(packageId);
            string[] pathName = { @"mbook_cbf64f12d4b24d15b2d44c34123b3ca0\resource", @"mbook_f4065658a9b54033a4bf4c5d0df2b2be\resource" };
            string basePath = @"D:\WorkSpace\测试及问题\张三-2012-07-16-李四多媒体书资源打不开";
            foreach (resource res in reses)
            {
                // A file name whose extension differs from res_type gets a new extension and a
                // path rebuilt in the same directory; for example filename "a.dat", res_type "mp3"
                // and path "x\a.dat" become "a.mp3" and "x\a.mp3". Only the extension side is
                // lower-cased, so res_type must already be lower case to match.
                string ext = Path.GetExtension(res.filename);
                if (ext.ToLower() != "." + res.res_type)
                {
                    string name = Path.GetFileNameWithoutExtension(res.filename);
                    res.filename = name + "." + res.res_type;
                    res.res_type_name = res.res_type;
                    res.path = Path.Combine(Path.GetDirectoryName(res.path), res.filename);
                }
                // Every resource is written back, whether or not it changed.
                UpdateResource(res);
                // In each of the two resource folders under basePath, a file stored without an
                // extension (for example "a") is renamed to the corrected name ("a.mp3"), but only
                // when the corrected file does not already exist, so no existing file is
                // overwritten.
                foreach (string pathItem in pathName)
                {
                    string path = Path.Combine(basePath, Path.Combine(pathItem, res.filename));
                    string path1 = Path.Combine(basePath, Path.Combine(pathItem, Path.GetFileNameWithoutExtension(res.filename)));
                    if (!File.Exists(path) && File.Exists(path1))
                    {
                        File.Move(path1, path);
                    }
                }
            }
        }
        #endregion
    }


    public class ResourceAdoRepositoryHelper
    {
        /// <summary>
        /// Builds one INSERT that lists only the non-null columns. String values are single-quoted
        /// with inner quotes doubled; numeric values such as index_id, size, x and alpha are
        /// appended unquoted in their default string form. For example id "a'b" with size 10 gives
        /// insert into resource(id,size,is_def_open) values ('a''b',10,...);
        /// </summary>
        public string GetAddSql(resource model)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strFieldName = new StringBuilder();
            StringBuilder strFieldValue = new StringBuilder();
            if (model.id != null)
            {
                strFieldName.Append("id,");
                strFieldValue.Append("'" + model.id.Replace("'", "''") + "',");
            }
            if (model.commidity_id != null)
            {
                strFieldName.Append("commidity_id,");
                strFieldValue.Append("'" + model.commidity_id.Replace("'", "''") + "',");
            }
            if (model.commidity_platform_id != null)
            {
                strFieldName.Append("commidity_platform_id,");
                strFieldValue.Append("'" + model.commidity_platform_id.Replace("'", "''") + "',");
            }
            if (model.book_name != null)
            {
                strFieldName.Append("book_name,");
                strFieldValue.Append("'" + model.book_name.Replace("'", "''") + "',");
            }
            if (model.index_id != null)
            {
                strFieldName.Append("index_id,");
                strFieldValue.Append(model.index_id + ",");
            }
            if (model.chapter_id != null)
            {
                strFieldName.Append("chapter_id,");
                strFieldValue.Append("'" + model.chapter_id.Replace("'", "''") + "',");
            }
            if (model.chapter_name != null)
            {
                strFieldName.Append("chapter_name,");
                strFieldValue.Append("'" + model.chapter_name.Replace("'", "''") + "',");
            }
            if (model.title != null)
            {
                strFieldName.Append("title,");
                strFieldValue.Append("'" + model.title.Replace("'", "''") + "',");
            }
            if (model.filename != null)
            {
                strFieldName.Append("filename,");
                strFieldValue.Append("'" + model.filename.Replace("'", "''") + "',");
            }
            if (model.format_name != null)
            {
                strFieldName.Append("format_name,");
                strFieldValue.Append("'" + model.format_name.Replace("'", "''") + "',");
            }
            if (model.res_format != null)
            {
                strFieldName.Append("res_format,");
                strFieldValue.Append("'" + model.res_format.Replace("'", "''") + "',");
            }
            if (model.size != null)
            {
                strFieldName.Append("size,");
                strFieldValue.Append(model.size + ",");
            }
            if (model.x != null)
            {
                strFieldName.Append("x,");
                strFieldValue.Append(model.x + ",");
            }
            if (model.y != null)
            {
                strFieldName.Append("y,");
                strFieldValue.Append(model.y + ",");
            }
            if (model.width != null)
            {
                strFieldName.Append("width,");
                strFieldValue.Append(model.width + ",");
            }
            if (model.height != null)
            {
                strFieldName.Append("height,");
                strFieldValue.Append(model.height + ",");
            }
            if (model.rotation != null)
            {
                strFieldName.Append("rotation,");
                strFieldValue.Append(model.rotation + ",");
            }
            if (model.layer != null)
            {
                strFieldName.Append("layer,");
                strFieldValue.Append(model.layer + ",");
            }
            if (model.alpha != null)
            {
                strFieldName.Append("alpha,");
                strFieldValue.Append(model.alpha + ",");
            }
            if (model.is_locked != null)
            {
                strFieldName.Append("is_locked,");
                strFieldValue.Append(model.is_locked + ",");
            }
            // is_def_open is always written, which keeps both lists non-empty, so the
            // trailing-comma Remove below never runs on an empty string.
            strFieldName.Append("is_def_open,");
            strFieldValue.Append("" + model.is_def_open + ",");
            if (model.attributes != null)
            {
                strFieldName.Append("attributes,");
                strFieldValue.Append("'" + model.attributes.Replace("'", "''") + "',");
            }
            if (model.description != null)
            {
                strFieldName.Append("description,");
                strFieldValue.Append("'" + model.description.Replace("'", "''") + "',");
            }
            if (model.is_hotzone != null)
            {
                strFieldName.Append("is_hotzone,");
                strFieldValue.Append(model.is_hotzone + ",");
            }
            if (model.path != null)
            {
                strFieldName.Append("path,");
                strFieldValue.Append("'" + model.path.Replace("'", "''") + "',");
            }
            if (model.res_type != null)
            {
                strFieldName.Append("res_type,");
                strFieldValue.Append("'" + model.res_type.Replace("'", "''") + "',");
            }
            if (model.res_type_name != null)
            {
                strFieldName.Append("res_type_name,");
                strFieldValue.Append("'" + model.res_type_name.Replace("'", "''") + "',");
            }
            if (model.create_time != null)
            {
                strFieldName.Append("create_time,");
                strFieldValue.Append("'" + model.create_time.Replace("'", "''") + "',");
            }
            if (model.last_chage_time != null)
            {
                strFieldName.Append("last_chage_time,");
                strFieldValue.Append("'" + model.last_chage_time.Replace("'", "''") + "',");
            }
            if (model.user_platform_id != null)
            {
                strFieldName.Append("user_platform_id,");
                strFieldValue.Append("'" + model.user_platform_id.Replace("'", "''") + "',");
            }
            if (model.res_content_type != null)
            {
                strFieldName.Append("res_content_type,");
                strFieldValue.Append("'" + model.res_content_type.Replace("'", "''") + "',");
            }
            if (model.res_content_type_name != null)
            {
                strFieldName.Append("res_content_type_name,");
                strFieldValue.Append("'" + model.res_content_type_name.Replace("'", "''") + "',");
            }
            if (model.res_media_type != null)
            {
                strFieldName.Append("res_media_type,");
                strFieldValue.Append("'" + model.res_media_type.Replace("'", "''") + "',");
            }
            if (model.res_media_type_name != null)
            {
                strFieldName.Append("res_media_type_name,");
                strFieldValue.Append("'" + model.res_media_type_name.Replace("'", "''") + "',");
            }
            if (model.parentid != null)
            {
                strFieldName.Append("parentid,");
                strFieldValue.Append("'" + model.parentid.Replace("'", "''") + "',");
            }
            if (model.adaptive_type != null)
            {
                strFieldName.Append("adaptive_type,");
                strFieldValue.Append("'" + model.adaptive_type.Replace("'", "''") + "',");
            }
            strSql.Append("insert into resource(");
            // Remove drops the comma left by the last column appended.
            strSql.Append(strFieldName.ToString().Remove(strFieldName.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strFieldValue.ToString().Remove(strFieldValue.Length - 1));
            strSql.Append(");");
            // The trailing newline lets several statements be joined into one batch, as
            // GetAddSql(IList) does.
            strSql.Append(Environment.NewLine);
            return strSql.ToString();
        }

        /// <summary>
        /// Builds a replace batch: one DELETE for all the ids in models, then one INSERT per
        /// resource in list order, so rows with those ids end up holding the new values.
        /// </summary>
        public string GetAddSql(IList<resource> models)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(DeleteListSql(models));
            foreach (resource m in models)
            {
                string m1 = GetAddSql(m);
                strSql.Append(m1);
            }
            return strSql.ToString();
        }

        #region 删除

        /// <summary>
        /// 删除资源数据
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public string DeleteListSql(IList<resource> models)
        {
            string tempIDSelect = "";
            StringBuilder result = new StringBuilder();
            // Each id is quoted with inner quotes doubled and followed by a comma; ids "1" and
            // "o'k" give delete from resource  where id in ('1','o''k');. Every id must be
            // non-null for Replace to succeed.
            foreach (resource model in models)
            {
                result.Append("'" + model.id.Replace("'", "''") + "',");
            }
            tempIDSelect = result.ToString();
            // The comma is stripped only when at least one id was added, so an empty list yields
            // an empty IN list.
            if (tempIDSelect.Length > 0)
            {
                //去掉逗号
                tempIDSelect = tempIDSelect.Remove(tempIDSelect.Length - 1);
            }
            return DeleteListSql(tempIDSelect);
        }
        /// <summary>
        /// idlist is inserted verbatim, so callers must pass ids that are already quoted and
        /// escaped, as the public overload does.
        /// </summary>
        private string DeleteListSql(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from resource ");
            strSql.Append(" where id in (" + idlist + ");");
            return strSql.ToString();
        }
        #endregion
    }

}
