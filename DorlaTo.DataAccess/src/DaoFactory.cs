/*
 * Creates data access objects for each table. Every method returns a new ADO repository instance.
 * The RepositoryType argument is accepted for the callers' sake but never read, so any value gives
 * the same class.
 */
using DorlaTo.DataAccess.AdoDotNet;
using DorlaTo.ICore.Dao;

namespace DorlaTo.DataAccess
{
    /// <summary>
    /// 数据访问对象工厂。所有表都只有本地SQLite数据库(ADO.NET)的实现，
    /// 所以各种 RepositoryType 得到的都是同一种访问对象。
    /// </summary>
    public static class DaoFactory
    {
        /// <summary>
        /// 创建用户表访问对象（本地SQLite数据库）
        /// </summary>
        public static IUserDao CreateUserDao()
        {
            // This method has no type parameter, unlike most of the others, so callers use a
            // different call shape for users.
            return new UserAdoRespository();
        }

        /// <summary>
        /// 创建用户配置表访问对象。用户配置只有本地SQLite数据库(ADO.NET)的实现，各种类型都用它
        /// </summary>
        public static IUserConfigDao CreateUserConfigDao(RepositoryType type)
        {
            // The type argument is not read, so Database, ADO or any other value returns a new
            // UserConfigAdoRespository.
            return new UserConfigAdoRespository();
        }

        /// <summary>
        /// 书签
        /// </summary>
        public static IBookmarkDao CreateBookmarkDao(RepositoryType type)
        {
            return new BookmarkAdoRepository();
        }

        /// <summary>
        /// 商城浏览记录
        /// </summary>
        public static IBrowserhistoryDao CreateBrowserhistoryDao()
        {
            // Takes no RepositoryType, like CreateUserDao. The returned class is
            // BrowserhistoryrAdoRepository, spelled as it stands.
            return new BrowserhistoryrAdoRepository();
        }

        /// <summary>
        /// 商品
        /// </summary>
        public static ICommidityDao CreateCommidityDao(RepositoryType type)
        {
            return new CommidityAdoRepository();
        }

        /// <summary>
        /// 图书扩展表
        /// </summary>
        public static ICommidityBookDao CreateCommidityBookDao(RepositoryType type)
        {
            return new CommidityBookAdoRepository();
        }

        /// <summary>
        /// 特色资源扩展表
        /// </summary>
        public static IExcResourceDao CreateExcResourceDao(RepositoryType type)
        {
            // Returns the ExcResourceAdoRepository, whose TryGetExcResource reads all rows when it
            // is given a null predicate.
            return new ExcResourceAdoRepository();
        }

        /// <summary>
        /// 资源
        /// </summary>
        public static IResourceDao CreateResourceDao(RepositoryType type)
        {
            return new ResourceAdoRepository();
        }

        /// <summary>
        /// 系统字典
        /// </summary>
        public static ISysdicDao CreateSysdicDao(RepositoryType type)
        {
            // Returns the SysdicAdoRepository, whose AddSys_dics deletes rows and then adds them
            // again.
            return new SysdicAdoRepository();
        }

        /// <summary>
        /// 教学班
        /// </summary>
        public static IUserClassDao CreateUserClassDao(RepositoryType type)
        {
            return new UserClassAdoRespository();
        }

        /// <summary>
        /// 填充
        /// </summary>
        public static IFillDao CreateFillDao(RepositoryType type)
        {
            // Returns the fill repository. Its batch SQL pattern is the delete-then-insert form
            // built by FillAdoRepositoryHelper.
            return new FillAdoRepository();
        }

        /// <summary>
        /// 教学工程
        /// </summary>
        public static ITeachProjectDao CreateTeachProjectDao(RepositoryType type)
        {
            return new TeachProjectAdoRepository();
        }

        /// <summary>
        /// 教学工程流程结点
        /// </summary>
        public static ITeachFlownodeDao CreateTeachFlownodeDao(RepositoryType type)
        {
            return new TeachFlownodeAdoRepository();
        }

        /// <summary>
        /// 教学工程页面
        /// </summary>
        public static ITeachPageDao CreateTeachPageDao(RepositoryType type)
        {
            return new TeachPageAdoRepository();
        }

        /// <summary>
        /// 教学对象属性
        /// </summary>
        public static ITeachObjectDao CreateTeachObjectDao(RepositoryType type)
        {
            // The returned class is TeachObjectPropertyDaoRepository, so the object is named
            // differently from the other "AdoRepository" classes.
            return new TeachObjectPropertyDaoRepository();
        }
    }
}
