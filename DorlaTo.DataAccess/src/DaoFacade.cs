/*
 * Is the single entry point that hands out data access objects. Most table objects come from
 * DaoFactory. The homework objects, DBTools and NetworkDao are built directly here. Every call
 * returns a new object, except CreateDapperDao, which always returns the same instance made when
 * the facade is created.
 */
using DorlaTo.DataAccess.AdoDotNet;
using DorlaTo.DataAccess.Dapper;
using DorlaTo.DataAccess.Network;
using DorlaTo.ICore;
using DorlaTo.ICore.Dao;

namespace DorlaTo.DataAccess
{
    /// <summary>
    /// 数据访问层入口（MyApp.Facade.DaoLayer()）：各表的访问对象都用本地SQLite数据库，
    /// Dapper 访问对象在进程中共用一个。
    /// </summary>
    public class DaoFacade
    {
        /// <summary>
        /// Built when the class is first used. With the private constructor below, Instance is the
        /// only way to get a facade.
        /// </summary>
        private static readonly DaoFacade _instance = new DaoFacade();
        /// <summary>
        /// Built once per facade and handed to every caller. Any state it holds is therefore shared
        /// by all users of CreateDapperDao.
        /// </summary>
        private readonly DapperDao _dapperDao = new DapperDao();

        public static DaoFacade Instance
        {
            get { return _instance; }
        }

        private DaoFacade()
        {
        }

        public IUserDao CreateUserDao()
        {
            return DaoFactory.CreateUserDao();
        }

        public IUserConfigDao CreateUserConfigDao()
        {
            // DaoFactory ignores the type argument, so Database and ADO both give the same ADO
            // object here.
            return DaoFactory.CreateUserConfigDao(RepositoryType.Database);
        }

        public ICommidityDao CreateCommidityDao()
        {
            return DaoFactory.CreateCommidityDao(RepositoryType.ADO);
        }

        public ICommidityBookDao CreateCommidityBookDao()
        {
            return DaoFactory.CreateCommidityBookDao(RepositoryType.ADO);
        }

        public IResourceDao CreateResourceDao()
        {
            return DaoFactory.CreateResourceDao(RepositoryType.ADO);
        }

        public IFillDao CreateFillDao()
        {
            return DaoFactory.CreateFillDao(RepositoryType.ADO);
        }

        public ITeachProjectDao CreateTeachProjectDao()
        {
            return DaoFactory.CreateTeachProjectDao(RepositoryType.ADO);
        }

        public ITeachFlownodeDao CreateTeachFlownodeDao()
        {
            return DaoFactory.CreateTeachFlownodeDao(RepositoryType.ADO);
        }

        public ITeachObjectDao CreateTeachObjectDao()
        {
            return DaoFactory.CreateTeachObjectDao(RepositoryType.ADO);
        }

        public IHomeworkDao CreateHomeworkDao()
        {
            // The homework objects are created here without going through DaoFactory, so changes
            // to the factory do not affect them.
            return new HomeworkAdoRespository();
        }

        public IHomeworkAnswerDao CreateHomeworkAnswerDao()
        {
            return new HomeworkAnswerAdoRespository();
        }

        public IHomeworkTopicDao CreateHomeworkTopicDao()
        {
            return new HomeworkTopicAdoRespository();
        }

        /// <summary>
        /// 主键生成工具
        /// </summary>
        public IDataBaseTools CreateDataBaseTools()
        {
            return new DBTools();
        }

        /// <summary>
        /// 共用的 Dapper 访问对象
        /// </summary>
        public IDapperDao CreateDapperDao()
        {
            return _dapperDao;
        }

        /// <summary>
        /// 从平台服务器读取作业数据
        /// </summary>
        public INetworkDao CreateNetworkDao()
        {
            return new NetworkDao();
        }
    }
}
