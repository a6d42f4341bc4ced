/*
 * Builds the SqlitDBEntities context on a connection wrapped by EFTracingProvider. The
 * parameterless constructor also logs every command's SQL text to the DAO logger at debug level.
 * The string constructor wraps the connection but attaches no logging handler.
 */
using System;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.Objects;
using EFTracingProvider;
using EFProviderWrapperToolkit;
using log4net;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 数据库提供程序实体。可用来初始化数据库访问提供程序，由系统自动调用，调用一次即可。
    /// </summary>
    public class ExtendedSqlitDBEntities : SqlitDBEntities
    {
        #region class data
        /// <summary>
        /// 静态constructor构造函数开始之前查询的时候就会被调用
        /// </summary>
        static ExtendedSqlitDBEntities()
        {
            // The static constructor runs once, before the first instance is created, so the
            // tracing provider is registered before any constructor asks for the wrapped
            // connection.
            EFTracingProviderConfiguration.RegisterProvider();
            logger = LogManager.GetLogger("DAO");
        }

        /// <summary>
        /// This logger is shared by every instance and receives the SQL text of each command.
        /// </summary>
        private static ILog logger;
        #endregion

        #region constructors

        /// <summary>
        /// 构造函数，初始化上下文
        /// </summary>
        public ExtendedSqlitDBEntities()
            : this("name=SqlitDBEntities")
        {
            (this as ObjectContext).UnwrapConnection<EFTracingConnection>().CommandExecuting
                += (s, e) => { logger.Debug(Environment.NewLine + e.ToTraceString().TrimEnd()); };
        }

        /// <summary>
        /// 构造函数，初始化上下文
        /// </summary>
        /// <param name="connectionString">连接的字符串</param>
        public ExtendedSqlitDBEntities(string connectionString)
            : base(EntityConnectionWrapperUtils.CreateEntityConnectionWithWrappers(connectionString, "EFTracingProvider"))
        {
        }
        #endregion
    }
}
