/*
 * Reads and writes the app_user table through Dapper over one long-lived SQLite connection. That
 * connection is opened on first use and shared by all calls. Each database call runs under
 * _locked, so calls from several threads take turns on the connection. The column list comes from
 * app_user's properties once per process, and the insert and update SQL are built from it. Dispose
 * closes the connection; any later call opens a fresh one through ConnFactory.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using DorlaTo.DataAccess.DBHlper;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.Dapper
{
    /// <summary>
    /// 用Dapper访问本地数据库，持有一个打开的连接，Dispose时关闭。
    /// </summary>
    public class StartDapper : IStartDapper, IDisposable
    {
        private readonly object _locked = new object();
        /// <summary>
        /// This stays null until the first use and again after Dispose. Only read it through
        /// Connection while holding _locked.
        /// </summary>
        private SQLiteConnection _connection;

        /// <summary>
        /// app_user 对应数据库列的属性（没有 NotMapped 标记的可读写属性）
        /// </summary>
        private static readonly string[] _userColumns = typeof(app_user).GetProperties()
            .Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(NotMappedAttribute), true))
            .Select(p => p.Name)
            .ToArray();

        private SQLiteConnection Connection
        {
            get
            {
                // The check is not locked itself. It relies on every caller already holding
                // _locked.
                if (_connection == null)
                {
                    _connection = ConnFactory.CreateConnection();
                }
                return _connection;
            }
        }

        public void AddUser(app_user user)
        {
            // For columns id and name this gives "insert into app_user (id,name) values
            // (@id,@name);". Dapper fills each @name from the property of user with the same name.
            string sql = string.Format("insert into app_user ({0}) values ({1});",
                string.Join(",", _userColumns), string.Join(",", _userColumns.Select(c => "@" + c)));
            lock (_locked)
            {
                Connection.Execute(sql, user);
            }
        }

        public void DeleteUser(app_user user)
        {
            lock (_locked)
            {
                // Only the id is sent as a parameter, so the other fields of user are not used.
                Connection.Execute("delete from app_user where id=@id;", new { user.id });
            }
        }

        public void UpdateUser(app_user user)
        {
            // The id is left out of the SET list and used only in the WHERE clause. For id and
            // name this gives "update app_user set name=@name where id=@id;".
            string sql = string.Format("update app_user set {0} where id=@id;",
                string.Join(",", _userColumns.Where(c => c != "id").Select(c => c + "=@" + c)));
            lock (_locked)
            {
                Connection.Execute(sql, user);
            }
        }

        /// <summary>
        /// 读出全部用户后在内存中按条件过滤
        /// </summary>
        public IEnumerable<app_user> GetUsersByCriteria(Expression<Func<app_user, bool>> predicate)
        {
            List<app_user> users;
            lock (_locked)
            {
                // The table is read in full under the lock. Filtering happens on the local list
                // after the lock is released, so it does not block other database calls.
                users = Connection.Query<app_user>("select * from app_user;").ToList();
            }
            if (predicate == null)
                return users;
            // The expression is compiled on every call. ToList returns a separate list, so the
            // caller never enumerates the filter lazily.
            return users.Where(predicate.Compile()).ToList();
        }

        public void Dispose()
        {
            lock (_locked)
            {
                if (_connection != null)
                {
                    _connection.Dispose();
                    // Setting the field back to null lets the Connection getter reopen later
                    // instead of using a disposed connection.
                    _connection = null;
                }
            }
        }
    }
}
