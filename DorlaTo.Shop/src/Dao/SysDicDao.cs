using System.Collections.Generic;
using DorlaTo.Model.Database;

namespace DorlaTo.Shop.Dao
{
    /// <summary>
    /// 字典Dao
    /// </summary>
    public class SysDicDao
    {
        /// <summary>
        /// 根据父ID获取字典数据
        /// </summary>
        /// <param name="parentIds">父ID</param>
        /// <returns>字典集合</returns>
        public List<sys_dic> GetDicByParentId(List<long> parentIds)
        {
            // A new, non-null empty list is returned on every call, whatever parentIds holds, even
            // null.
            return new List<sys_dic>();
        }
    }
}
