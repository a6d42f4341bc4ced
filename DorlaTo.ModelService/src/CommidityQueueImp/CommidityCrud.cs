/*
 * Singleton read helper for commodity rows and their extension rows in SQLite. Each call creates a
 * fresh DAO through DaoFactory and runs one query. List methods call ToList, so the query runs
 * before they return. Single-row lookups use the DAO's TryGet form and return whatever it leaves
 * in the out parameter. Book and project extension rows are matched by the commodity's id.
 */
using System.Collections.Generic;
using System.Linq;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;

namespace DorlaTo.ModelService.CommidityQueueImp
{
    /// <summary>
    /// 商品及其扩展信息的数据库读取（CommidityQueue建列表用）
    /// </summary>
    public class CommidityCrud
    {
        private static CommidityCrud _instance;
        private static readonly object _sync = new object();

        public static CommidityCrud Instance
        {
            get
            {
                // The lock makes creation happen once even when several threads ask at the same
                // time.
                lock (_sync)
                {
                    if (_instance == null)
                    {
                        _instance = new CommidityCrud();
                    }
                    return _instance;
                }
            }
        }

        public static void DisposeInstance()
        {
            // The next Instance read builds a new object.
            _instance = null;
        }

        /// <summary>
        /// 用户的全部商品
        /// </summary>
        public IEnumerable<commidity> FindAllCommiditys(string user_platform_id)
        {
            // ToList runs the query now instead of deferring it to the caller's enumeration.
            return DaoFactory.CreateCommidityDao(RepositoryType.SQLITE).GetCommiditysByCriteria(c => c.user_platform_id == user_platform_id).ToList();
        }

        public commidity FindCommidity(string id)
        {
            commidity com;
            DaoFactory.CreateCommidityDao(RepositoryType.SQLITE).TryGetCommidity(c => c.id == id, out com);
            // The TryGet success flag is discarded; the caller gets the out value as is.
            return com;
        }

        public IEnumerable<commidity_book> FindAllCommidityBooks()
        {
            // The predicate is always true, so every book row is returned, with no user filter.
            return DaoFactory.CreateCommidityBookDao(RepositoryType.SQLITE).GetCommidityBooksByCriteria(b => true).ToList();
        }

        /// <summary>
        /// 教材、多媒体书、教辅的书籍信息（与商品同id）
        /// </summary>
        public commidity_book FindCommidityEx(commidity com)
        {
            commidity_book book;
            // com is dereferenced inside the predicate, so a null com throws
            // NullReferenceException when the query runs.
            DaoFactory.CreateCommidityBookDao(RepositoryType.SQLITE).TryGetCommidityBook(b => b.id == com.id, out book);
            return book;
        }

        /// <summary>
        /// 扩展资源的信息
        /// </summary>
        public commidity_res_treasure FindExcResource(string id)
        {
            commidity_res_treasure res;
            // Takes a bare id, unlike the lookups that receive the commodity.
            DaoFactory.CreateExcResourceDao(RepositoryType.SQLITE).TryGetExcResource(r => r.id == id, out res);
            return res;
        }

        /// <summary>
        /// 教学工程的信息
        /// </summary>
        public teach_project FindTeach_project(commidity com)
        {
            teach_project prj;
            DaoFactory.CreateTeachProjectDao(RepositoryType.SQLITE).TryGetProject(p => p.id == com.id, out prj);
            return prj;
        }
    }
}
