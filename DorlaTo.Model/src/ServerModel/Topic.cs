/*
 * Json.NET mapping of one topic record with snake-case keys. Without a JsonObject attribute it
 * uses the default opt-out mode, so any public member added later binds too. Every value is a
 * string; topic_type and topic_difficulty each have a separate _name field, and sourceid links
 * records only by string value.
 */
using Newtonsoft.Json;

namespace DorlaTo.Model.ServerModel
{
    public class Topic
    {
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("topic_type")]
        public string topic_type { get; set; }

        [JsonProperty("topic_difficulty")]
        public string topic_difficulty { get; set; }

        [JsonProperty("topic_upid")]
        public string topic_upid { get; set; }

        [JsonProperty("topic_keyword")]
        public string topic_keyword { get; set; }

        [JsonProperty("topic_classify")]
        public string topic_classify { get; set; }

        [JsonProperty("topic_stem")]
        public string topic_stem { get; set; }

        [JsonProperty("topic_analytic")]
        public string topic_analytic { get; set; }

        [JsonProperty("topic_type_name")]
        public string topic_type_name { get; set; }
        [JsonProperty("topic_difficulty_name")]
        public string topic_difficulty_name { get; set; }

        [JsonProperty("source")]
        public string source { get; set; }

        [JsonProperty("sourceid")]
        public string sourceid { get; set; }
    }
}
