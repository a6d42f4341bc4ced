using DorlaTo.Model.NetworkModel;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 作业信息（hw_QueryHomeWorkById）：作业、班级统计、按时/超时/未完成的学生、附件
    /// </summary>
    public class GetComHomeWorkInfoByUserResult : HomeworkCompleteNModel
    {
    }

    /// <summary>
    /// 作业完成记录（hw_QueryHomeWorkComById）：作业、完成记录、统计、附件
    /// </summary>
    public class HomeWorkCompleteColection : HomeworkCompleteNModel
    {
    }

    /// <summary>
    /// 学生的作业答案，供批阅（hw_GetComHomeWorkInfoByUser）：作业、完成记录、学生附件
    /// </summary>
    public class CheckHomeWork : HomeworkCompleteNModel
    {
    }

    /// <summary>
    /// 班级统计（hw_GetClassStaInfo）：统计和按时/超时/未完成的学生
    /// </summary>
    public class HomeWorkStaClass : HomeworkCompleteNModel
    {
    }

    /// <summary>
    /// 作业分配（hw_QueryHomeWorkDisById）：result中有作业、分配和作业附件
    /// </summary>
    public class HomeWorkDistributeResultCollections : HomeworkDistributesNModel
    {
    }

    /// <summary>
    /// 班级成员（hw_GetMemInfoList）
    /// </summary>
    public class RelClassUser : HomeworkStudentNModel
    {
    }
}
