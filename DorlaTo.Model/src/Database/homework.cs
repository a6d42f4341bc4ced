/*
 * Local copy of one distributed homework, one row per user and class. It combines the assignment's
 * identity and timing with class-level statistics for the teacher: correct rate, answer counts and
 * the finished and unfinished students. Rows are scoped to a local account by user_id. Per-student
 * results live in homework_answer, which points back here through homework_classId.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 本地作业表：每个用户每个班级的一份作业一行（学生作业与老师的统计数据）
    /// </summary>
    public class homework : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 平台作业ID
        /// </summary>
        public string homework_id { get; set; }
        /// <summary>
        /// 作业分发ID
        /// </summary>
        public string distribute_id { get; set; }
        public string title { get; set; }
        public string memo { get; set; }
        public string subject { get; set; }
        public string subject_id { get; set; }
        public string teacher_id { get; set; }
        public string teacher_name { get; set; }
        public string class_id { get; set; }
        public string class_name { get; set; }
        /// <summary>
        /// 班级人数
        /// </summary>
        public long? class_number { get; set; }
        /// <summary>
        /// 题目数
        /// </summary>
        public long? topics_count { get; set; }
        /// <summary>
        /// 时间均为 yyyy-MM-dd HH:mm:ss 文本
        /// </summary>
        public string create_time { get; set; }
        /// <summary>
        /// Same text format as create_time.
        /// </summary>
        public string publish_time { get; set; }
        public string dead_line { get; set; }
        /// <summary>
        /// 作业状态(HomeworkState)
        /// </summary>
        public long? state { get; set; }
        /// <summary>
        /// 本地作业文件目录名
        /// </summary>
        public string filePath { get; set; }
        /// <summary>
        /// The class-wide statistics from here on are all nullable; null means no value was stored.
        /// </summary>
        public double? class_correct_rate { get; set; }
        public long? a_count { get; set; }
        public long? b_count { get; set; }
        public long? c_count { get; set; }
        public long? d_count { get; set; }
        /// <summary>
        /// Kept independently of the ;-separated finished_name list; nothing in this class keeps
        /// the count and the names in step.
        /// </summary>
        public long? finished_number { get; set; }
        /// <summary>
        /// 已完成学生姓名，以;分隔
        /// </summary>
        public string finished_name { get; set; }
        public long? unfinished_number { get; set; }
        /// <summary>
        /// 未完成学生姓名，以;分隔
        /// </summary>
        public string unfinished_name { get; set; }
        /// <summary>
        /// 所属本地用户
        /// </summary>
        public string user_id { get; set; }
    }
}
