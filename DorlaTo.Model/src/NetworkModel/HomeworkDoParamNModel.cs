/*
 * Flat opt-in Json.NET object that holds homework, distribution, student, class, attachment,
 * device and scoring values side by side, each bound to its own key as a string. Nothing relates
 * the fields to each other: size, correctCount and usedTimes, for example, are neither parsed nor
 * checked, and a missing key leaves its field null.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkDoParamNModel
    {
        [JsonProperty("distributeId")]
        public string distributeId;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("teacherId")]
        public string teacherId;
        [JsonProperty("teacher")]
        public string teacher;
        [JsonProperty("title")]
        public string title;
        [JsonProperty("memo")]
        public string memo;
        [JsonProperty("subject")]
        public string subject;
        [JsonProperty("subjectId")]
        public string subjectId;
        [JsonProperty("deadLine")]
        public string deadLine;
        [JsonProperty("publishTime")]
        public string publishTime;
        [JsonProperty("studentId")]
        public string studentId;
        [JsonProperty("student")]
        public string student;
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("completeStatus")]
        public string completeStatus;
        /// <summary>
        /// fileName, fileTitle, relativeUrl and size are single strings with no list, so one
        /// instance describes at most one attachment.
        /// </summary>
        [JsonProperty("fileName")]
        public string fileName;
        [JsonProperty("fileTitle")]
        public string fileTitle;
        [JsonProperty("relativeUrl")]
        public string relativeUrl;
        [JsonProperty("size")]
        public string size;
        [JsonProperty("deviceId")]
        public string deviceId;
        [JsonProperty("correctRate")]
        public string correctRate;
        [JsonProperty("errorCount")]
        public string errorCount;
        [JsonProperty("correctCount")]
        public string correctCount;
        [JsonProperty("starLevel")]
        public string starLevel;
        [JsonProperty("objectiveErrorCount")]
        public string objectiveErrorCount;
        [JsonProperty("subjectiveErrorCount")]
        public string subjectiveErrorCount;
        [JsonProperty("usedTimes")]
        public string usedTimes;
        /// <summary>
        /// topicId, result and content are single strings, so one instance carries values for at
        /// most one topicId.
        /// </summary>
        [JsonProperty("topicId")]
        public string topicId;
        [JsonProperty("result")]
        public string result;
        [JsonProperty("content")]
        public string content;
    }
}
