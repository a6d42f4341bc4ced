/*
 * Reads and writes app_user rows through the base AdoRepository, with lookups by predicate that
 * return the first match. Adding or updating a user first clears auto_login on every stored user,
 * so the row written next is the only one whose auto_login setting remains as the caller set it.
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
    /// 用户访问
    /// </summary>
    public class UserAdoRespository : AdoRepository<app_user>, IUserDao
    {
        /// <summary>
        /// 检测用户
        /// </summary>
        public bool TryGetUser(Expression<Func<app_user, bool>> predicate, out app_user user)
        {
            // Returns only the first matching user. A null predicate matches all users, and no
            // match leaves user null.
            IEnumerable<app_user> users = GetUsersByCriteria(predicate);
            if (users.Count() != 0)
            {
                user = users.First();
                return true;
            }

            user = null;
            return false;
        }

        /// <summary>
        /// 按照条件过滤
        /// </summary>
        public IEnumerable<app_user> GetUsersByCriteria(System.Linq.Expressions.Expression<Func<app_user, bool>> predicate)
        {
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }

        /// <summary>
        /// 新增用户
        /// </summary>
        public void AddUser(app_user user)
        {
            // Clearing runs before the insert so the new user's own auto_login value is not
            // overwritten.
            UpdateAllAutoLogin();
            Add(user);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public void DeleteUser(app_user user)
        {
            Delete(userItem => userItem.id == user.id);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public void UpdateUser(app_user user)
        {
            UpdateAllAutoLogin();
            Update(user);
        }

        /// <summary>
        /// 更新用户自动登录，因为有一个为true就够了，所以批量更新
        /// </summary>
        private void UpdateAllAutoLogin()
        {
            // An empty table needs no clearing, so the update is skipped; otherwise one statement
            // sets auto_login to 0 for every row.
            if (Fetch().Count() == 0)
                return;
            string sql = "update app_user set auto_login=0;";
            this.ExecuteNonQuery(sql);
        }
    }
}
