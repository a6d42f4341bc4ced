/*
 * Generic repository that maps a class T onto a SQLite table named after that class. It opens a
 * fresh connection from ConnFactory for every call and disposes it before returning. Reads build a
 * "select * from" statement, turn a LINQ predicate into a where clause through ConditionBuilder,
 * splice the arguments in with string.Format and map the rows to T with ToObjects. Writes use the
 * InsertObject and UpdateObject extensions or hand-built DELETE text. Every mapping call passes
 * the excluded-column list that the constructor builds once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;
using LightDataAccess;
using LinqKit.Core;
using log4net;
using DorlaTo.Common.FastReflectionLib;
using DorlaTo.DataAccess.DBHlper;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// T must be a reference type. No connection is kept between calls; each method creates, uses
    /// and disposes its own.
    /// </summary>
    public class AdoRepository<T> : DorlaTo.ICore.Dao.IRepository<T>,IDisposable where T : class
    {
        private ILog _logger=null;

        public AdoRepository()
        {
            // All repository logging goes to the logger named "dao", including the debug output of
            // each SQL statement.
            _logger = LogManager.GetLogger("dao");
            try
            {
                // An exception while reading attributes is only logged, so the instance is still
                // created. In that case _ignoreColumns holds only the names gathered before the
                // exception.
                GenerateIgnoreColumns();
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("创建AdoFactory失败!-{0}",ex);
            }
        }

        /// <summary>
        ///强制性的属性
        /// </summary>
        protected ObjectsChangeTracker _tracker = null;

        /// <summary>
        /// 忽略的列
        /// </summary>
        protected IList<string> _ignoreColumns;
        /// <summary>
        /// 创建一个连接
        /// </summary>
        /// <returns>创建好的连接对象</returns>
        protected SQLiteConnection CreateConnection()
        {
            try
            {
                // ConnFactory decides how the connection is created and opened; any exception it
                // raises is logged here and not passed on.
                return ConnFactory.CreateConnection();
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Ado打开数据库连接失败-{0}", ex);
            }
            // Returns null when ConnFactory threw, so the original exception is visible only in
            // the log.
            return null;
        }

        #region 私有方法
        /// <summary>
        /// 生成忽略的数据列集合
        /// </summary>
        private void GenerateIgnoreColumns()
        {
            //生成忽略的属性集合
            _ignoreColumns = new List<string>();
            // GetProperties and GetFields with no binding flags return only public members, so a
            // NotMappedAttribute on a non-public member has no effect.
            var properties = typeof(T).GetProperties();
            foreach (var item in properties)
            {
                // inherit: true makes an attribute declared on a base-class member count as well.
                if (item.GetCustomAttributes(typeof(DorlaTo.Model.Database.NotMappedAttribute), true).Count() > 0)
                {
                    _ignoreColumns.Add(item.Name);
                }
            }
            var fields = typeof(T).GetFields();
            foreach (var item in fields)
            {
                if (item.GetCustomAttributes(typeof(DorlaTo.Model.Database.NotMappedAttribute), true).Count() > 0)
                {
                    _ignoreColumns.Add(item.Name);
                }
            }
            // These two names are excluded whatever attributes T has, unless DefaultExcludeFields
            // is overridden.
            _ignoreColumns.Add("EntityState");
            _ignoreColumns.Add("EntityKey");
        }
        #endregion

        #region DorlaTo.ICore.Dao.IQueryBatcher<T> 成员
        /// <summary>
        ///  查询数据集合
        /// </summary>
        /// <returns>查询的结果</returns>
        public IQueryable<T> Fetch()
        {
            // The whole table is read into an array first, so any Where or OrderBy applied to the
            // result runs in memory. AsExpandable lets LinqKit expand predicates that use Invoke.
            return GetAll().AsQueryable().AsExpandable();
        }

        public IEnumerable<T> GetAll()
        {
            // An empty where string with no arguments gives "select * from <table> ;" with no
            // filter.
            return ExceuteSelectSql(DefaultSelectSql("", null));
        }

        /// <summary>
        /// 读取数据集
        /// </summary>
        /// <param name="sql">查询的sql语句</param>
        /// <returns>简单类型</returns>
        public IDataReader ExceuteReaderSql<Enitiy>(string sql)
        {
            // The connection is not disposed here. CommandBehavior.CloseConnection ties its
            // lifetime to the returned reader, so the caller must dispose the reader to close the
            // connection.
            SQLiteConnection conn = CreateConnection();

            using (SQLiteCommand command = new SQLiteCommand())
            {
                command.Connection = conn;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = sql;
                command.Prepare();
                if (_logger.IsDebugEnabled) _logger.Debug(sql);
                try
                {
                    return command.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Ado执行Sql错误!-{0}", sql);
                    throw ex;
                }
            }
        }

        public IEnumerable<T> ExceuteSelectSql(string sql)
        {
            using (var conn = CreateConnection())
            using (SQLiteCommand command = new SQLiteCommand())
            {
                command.Connection = conn;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = sql;
                command.Prepare();
                if (_logger.IsDebugEnabled) _logger.Debug(sql);
                try
                {
                    using (SQLiteDataReader reader = command.ExecuteReader()){
                        // ToArray reads and maps every row while the reader and connection are
                        // still open. A lazy sequence returned instead would be enumerated only
                        // after both had been disposed.
                        return reader.ToObjects<T>("select", DefaultExcludeFields(), _tracker).ToArray();
                    }
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Ado执行Sql错误!-{0}", sql);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 创建默认查询语句
        /// </summary>
        /// <param name="whereString">查询条件</param>
        /// <param name="args">查询参数</param>
        /// <returns>sql查询语句</returns>
        protected virtual string DefaultSelectSql(string whereString, object[] args)
        {
            /*
             * 处理 参数为 null 的情况
             */
            string sql = string.Format(@"select * from {0} {1};",DefaultTableName(), whereString);
            // With null args the where string is returned unformatted, so braces in it are never
            // treated as placeholders.
            if (args == null) return sql;
            for (int i = 0; i < args.Length; i++)
            {
                // Example: for "where name = {0}" with args[0] null, " = {0}" becomes " is null ",
                // giving "select * from Item where name is null ;". An equality test against NULL
                // would match no row.
                if (args[i] == null)
                {
                    sql = sql.Replace(" = {" + i + "}", " is null ");
                }
            }
            // Non-null arguments are inserted into the placeholders as their ToString text. Then
            // every three-character sequence '+' (quote, plus, quote) is removed from the finished
            // statement.
            sql = string.Format(sql, args).Replace("'+'","");
            return sql;
        }
        /// <summary>
        /// 默认的表名称
        /// </summary>
        /// <returns></returns>
        protected virtual string DefaultTableName()
        {
            // The table name is the CLR class name exactly; override this method to map T to a
            // differently named table.
            return typeof(T).Name;
        }
        /// <summary>
        /// 默认对象需要排除的字段
        /// </summary>
        /// <returns></returns>
        protected virtual string[] DefaultExcludeFields()
        {
            // ToArray returns a new copy on each call, so callers cannot change _ignoreColumns
            // through it.
            return _ignoreColumns.ToArray();
        }
        /// <summary>
        /// 默认的对象需要包含的字段
        /// </summary>
        /// <returns></returns>
        protected virtual string[] DefaultIncludeFields()
        {
            // Insert and update calls pass null as the include list by default.
            return null;
        }

        /// <summary>
        /// 按条件查询集合
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>查询结果</returns>
        public IEnumerable<T> Find(Expression<Func<T, bool>> predicate)
        {
            object[] args;
            // GenerateWhereCriteria fills args, and DefaultSelectSql then uses it, so the two
            // calls must run in this order.
            return ExceuteSelectSql(DefaultSelectSql(GenerateWhereCriteria(predicate, out args), args));
        }
        
        private string GenerateWhereCriteria(Expression<Func<T, bool>> predicate, out object[] args){
            var builder = new CoolCode.Data.Linq.ConditionBuilder();
            // Only the predicate body is walked; the builder's Condition text and Arguments array
            // are read after Build.
            builder.Build(predicate.Body);
            args = builder.Arguments;
            var whereString = builder.Condition;
            // The "where " prefix is added only here, so an empty condition leaves
            // DefaultSelectSql and DefaultDeleteSql with an unfiltered statement.
            if (!string.IsNullOrEmpty(whereString)) whereString = "where " + whereString;
            return whereString;
        }

        /// <summary>
        ///按条件查询单一项
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>查询结果</returns>
        public T Single(Expression<Func<T, bool>> predicate)
        {
            // Loads every matching row and returns the first one; throws InvalidOperationException
            // when nothing matches.
            return Find(predicate).First();
        }

        /// <summary>
        /// 按条件查询单一项
        /// </summary>
        /// <param name="predicate">查询条件</param>
        /// <returns>查询结果</returns>
        public T First(Expression<Func<T, bool>> predicate)
        {
            // Same behaviour as Single: the full matching set is loaded before the first row is
            // taken.
            return Find(predicate).First();
        }
        /// <summary>
        /// 添加单一实体
        /// </summary>
        /// <param name="entity">待添加的实体</param>
        public void Add(T entity)
        {
            using (SQLiteConnection conn = CreateConnection())
            try
            {
                conn.InsertObject(entity, DefaultTableName(), DbSettings.MySQL, DefaultIncludeFields(), DefaultExcludeFields());
            }
            catch (Exception ex)
            {
                // Only the exception message is logged before the exception is rethrown to the
                // caller.
                _logger.ErrorFormat("Add失败:{0}", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 多实体添加
        /// </summary>
        /// <param name="entities">实体队列</param>
        public void AddMulti(T[] entities)
        {
            // The loop commits only when scope.Complete is reached. An exception skips Complete,
            // and disposing the scope then aborts the ambient transaction.
            using (TransactionScope scope = new TransactionScope())
            {
                using (SQLiteConnection conn = CreateConnection())
                {
                    try
                    {
                        foreach (var entity in entities)
                        {
                            // The include and exclude lists are rebuilt for every entity. An empty
                            // array runs no insert but still completes the scope.
                            conn.InsertObject(entity, DefaultTableName(), DbSettings.MySQL, DefaultIncludeFields(), DefaultExcludeFields());
                        }
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorFormat("AddMulti失败:{0}", ex.Message);
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// 多实体添加(处理异常信息)
        /// </summary>
        /// <param name="entities">实体队列</param>
        public void AddMultiSafe(T[] entities)
        {
            // Same loop as AddMulti, but the scope timeout is 60 minutes (TimeSpan takes hours,
            // minutes, seconds).
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required,new TimeSpan(0,60,0)))
            {
                using (SQLiteConnection conn = CreateConnection())
                {
                    try
                    {
                        foreach (var entity in entities)
                        {
                            conn.InsertObject(entity, DefaultTableName(), DbSettings.MySQL, DefaultIncludeFields(), DefaultExcludeFields());
                        }
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so callers see no failure.
                        // Complete was not reached, so the scope is disposed without committing.
                        _logger.ErrorFormat("AddMultiSafe失败:{0}", ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// 更新单一实体
        /// </summary>
        /// <param name="entity">实体</param>
        public void Update(T entity)
        {
            using (var conn = CreateConnection())
            
            try
            {
                // GetPID supplies the key columns that locate the row, and _tracker is passed
                // through to UpdateObject unchanged.
                conn.UpdateObject(entity, DefaultTableName(), GetPID(), DefaultIncludeFields(), DefaultExcludeFields(), _tracker, DbSettings.MSSQL);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Update失败:{0}", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 更新多实体
        /// </summary>
        /// <param name="entities">实体集合</param>
        public void UpdateMulti(T[] entities)
        {
            // All updates share one scope and one connection. They commit only if every entity
            // updates without an exception.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required,new TimeSpan(0,60,0)))
            {
                using (SQLiteConnection conn = CreateConnection())
                {
                    try
                    {
                        foreach (var entity in entities)
                        {
                            conn.UpdateObject(entity, DefaultTableName(), GetPID(), DefaultIncludeFields(), DefaultExcludeFields(), _tracker, DbSettings.MSSQL);
                        }
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorFormat("UpdateMulti失败:{0}", ex.Message);
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// 更新多实体(处理异常信息)
        /// </summary>
        /// <param name="entities">实体集合</param>
        public void UpdateMultiSafe(T[] entities)
        {
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 60, 0)))
            {
                using (SQLiteConnection conn = CreateConnection())
                {
                    try
                    {
                        foreach (var entity in entities)
                        {
                            conn.UpdateObject(entity, DefaultTableName(), GetPID(), DefaultIncludeFields(), DefaultExcludeFields(), _tracker, DbSettings.MSSQL);
                        }
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed as in AddMultiSafe; the scope is left incomplete.
                        _logger.ErrorFormat("UpdateMultiSafe失败:{0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 获取P实体标示
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetPID()
        {
            // Key columns used by Update and the UpdateMulti methods; the default is the single
            // column "id". DefaultPIDCriteria reads the id property on its own and does not
            // consult this list.
            return new[] { "id" };
        }

        /// <summary>
        /// SQL语句批量插入
        /// </summary>
        /// <param name="sqllist">SQL语句集合</param>
        /// <returns>大于0成功</returns>
        public int BatchInsert(List<string> sqllist)
        {
            int result = 0;
            // All statements run on one connection inside one SQLiteTransaction, so they are
            // committed together or not at all.
            using (var connection = CreateConnection())
            using (var command = new SQLiteCommand())
            {
                command.Connection = connection;
                using (SQLiteTransaction trans = connection.BeginTransaction())
                {
                    command.Transaction = trans;
                    try
                    {
                        foreach (var m in sqllist)
                        {
                            command.CommandText = m;
                            // result is overwritten on each pass, so only the count of the last
                            // statement is returned. For example, three single-row inserts return
                            // 1, and an empty list returns 0 after committing an empty
                            // transaction.
                            result = command.ExecuteNonQuery();
                        }
                        trans.Commit();

                    }
                    catch (SQLiteException ex)
                    {
                        trans.Rollback();
                        // The rethrown exception is a plain Exception that carries only the
                        // message text, so callers cannot catch a SQLiteException from this
                        // method.
                        throw new Exception(ex.Message);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 执行简单查询并返回首项
        /// </summary>
        /// <param name="sql">查询的sql语句</param>
        /// <returns>简单类型</returns>
        public object ExecuteScalar(string sql)
        {
            object result = null;
            using (SQLiteConnection conn = CreateConnection())
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = conn;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = sql;
                    command.Prepare();
                    // ExecuteScalar returns the first column of the first row, or null when no row
                    // comes back.
                    result = command.ExecuteScalar();
                }
                string tmp = "";
                // Log text is capped: a statement longer than 200 characters is logged as its
                // first 199. For example, a 250-character statement logs 199 characters, and one
                // of 200 or fewer is logged whole.
                if (sql.Length > 200)
                {
                    tmp = sql.Remove(199);
                }
                else
                {
                    tmp = sql;
                }
                // The debug log is written only after execution succeeds, so a failing statement
                // appears only in the error log.
                if (_logger.IsDebugEnabled) _logger.Debug(tmp);

            }
            catch (Exception ex)
            {
                ////截取字符串
                String tmp = "";
                if (sql.Length > 200)
                {
                    tmp = sql.Remove(199);
                }
                else
                {
                    tmp = sql;
                }
                _logger.ErrorFormat("执行Sql错误-{0}", tmp);
                throw ex;
            }
            return result;

        }
        /// <summary>
        /// 执行带参数的sql语句
        /// </summary>
        /// <param name="sql">待执行的sql语句</param>
        /// <param name="parameters">sql语句中的参数</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql, IEnumerable<SQLiteParameter> parameters)
        {
            using (SQLiteConnection conn = CreateConnection())
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                // parameters must not be null. ToArray enumerates it once, so a lazily built
                // sequence is materialized before the command runs.
                command.Parameters.AddRange(parameters.ToArray());
                try
                {
                    if (_logger.IsDebugEnabled) _logger.Debug(sql.Length > 200 ? sql.Remove(199) : sql);
                    // Returns the number of rows affected by the statement.
                    return command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("执行Sql错误-{0}", sql.Length > 200 ? sql.Remove(199) : sql);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// 执行简单sql语句
        /// </summary>
        /// <param name="sql">待执行的sql语句</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql)
        {
            int result = 0;
            using (SQLiteConnection conn = CreateConnection())
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = conn;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = sql;
                    command.Prepare();
                    // The text runs as written and takes no parameters.
                    result = command.ExecuteNonQuery();
                }
                string tmp = "";
                if (sql.Length > 200)
                {
                    tmp = sql.Remove(199);
                }
                else
                {
                    tmp = sql;
                }
                if (_logger.IsDebugEnabled) _logger.Debug(tmp);
            }
            catch (Exception ex)
            {
                ////截取字符串
                String tmp = "";
                if (sql.Length > 200)
                {
                    tmp = sql.Remove(199);
                }
                else
                {
                    tmp = sql;
                }
                _logger.ErrorFormat("执行Sql错误-{0}", tmp);
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// 删除单一实体
        /// </summary>
        /// <param name="entity"></param>
        public void Delete(T entity)
        {
            try
            {
                // The condition comes from the entity's id property. Passing null args makes
                // DefaultDeleteSql use the where text without formatting.
                string sql = DefaultDeleteSql(DefaultPIDCriteria(entity), null);
                ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Delete失败:{0}", ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// 删除多实体(异常时回滚)
        /// </summary>
        /// <param name="entities">实体集合</param>
        public void DeleteMulti(T[] entities)
        {
            try
            {
                string sql = string.Empty;
                // Builds one DELETE per entity into a single script that one ExecuteNonQuery call
                // runs. For example, two entities give "DELETE FROM Item where id='1';DELETE FROM
                // Item where id='2';".
                foreach (var entity in entities)
                {
                    sql += DefaultDeleteSql(DefaultPIDCriteria(entity), null);
                }
                ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("DeleteMulti失败:{0}", ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// 删除多实体(异常抑制,并且插入日志中)
        /// </summary>
        /// <param name="entities">实体集合</param>
        public void DeleteMultiSafe(T[] entities)
        {
            try
            {
                string sql = string.Empty;
                foreach (var entity in entities)
                {
                    sql += DefaultDeleteSql(DefaultPIDCriteria(entity), null);
                }
                ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers are not told that the deletion
                // failed.
                _logger.ErrorFormat("DeleteMultiSafe失败:{0}", ex.Message);
            }
        }
        /// <summary>
        /// 按条件删除
        /// </summary>
        /// <param name="predicate">删除条件</param>
        public void Delete(Expression<Func<T, bool>> predicate)
        {
            try
            {
                object[] args;
                // Here args come from the predicate, so null arguments become "is null" tests
                // inside DefaultDeleteSql.
                string sql = DefaultDeleteSql(GenerateWhereCriteria(predicate, out args), args);
                ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Delete失败:{0}", ex.Message);
                throw ex;
            }
        }
        protected virtual string DefaultDeleteSql(string whereString, object[] args)
        {
            // Null arguments are handled as in DefaultSelectSql, but the '+' removal is not
            // applied to delete text.
            string sql = string.Format(@"DELETE FROM {0} {1};", DefaultTableName(), whereString);
            if (args == null) return sql;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null)
                {
                    sql = sql.Replace(" = {" + i + "}", " is null ");
                }
            }
            return string.Format(sql, args);
        }
        protected virtual string DefaultPIDCriteria(T entity)
        {
            // The id value is read by reflection, converted to text and has each single quote
            // doubled before it is quoted. For example, an id of O'B becomes where id='O''B'.
            return string.Format("where id='{0}'", Convert.ToString(typeof(T).GetProperty("id").FastGetValue(entity)).Replace("'", "''"));
        }
        #endregion

        #region DorlaTo.ICore.Dao.IRepository<T> 成员

        public void Attach(T entity)
        {
            throw new NotImplementedException();
        }

        public void Detach(T entity)
        {
            throw new NotImplementedException();
        }

        public void SaveChanges()
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Only drops references, because no connection is held between calls. Any later call fails
        /// on the nulled logger or column list.
        /// </summary>
        public void Dispose()
        {
            _tracker = null;
            _ignoreColumns = null;
            _logger = null;
        }
    }
}
