using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 基于Dapper的本地数据库访问
    /// </summary>
    public interface IStartDapper
    {
        /// <summary>
        /// 新增用户
        /// </summary>
        void AddUser(app_user user);

        /// <summary>
        /// 删除用户
        /// </summary>
        void DeleteUser(app_user user);

        /// <summary>
        /// 修改用户
        /// </summary>
        void UpdateUser(app_user user);

        /// <summary>
        /// 按条件过滤用户，条件为 null 时返回全部用户
        /// </summary>
        IEnumerable<app_user> GetUsersByCriteria(Expression<Func<app_user, bool>> predicate);
    }
}
