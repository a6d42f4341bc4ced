/*
 * Numbers homework states 1 to 7, from publishing and opening through a student's submitted or
 * unsubmitted work.
 */
namespace DorlaTo.Model.Database.Extension
{
    public enum HomeworkState
    {
        publishing = 1,
        published = 2,
        expired = 3,
        opening = 4,
        opened = 5,
        /// <summary>
        /// 学生未提交
        /// </summary>
        Uncomplete = 6,
        /// <summary>
        /// 学生已提交
        /// </summary>
        Complete = 7,
    }
}
