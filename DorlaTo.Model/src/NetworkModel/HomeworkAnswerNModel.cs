/*
 * Opt-in Json.NET mapping of one student's submitted homework record, so only the attributed
 * fields bind. All values are strings, including counts, rates, times and status codes, so any
 * comparison or sum needs explicit parsing and a null check for absent keys.
 * HomeworkCompleteNModel nests it under the homeWorkComplete key.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkAnswerNModel
    {
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("comment")]
        public string comment;
        [JsonProperty("completeId")]
        public string completeId;
        [JsonProperty("completeStatus")]
        public string completeStatus;
        [JsonProperty("completeTime")]
        public string completeTime;
        [JsonProperty("content")]
        public string content;
        [JsonProperty("correctCount")]
        public string correctCount;
        [JsonProperty("correctRate")]
        public string correctRate;
        [JsonProperty("deadLine")]
        public string deadLine;
        /// <summary>
        /// The JSON key is distibuteId exactly as spelled. It is distinct from the distributeId key
        /// in HomeworkDistributeNModel and HomeworkDoParamNModel, so a payload using that other
        /// spelling leaves this field null.
        /// </summary>
        [JsonProperty("distibuteId")]
        public string distibuteId;
        [JsonProperty("errorCount")]
        public string errorCount;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("markStatus")]
        public string markStatus;
        [JsonProperty("memo")]
        public string memo;
        /// <summary>
        /// objectiveErrorCount and subjectiveErrorCount bind independently of errorCount; nothing
        /// here checks that they add up.
        /// </summary>
        [JsonProperty("objectiveErrorCount")]
        public string objectiveErrorCount;
        [JsonProperty("publishTime")]
        public string publishTime;
        [JsonProperty("rank")]
        public string rank;
        [JsonProperty("starLevel")]
        public string starLevel;
        [JsonProperty("student")]
        public string student;
        [JsonProperty("studentId")]
        public string studentId;
        [JsonProperty("subject")]
        public string subject;
        [JsonProperty("subjectId")]
        public string subjectId;
        [JsonProperty("subjectiveErrorCount")]
        public string subjectiveErrorCount;
        [JsonProperty("teacher")]
        public string teacher;
        [JsonProperty("teacherId")]
        public string teacherId;
        [JsonProperty("title")]
        public string title;
        [JsonProperty("usedTimes")]
        public string usedTimes;
    }
}
