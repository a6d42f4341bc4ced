/*
 * Reads and writes resource records and their related teaching-project rows. Most methods ask
 * DaoFactory for a fresh ADO-backed DAO on each call and pass entities or predicates to it. The
 * bulk page delete and the note update instead build SQL text, double the quote characters in each
 * string value, and run it through the SqliteDBHelper singleton. SaveProject replaces a whole
 * project by first deleting every stored row whose key matches an incoming row, then inserting the
 * incoming rows in the same order. Queries filter resources by user, book (commidity_id), chapter,
 * page index and res_format.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DorlaTo.Model;
using DorlaTo.Common.DBHelper; 
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using System.Linq;
#endregion

namespace DorlaTo.DataAccess.RawSql
{
    /// <summary>
    /// The class holds no fields, so instances can be shared or recreated freely, and Dispose has
    /// nothing to release.
    /// </summary>
    public class DalResource : IDisposable
    {
   
        public DalResource()
        { 
        }
        
        public void Dispose()
        { 
        }
        
       /// <summary>
        /// 插入资源
       /// </summary>
       /// <param name="resVo"></param>
        public void InsertResourceData(ResourceVo resVo)
        {
            // The view object is converted to a database entity before the DAO sees it.
            resource res = resVo.ToEntity();
            var action = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            action.AddResource(res);
       }

        /// <summary>
        /// 更新资源
        /// </summary>
        /// <param name="resVo"></param>
        public void UpdateResource(ResourceVo resVo)
        {
            // Same conversion as the insert path; which row is updated depends on how the DAO
            // matches the entity.
            resource res = resVo.ToEntity();
            var action = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            action.UpdateResource(res);
        }
        
         /// <summary>
        /// 保存资源
         /// </summary>
         /// <param name="res"></param>
        public void SaveResource(resource res)
        {

            var dao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            // AddOrUpdateResource lets callers save without first checking whether the row exists.
            dao.AddOrUpdateResource(res); 
        }


        /// <summary>
        /// 保存资源
        /// </summary>
        /// <param name="reses"></param>
        public void SaveResource(IList<ResourceBase> reses)
        {
            try
            {
                // One DAO serves the whole loop; each item's res entity is saved on its own call.
                var resdao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
                foreach (var res in reses)
                {
                    resdao.AddOrUpdateResource(res.res);
                }  
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
       
        }

        /// <summary>
        /// 保存工程
        /// </summary>
        /// <param name="dbdata"></param>
        public void SaveProject(DbDatasSerializer dbdata)
        {
            try
            {

                // The DAO variable names do not all match the factory methods: pagedao handles
                // objects through CreateTeachObjectDao, and objdao handles pages through
                // CreateTeachPageDao.
                var resdao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
                var comdao = DaoFactory.CreateCommidityDao(RepositoryType.ADO);
                var pdao = DaoFactory.CreateTeachProjectDao(RepositoryType.ADO);
                var nodedao = DaoFactory.CreateTeachFlownodeDao(RepositoryType.ADO);
                var pagedao = DaoFactory.CreateTeachObjectDao(RepositoryType.ADO);
                var filldao = DaoFactory.CreateFillDao(RepositoryType.ADO);
                var objdao = DaoFactory.CreateTeachPageDao(RepositoryType.ADO);
                // Existing commodity and project rows with the incoming ids are looked up so they
                // can be deleted before the fresh copies are added.
                var exist_com = comdao.GetCommiditysByCriteria(item => item.id == dbdata.commidity.id);
                var exist_pro = pdao.GetProjectsByCriteria(item => item.id == dbdata.teach_project.id);

                foreach (var item in exist_com)
                {
                    comdao.DeleteCommidity(item);
                }

                foreach (var item in exist_pro)
                {
                    pdao.DeleteProject(item);
                }

                // Each list is cleared by id before any insert, so saving the same project twice
                // replaces its rows rather than adding a second copy.
                dbdata.teach_flow_nodelist.ForEach(item =>
                {
                    foreach (var node in nodedao.GetFlownodesByCriteria(item1 => item1.id == item.id))
                    {
                        nodedao.DeleteFlownode(node);
                    }
                });
                dbdata.teach_pagelist.ForEach(item =>
                {
                    foreach (var node in objdao.GetPagesByCriteria(item1 => item1.id == item.id))
                    {
                        objdao.DeletePage(node);
                    }
                });
                dbdata.filllist.ForEach(item =>
                {
                    foreach (var node in filldao.GetFillsByCriteria(item1 => item1.id == item.id))
                    {
                        filldao.DeleteFill(node);
                    }
                });
                dbdata.teach_object_propertylist.ForEach(item =>
                {
                    foreach (var node in pagedao.GetObjectsByCriteria(item1 => item1.id == item.id))
                    {
                        pagedao.DeleteObject(node);
                    }
                });

                // A second pass removes object rows that share res_id and name with an incoming
                // object even when their id differs, so a renumbered object does not leave a
                // duplicate behind.
                dbdata.teach_object_propertylist.ForEach(item =>
                {
                    foreach (var node in pagedao.GetObjectsByCriteria(item1 => item1.res_id == item.res_id && item1.name == item.name))
                    {
                        pagedao.DeleteObject(node);
                    }
                });

                foreach (var item in dbdata.resourcelist)
                {

                    foreach (var res in resdao.GetResourcesByCriteria(item1 => item1.id == item.id))
                    {
                        resdao.DeleteResource(res);
                    }

                }
                // Inserts follow the same order as the deletes: commodity, project, flow nodes,
                // pages, fills, objects, resources.
                comdao.AddCommidity(dbdata.commidity);
                pdao.AddProject(dbdata.teach_project);

                dbdata.teach_flow_nodelist.ForEach(item =>
                {
                    nodedao.AddFlownode(item);
                });

                dbdata.teach_pagelist.ForEach(item =>
                {
                    objdao.AddPage(item);
                });

                dbdata.filllist.ForEach(item =>
                { 
                   filldao.AddFill(item);
                });

                dbdata.teach_object_propertylist.ForEach(item =>
                {
                    pagedao.AddObject(item);
                });

                foreach (var item in dbdata.resourcelist)
                {

                    resdao.AddResource(item);
                }
           }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged, so callers see the failing DAO call as its
                // origin.
                throw;
            }
        
        }

        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="resourceid"></param>
        public void DeleteResource(string resourceid)
        {
            var action = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            resource tmpRes;
            // When no row matches the id, nothing is deleted and no error is raised.
            if (action.TryGetResource(r => r.id == resourceid, out tmpRes))
            {
                action.DeleteResource(tmpRes);
            }
        }
        
         /// <summary>
        /// 删除资源
         /// </summary>
         /// <param name="reslist"></param>
        public void DeleteResource(List<ResourceVo> reslist)
        {
            foreach (var item in reslist)
            {
                // Each id is looked up and deleted separately through the single-id overload.
                DeleteResource(item.id);
            }
        }
        
         /// <summary>
         ///批量删除指定用户，指定书本，指定页码的资源list
         /// </summary>
         /// <param name="userid"></param>
         /// <param name="bookid"></param>
         /// <param name="pages"></param>
        public void DeleteResource(string userid,string bookid,int[] pages,string type="resource")
        {
            StringBuilder builder = new StringBuilder();
            // One DELETE statement is appended per page index, and the whole batch runs in a
            // single ExecuteNonQuery call.
            foreach (var resindex in pages)
            {
                // String values sit inside single quotes, so single quotes are doubled, e.g. a
                // book id O'Neil becomes O''Neil. The page index is an int and is written as-is; a
                // null string formats as empty, giving ''.
                builder.AppendFormat("delete from resource where commidity_id='{0}'  and user_platform_id='{1}' and index_id={2} and  res_format='{3}' ;", EscapeSqlText(bookid, "'"), EscapeSqlText(userid, "'"), resindex, EscapeSqlText(type, "'"));
                builder.AppendLine();
            }
            
            SqliteDBHelper.GetInstance.ExecuteNonQuery(builder.ToString());
        }


        /// <summary>
        /// 更新批注
        /// </summary>
        /// <param name="noteid"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        public void UpdateNote(string noteid, string title, string content)
        {
            var sql = new StringBuilder();
            // Here the values sit inside double quotes, so double quotes are doubled instead, e.g.
            // a title say "hi" becomes say ""hi"".
            sql.AppendFormat("update  resource set description=\"{0}\",title=\"{1}\" where id=\"{2}\"", EscapeSqlText(content, "\""), EscapeSqlText(title, "\""), EscapeSqlText(noteid, "\""));
            SqliteDBHelper.GetInstance.ExecuteNonQuery(sql.ToString());
        }

        private static string EscapeSqlText(string value, string quote)
        {
            // Every occurrence of the quote is doubled; null passes through as null.
            return value == null ? null : value.Replace(quote, quote + quote);
        }
        #region query

        /// <summary>
        ///通过ResourcelId 获得资源
        /// </summary>
        /// <param name="resid"></param>
        /// <returns></returns>
        public resource QueryResource(string resid)
        {
            var dao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            resource data = null;
            // The bool result is ignored; the caller gets whatever TryGetResource wrote to the out
            // parameter.
            dao.TryGetResource(r => r.id == resid, out data);
            return data;
        }
        /// <summary>
        /// 根据章节Id查询页码
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="charpid"></param>
        /// <returns></returns>
        public List<resource> QueryResource(string userid, string bookid, string charpid, string restype = "resource")
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            // The chapter match is exact here, unlike the keyword search, which treats the chapter
            // argument as a comma-separated list of substrings.
            var reslist = tsql.GetResourcesByCriteria(res =>  res.chapter_id==charpid && res.commidity_id == bookid && res.user_platform_id == userid && res.res_format == restype);
            return reslist.ToList();
        }
        
        
           /// <summary>
        /// 根据章节Id查询页码
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="charpid"></param>
        /// <returns></returns>
        public List<resource> QueryResourceForExport(string userid, string bookid, string charpid )
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            // Export takes both plain resources and icon groups, regardless of any format
            // argument.
            var reslist = tsql.GetResourcesByCriteria(res => res.chapter_id == charpid && res.commidity_id == bookid && res.user_platform_id == userid && (res.res_format == "resource" || res.res_format == "icongroup"));
            return reslist.ToList();
        }


           /// <summary>
           /// 用于同步的分页查询
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="startindex"></param>
        /// <param name="endindex"></param>
        /// <returns></returns>
        public List<resource> QueryResourceForSyn(string userid, string bookid, int startindex,int endindex)
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            // The index bounds are inclusive and results come back in ascending index_id order.
            // For example, 3 and 5 return pages 3, 4 and 5.
            var reslist = tsql.GetResourcesByCriteria(res => res.index_id>=startindex && res.index_id<=endindex && res.commidity_id == bookid && res.user_platform_id == userid && (res.res_format == "resource" || res.res_format == "icongroup")).OrderBy(item=>item.index_id);
            return reslist.ToList();
        }
        
        
        public List<resource> QuerySubResourceForIconGroup(ResourceVo icongroup )
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            // This returns only the direct children whose parentid equals the group's id; deeper
            // descendants are not followed.
            var reslist = tsql.GetResourcesByCriteria(res => res.parentid == icongroup.id);
            return reslist.ToList();
        }

        /// <summary>
        /// 带关键字查询,分页查询
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="charpid"></param>
        /// <param name="keyword"></param>
        /// <param name="page"></param>
        /// <param name="pagesize"></param>
        /// <param name="rowcount"></param>
        /// <param name="restype"></param>
        /// <returns></returns>
        public List<resource> QueryResource(string userid, string bookid, string charpid, string keyword,
                                            int page, int pagesize, out int rowcount, string restype = "resource")
        {
            // Matches on title with Contains, then keeps rows whose chapter_id contains any of the
            // comma-separated chapter terms.
            rowcount = 0;
            var resdata = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            var parts = resdata.GetResourcesByCriteria(item => item.commidity_id == bookid &&
                                                               item.user_platform_id == userid &&
                                                               item.res_format == restype &&
                                                               item.title.Contains(keyword));
            var reslist = new List<resource>();
            // Each pass adds the rows whose chapter_id contains its term and no earlier term, so
            // with "a,b" a row matching both a and b is added only once.
            var terms = charpid.Split(',');
            for (int i = 0; i < terms.Length; i++)
            {
                string term = terms[i];
                int earlier = i;
                // terms.Take(earlier) yields the terms before this one, which is what excludes
                // rows already added by an earlier pass.
                reslist.AddRange(parts.Where(part => part.chapter_id.Contains(term) &&
                                                     !terms.Take(earlier).Any(t => part.chapter_id.Contains(t))).ToArray());
            }
            // create_time must parse with DateTime.Parse, or the sort throws. The ascending order
            // produced here is replaced by the descending OrderByDescending below.
            reslist.Sort((s, b) =>
                             {
                                 if (DateTime.Parse(s.create_time) > DateTime.Parse(b.create_time))
                                     return 1;
                                 if (DateTime.Parse(s.create_time) == DateTime.Parse(b.create_time))
                                     return 0;
                                 return -1;
                             });
            // rowcount counts the combined list before paging.
            rowcount = reslist.Count();

            // Pages are 1-based and newest-first. For example, page 2 with pagesize 10 skips 10
            // rows and takes the next 10. Page 0 or below gives a negative Skip, which skips
            // nothing.
            return reslist.OrderByDescending(item => DateTime.Parse(item.create_time)).Skip((page-1)*pagesize).Take(
                    pagesize).ToList();
        }
        /// <summary>
        /// 根据资源序号查询资源
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<resource> QueryResource(string userid, string bookid, int index)
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            var reslist = tsql.GetResourcesByCriteria(res => res.user_platform_id == userid && res.commidity_id == bookid && res.index_id == index);
            return reslist.ToList();
        }
        /// <summary>
        /// 全局查询（用于搜索），查询相关的资源
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public List<resource> QueryResource(string userid, string keyword)
        {
            var cdao = DaoFactory.CreateCommidityDao(RepositoryType.ADO);
            var resdao = DaoFactory.CreateResourceDao(RepositoryType.ADO);

            // All of the user's resources are fetched once and then filtered in memory by book and
            // by title.
            var resource = resdao.GetResourcesByCriteria(res => res.user_platform_id == userid);

            // A commodity matches when its subject or grade level contains the keyword; every
            // resource in a matching book is then included, whatever its title.
            var com = cdao.GetCommiditysByCriteria(comm=> comm.user_platform_id==userid && (comm.subject.Contains(keyword)||comm.grade_level.Contains(keyword))) ;

            IEnumerable<resource> filterRes = new List<resource>();
            foreach (var commidity in com)
            {
                var items = resource.Where(res => res.commidity_id == commidity.id);

                if (items.Count() > 0)
                {
                    // Union drops repeated items using resource's equality, so a resource reached
                    // through both a book and its title appears once.
                    filterRes = filterRes.Union(items);
                }
            }

            // This adds resources whose own title contains the keyword, even when their book did
            // not match.
            resource = resource.Where(res => res.user_platform_id == userid && res.title.Contains(keyword));
            filterRes = filterRes.Union(resource);

            return filterRes.ToList();
        }

        /// <summary>
        /// 根据页码查询资源
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bookid"></param>
        /// <param name="pages"></param>
        /// <returns></returns>
        public List<resource> QueryResource(string userid, string bookid, int[] pages, string type = "resource")
        {
            var tsql = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            List<resource> data = null;
            // A single page selects that exact index, and two values select the inclusive range
            // between them.
            if (pages.Count() == 1)
            {
                int startiddex = pages[0];
                data = tsql.GetResourcesByCriteria(
                        res => res.user_platform_id == userid && res.commidity_id == bookid && res.index_id == startiddex && res.res_format == type).ToList();

            }
            else if (pages.Count() == 2)
            {
                int startiddex = pages[0];
                int endindex = pages[1];
                data = tsql.GetResourcesByCriteria(res => res.user_platform_id == userid && res.commidity_id == bookid && res.index_id >= startiddex && res.index_id <= endindex && res.res_format == type).ToList();

            }
            // Any other array length, including empty, leaves data null, and null is returned.
            return data;
        }
        #endregion

    }
}
