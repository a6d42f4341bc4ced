/*
 * Per-student answer result for one local homework row. It records completion status and correct
 * and error counts, with errors split into objective and subjective. It also holds the topic data,
 * and user_id scopes the row to a local account.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 本地作业答题统计表：一份作业(homework_classId为homework.id)的答题结果
    /// </summary>
    public class homework_answer : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 对应的 homework.id
        /// </summary>
        public string homework_classId { get; set; }
        /// <summary>
        /// Platform-side IDs of the distribution and of this completion.
        /// </summary>
        public string homework_distributeId { get; set; }
        public string homework_completeId { get; set; }
        public string student_id { get; set; }
        public string student_name { get; set; }
        /// <summary>
        /// 完成状态
        /// </summary>
        public long? c_status { get; set; }
        public string content { get; set; }
        /// <summary>
        /// Nullable like every count here, so an unanswered row can hold no statistics.
        /// </summary>
        public double? correctRate { get; set; }
        public long? correct_count { get; set; }
        public long? error_count { get; set; }
        public long? objective_error_count { get; set; }
        public long? subjective_error_count { get; set; }
        public long? star_level { get; set; }
        /// <summary>
        /// 用时
        /// </summary>
        public long? used_times { get; set; }
        /// <summary>
        /// Topic id and its result are held as plain strings.
        /// </summary>
        public string topicId { get; set; }
        public string topicResult { get; set; }
        /// <summary>
        /// 所属本地用户
        /// </summary>
        public string user_id { get; set; }
    }
}
