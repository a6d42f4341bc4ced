using DorlaTo.DataAccess.AdoDotNet;
using DorlaTo.ICore.Dao;

namespace DorlaTo.DataAccess
{
    /// <summary>
    /// 数据访问对象工厂
    /// </summary>
    public static class DaoFactory
    {
        /// <summary>
        /// 创建用户表访问对象（本地SQLite数据库）
        /// </summary>
        public static IUserDao CreateUserDao()
        {
            return new UserAdoRespository();
        }

        /// <summary>
        /// 创建用户配置表访问对象。用户配置只有本地SQLite数据库(ADO.NET)的实现，各种类型都用它
        /// </summary>
        public static IUserConfigDao CreateUserConfigDao(RepositoryType type)
        {
            return new UserConfigAdoRespository();
        }
    }
}
