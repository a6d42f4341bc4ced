using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 本地用户表(app_user)访问接口
    /// </summary>
    public interface IUserDao
    {
        /// <summary>
        /// 按条件取第一个用户，没有时 user 为 null 并返回 false
        /// </summary>
        bool TryGetUser(Expression<Func<app_user, bool>> predicate, out app_user user);

        /// <summary>
        /// 按条件过滤用户，条件为 null 时返回全部用户
        /// </summary>
        IEnumerable<app_user> GetUsersByCriteria(Expression<Func<app_user, bool>> predicate);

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
    }
}
