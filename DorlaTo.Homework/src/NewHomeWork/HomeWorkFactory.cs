/*
 * Creates one shared factory on first request and hands out a homework data service chosen by a
 * string key, either a local database service or a networked one.
 */
using DorlaTo.Common;

namespace DorlaTo.Homework.NewHomeWork
{
    //作业模块工厂
    public class HomeWorkFactory
    {
        private static HomeWorkFactory m_instance;

        public static HomeWorkFactory GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new HomeWorkFactory();
            }
            return m_instance;
        }

        public IHomeWorkService CreateFactorySrv(string bz)
        {
            IHomeWorkService homeworksvr = null;
            // Any key other than "local" or "net", null included, matches no case and leaves the
            // result null, so callers must check it.
            switch (bz)
            {
                    //本地数据服务
                case "local":
                    homeworksvr = new LocalDBHomeWorkSvr();
                    break;
                    //联网数据服务
                case "net":
                    homeworksvr = new NetWorkSvr();
                    break;
            }
            return homeworksvr;
        }
    }
}
