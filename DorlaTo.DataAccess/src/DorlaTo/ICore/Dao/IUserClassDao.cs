/*
 * Declares access to the app_class teaching-class table: a single or filtered read through
 * expression predicates, plus insert, update and delete, where one removal call clears every class
 * that shares a creator.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 教学班表(app_class)访问接口
    /// </summary>
    public interface IUserClassDao
    {
        bool TryGetUser(Expression<Func<app_class, bool>> predicate, out app_class user);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<app_class> GetUserClassByCriteria(Expression<Func<app_class, bool>> predicate);

        void AddUserClass(app_class user);

        /// <summary>
        /// 删除与 user 同一创建人的全部教学班
        /// </summary>
        void RemoveUserClass(app_class user);

        /// <summary>
        /// 新增教学班，ID由数据库生成
        /// </summary>
        void AddUserClassSql(app_class user);

        /// <summary>
        /// Pick this or RemoveUserClass with care, since RemoveUserClass is documented to clear
        /// every class of the same creator.
        /// </summary>
        void DeleteUserClass(app_class user);

        void UpdateUserClass(app_class user);
    }
}
