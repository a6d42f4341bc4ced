/*
 * Opt-in Json.NET mapping of one homework's statistics record for a class, so only the attributed
 * fields bind. Every value, counts and rates included, arrives and stays a string. Arithmetic on
 * totalNumber, ontimeNumber, timeoutNumber or unfinishedNumber therefore needs parsing first, and
 * a missing key yields null rather than zero.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeWorkStaNModel
    {
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("classCorrectRate")]
        public string classCorrectRate;
        [JsonProperty("completeRate")]
        public string completeRate;
        [JsonProperty("deadLine")]
        public string deadLine;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("needMarkNumber")]
        public string needMarkNumber;
        [JsonProperty("ontimeNumber")]
        public string ontimeNumber;
        [JsonProperty("ownerId")]
        public string ownerId;
        [JsonProperty("publishTime")]
        public string publishTime;
        [JsonProperty("sState")]
        public string sState;
        [JsonProperty("subject")]
        public string subject;
        [JsonProperty("subjectId")]
        public string subjectId;
        [JsonProperty("timeoutNumber")]
        public string timeoutNumber;
        [JsonProperty("title")]
        public string title;
        [JsonProperty("totalNumber")]
        public string totalNumber;
        [JsonProperty("unfinishedNumber")]
        public string unfinishedNumber;
        /// <summary>
        /// aCount through dCount are four separate string fields, each bound to its own key;
        /// nothing here totals them or relates them to totalNumber.
        /// </summary>
        [JsonProperty("aCount")]
        public string aCount;
        [JsonProperty("bCount")]
        public string bCount;
        [JsonProperty("cCount")]
        public string cCount;
        [JsonProperty("dCount")]
        public string dCount;
    }
}
