using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 系统字典表(sys_dic)访问接口
    /// </summary>
    public interface ISysdicDao
    {
        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<sys_dic> GetSysdicsByCriteria(Expression<Func<sys_dic, bool>> predicate);

        /// <summary>
        /// 写入同步来的字典：同ID的行被替换
        /// </summary>
        void AddSys_dics(IList<sys_dic> dics);
    }
}
