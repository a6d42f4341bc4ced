/*
 * Removes a flow node's pages from the SQLite store, together with the background fills they
 * reference; the node row itself is not touched.
 */
using System.Linq;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// 教学页的删除
    /// </summary>
    public class PageDao
    {
        /// <summary>
        /// 删除环节下的页及其背景填充
        /// </summary>
        public void DeletByNode(teach_flow_node node)
        {
            string nodeId = node.id;
            var pageDao = DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE);
            // Built once with ToList, so the same page list drives both the fill deletions and the
            // page deletion that follows them.
            var pages = pageDao.GetPagesByCriteria(p => p.flow_node_id == nodeId).ToList();
            var fillDao = DaoFactory.CreateFillDao(RepositoryType.SQLITE);
            foreach (string fillId in pages.Select(p => p.back_fill_id).Where(id => id != null))
            {
                fill f;
                if (fillDao.TryGetFill(x => x.id == fillId, out f))
                {
                    fillDao.DeleteFill(f);
                }
            }
            pageDao.DeletPages(pages);
        }
    }
}
