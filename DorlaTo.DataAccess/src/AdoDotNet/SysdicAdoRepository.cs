/*
 * Gives access to the sys_dic table, using the inherited AdoRepository operations. Reads either
 * return every row or filter by a predicate. A batch write deletes rows before adding them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 系统字典访问
    /// </summary>
    public class SysdicAdoRepository : AdoRepository<sys_dic>, ISysdicDao
    {
        public IEnumerable<sys_dic> GetSysdicsByCriteria(Expression<Func<sys_dic, bool>> predicate)
        {
            if (predicate == null)
            {
                return Fetch();
            }
            return Find(predicate);
        }

        /// <summary>
        /// 先删除同ID的行再写入，所以再次同步的字典替换旧行
        /// </summary>
        public void AddSys_dics(IList<sys_dic> dics)
        {
            // The list is copied to an array once, so the delete and the add below work on the
            // same snapshot of rows.
            sys_dic[] rows = dics.ToArray();
            // An empty batch returns early, so DeleteMulti and AddMulti never run with no rows.
            if (rows.Length == 0)
            {
                return;
            }
            DeleteMulti(rows);
            AddMulti(rows);
        }
    }
}
