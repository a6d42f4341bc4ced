/*
 * Reads and writes app_class rows, the teaching classes, partly through the base AdoRepository and
 * partly through hand-built SQL. The SQL methods pass every value through Escape, which doubles
 * single quotes, before placing it inside quoted literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 教学班访问
    /// </summary>
    public class UserClassAdoRespository : AdoRepository<app_class>, IUserClassDao
    {
        /// <summary>
        /// 检测教学班
        /// </summary>
        public bool TryGetUser(Expression<Func<app_class, bool>> predicate, out app_class user)
        {
            // Returns the first matching class only. A null predicate means all classes, and no
            // match leaves the out value null.
            IEnumerable<app_class> users = GetUserClassByCriteria(predicate);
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
        public IEnumerable<app_class> GetUserClassByCriteria(System.Linq.Expressions.Expression<Func<app_class, bool>> predicate)
        {
            if (predicate == null)
                return Fetch();
            else
                return Find(predicate);
        }

        /// <summary>
        /// 新增教学班
        /// </summary>
        public void AddUserClass(app_class user)
        {
            Add(user);
        }

        /// <summary>
        /// 删除教学班
        /// </summary>
        public void RemoveUserClass(app_class user)
        {
            // Deletes every class sharing the passed object's s_create_id, not only this one; its
            // id plays no part.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete  from app_class where s_create_id='{0}' ",
                Escape(user.s_create_id));
            this.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// 针对sql
        /// </summary>
        public void AddUserClassSql(app_class user)
        {
            StringBuilder strSql = new StringBuilder();
            // Only class_name, class_num and s_create_id are inserted; the id column is not
            // written. A null value comes back from Escape as null, which AppendFormat renders as
            // empty, so it is stored as ''.
            strSql.AppendFormat("insert into app_class('class_name','class_num','s_create_id') values('{0}','{1}','{2}')",
                Escape(user.class_name),
                Escape(user.class_num),
                Escape(user.s_create_id));
            this.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// 删除教学班
        /// </summary>
        public void DeleteUserClass(app_class user)
        {
            // Unlike RemoveUserClass, this matches on id and removes one class record.
            Delete(userItem => userItem.id == user.id);
        }


        /// <summary>
        /// 修改数据
        /// </summary>
        public void UpdateUserClass(app_class user)
        {
            Update(user);
        }

        /// <summary>
        /// Takes any object and uses its ToString text, so Li's class becomes Li''s class; null
        /// stays null.
        /// </summary>
        private static string Escape(object value)
        {
            if (value == null)
                return null;
            return value.ToString().Replace("'", "''");
        }
    }
}
