/*
 * Defines three homework lookups and two implementations. LocalDBHomeWorkSvr returns null from
 * every method. NetWorkSvr returns null from GetHomeWorkDataBy and handles the other two through a
 * HomeworkSvrManager, so callers must handle a null result from either class.
 */
using DorlaTo.Model.ServerModel;
using DorlaTo.ModelService;

namespace DorlaTo.Homework.NewHomeWork
{
    public interface IHomeWorkService
    {
        GetComHomeWorkInfoByUserResult GetHomeWorkDataBy(string homeworkid);
        HomeWorkDistributeResultCollections GetHomeWorkDataDIs(string disid);

        GetComHomeWorkInfoByUserResult GetHomeWorkDataByIdAndClass(string id, string classid);
    }
    public class LocalDBHomeWorkSvr : IHomeWorkService
    {

        public GetComHomeWorkInfoByUserResult GetHomeWorkDataBy(string homeworkid)
        {
            return null;
        }

        public HomeWorkDistributeResultCollections GetHomeWorkDataDIs(string disid)
        {
            return null;
        }

        public GetComHomeWorkInfoByUserResult GetHomeWorkDataByIdAndClass(string id, string classid)
        {
            return null;
        }
    }
    public class NetWorkSvr : IHomeWorkService
    {
        public GetComHomeWorkInfoByUserResult GetHomeWorkDataBy(string homeworkid)
        {
            return null;
        }

        public HomeWorkDistributeResultCollections GetHomeWorkDataDIs(string disid)
        {
            // Each call creates its own manager, and the using block disposes it once the query
            // result has been returned.
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            {
                return mgr.hw_QueryHomeWorkDisById(disid);
            }
        }
        public GetComHomeWorkInfoByUserResult GetHomeWorkDataByIdAndClass(string disid, string classid)
        {
            using (HomeworkSvrManager mgr = new HomeworkSvrManager())
            { 
                // This class names the first parameter disid, while the interface calls it id.
                // Named arguments bind to whichever declaration the caller's variable type
                // exposes.
                return mgr.hw_QueryHomeWorkById(disid,classid);
            }
        }
    }
}
