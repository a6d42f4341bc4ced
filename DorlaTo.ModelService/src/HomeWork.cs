using DorlaTo.Model.NetworkModel;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 发布或编辑的作业（hw_SaveOrPublisth、hw_Edit的参数）
    /// </summary>
    public class HomeWork : HomeworkNModel
    {
        /// <summary>
        /// 题目数
        /// </summary>
        public int topicCount;
    }

    /// <summary>
    /// 作业附件：文件名、标题、相对路径、大小
    /// </summary>
    public class HomeWorkDisAtt : HomeworkAnnexNModel
    {
    }

    /// <summary>
    /// 学生完成的作业分配（hw_Do的参数）
    /// </summary>
    public class HomeWorkDistribute : HomeworkDistributeNModel
    {
        /// <summary>
        /// 学生留言
        /// </summary>
        public string memo;
    }

    /// <summary>
    /// 作业完成记录（hw_Mark按completeId批阅）
    /// </summary>
    public class HomeWorkComplete : HomeworkAnswerNModel
    {
    }
}
