/*
 * Opt-in Json.NET mapping of one homework distribution record, tying a homework, a class and a
 * student together by their IDs. Everything is a string, including deadLine and publishTime, so
 * any time comparison needs parsing. It is nested under homeWorkDistribute in
 * HomeworkDistributesResultNModel.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkDistributeNModel
    {
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("completeStatus")]
        public string completeStatus;
        [JsonProperty("deadLine")]
        public string deadLine;
        /// <summary>
        /// Bound to the key distributeId, whereas the similar field in HomeworkAnswerNModel uses
        /// the key distibuteId.
        /// </summary>
        [JsonProperty("distributeId")]
        public string distributeId;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("publishTime")]
        public string publishTime;
        [JsonProperty("student")]
        public string student;
        [JsonProperty("studentId")]
        public string studentId;
        [JsonProperty("subject")]
        public string subject;
        [JsonProperty("subjectId")]
        public string subjectId;
        [JsonProperty("teacher")]
        public string teacher;
        [JsonProperty("teacherId")]
        public string teacherId;
        [JsonProperty("title")]
        public string title;
    }
}
