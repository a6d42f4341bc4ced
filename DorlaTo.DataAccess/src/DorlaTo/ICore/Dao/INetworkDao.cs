using System;
using DorlaTo.Model.NetworkModel;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 从平台服务器读取作业数据
    /// </summary>
    public interface INetworkDao
    {
        /// <summary>
        /// 学生 userId 在发布时间 start 到 end 之间收到的作业，请求失败时为 null
        /// </summary>
        StudentHomeworkConllectionNModel GetHomeWorkStudentList(DateTime start, DateTime end, string userId);

        /// <summary>
        /// 一份作业完成记录及其作业、班级统计和学生名单，请求失败时为 null
        /// </summary>
        HomeworkCompleteNModel QueryHomeWorkComById(string completeId);
    }
}
