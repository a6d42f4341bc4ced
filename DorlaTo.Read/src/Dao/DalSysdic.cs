/*
 * Reads child dictionary items through the shared SysDicHelper, taking the parent id as text;
 * long.Parse throws for a null, non-numeric or out-of-range id.
 */
using System.Collections.Generic;
using DorlaTo.Model.Database;

namespace DorlaTo.Read.Dao
{
    /// <summary>
    /// 数据字典
    /// </summary>
    public static class DalSysdic
    {
        /// <summary>
        /// 某一字典项的下级项，按排序号排列（如"267"为资源的媒体类型）
        /// </summary>
        public static List<sys_dic> GetChild(string parentId)
        {
            return DorlaTo.Common.SysDicHelper.SysDicHelper.GetChild(long.Parse(parentId));
        }
    }
}
