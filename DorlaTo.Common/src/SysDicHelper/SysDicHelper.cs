/*
 * Looks up sys_dic entries in the local store through a DAO from DaoFactory, creating a DAO and
 * running a fresh query on every call; misses return an empty string or -1 rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;

namespace DorlaTo.Common.SysDicHelper
{
    /// <summary>
    /// 本地数据字典（sys_dic，登录后从服务器同步）的查找
    /// </summary>
    public static class SysDicHelper
    {
        /// <summary>
        /// 字典项的名称，没有时为空串
        /// </summary>
        public static string MapId2Name(int id)
        {
            // Only the first match is used, so with duplicate ids the order the query returns
            // decides the name.
            var dic = DaoFactory.CreateSysdicDao(RepositoryType.Local).GetSysdicsByCriteria(d => d.id == id).FirstOrDefault();
            return dic == null ? "" : dic.dic_name;
        }

        /// <summary>
        /// 多媒体书这一商品类型的名称
        /// </summary>
        public static string GetMbookDicName()
        {
            return MapId2Name((int)commidityType.multimediaBook);
        }

        /// <summary>
        /// 按名称找字典项id，没有时为-1
        /// </summary>
        public static long GetSysDicID(string name)
        {
            // With several entries of the same name, the first one the query returns wins.
            var dic = DaoFactory.CreateSysdicDao(RepositoryType.Local).GetSysdicsByCriteria(d => d.dic_name == name).FirstOrDefault();
            return dic == null ? -1 : dic.id;
        }

        /// <summary>
        /// 下一级字典项，按dic_orderby排序
        /// </summary>
        public static List<sys_dic> GetChild(long id)
        {
            // An id with no children gives an empty list, not null.
            return DaoFactory.CreateSysdicDao(RepositoryType.Local).GetSysdicsByCriteria(d => d.parent_id == id).OrderBy(d => d.dic_orderby).ToList();
        }
    }
}
