/*
 * Opt-in Json.NET mapping of one homework definition, nested under homeWork in both the complete
 * and the distributes responses. All fields are strings. targetClassIds and targetClasses each
 * hold one string rather than a list, and this type does no splitting of them. topiccount must be
 * parsed before it is used as a number.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkNModel
    {
        [JsonProperty("createTime")]
        public string createTime;
        [JsonProperty("deadLine")]
        public string deadLine;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("memo")]
        public string memo;
        [JsonProperty("owner")]
        public string owner;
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
        [JsonProperty("targetClassIds")]
        public string targetClassIds;
        [JsonProperty("targetClasses")]
        public string targetClasses;
        [JsonProperty("title")]
        public string title;
        [JsonProperty("topiccount")]
        public string topiccount;
    }
}
