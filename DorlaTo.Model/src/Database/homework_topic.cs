namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 本地作业题目统计表：一份作业(homework_classId为homework.id)中每题的正确率
    /// </summary>
    public class homework_topic : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 对应的 homework.id
        /// </summary>
        public string homework_classId { get; set; }
        public string topic_id { get; set; }
        public double? rate { get; set; }
        /// <summary>
        /// 答题人数
        /// </summary>
        public long? answer_count { get; set; }
        /// <summary>
        /// 所属本地用户
        /// </summary>
        public string user_id { get; set; }
    }
}
