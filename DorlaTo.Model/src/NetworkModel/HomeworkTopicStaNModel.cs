/*
 * Opt-in Json.NET mapping of one topic's rate for a class and a homework; rate stays a string and
 * must be parsed before any arithmetic.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkTopicStaNModel
    {
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("rate")]
        public string rate;
        [JsonProperty("topicId")]
        public string topicId;
    }
}
