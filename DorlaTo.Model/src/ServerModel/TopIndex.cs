/*
 * Json.NET mapping of one entry in a topic's topindexs list, linked to its topic by TopicId;
 * CdetOrder is an int, so entries can be ordered numerically.
 */
using Newtonsoft.Json;

namespace DorlaTo.Model.ServerModel
{
    public class TopIndex
    {
        [JsonProperty("ID")]
        public string ID { get; set; }

        [JsonProperty("TopicId")]
        public string TopicId { get; set; }

        [JsonProperty("CdetAnswer")]
        public string CdetAnswer { get; set; }

        [JsonProperty("CdetContent")]
        public string CdetContent { get; set; }

        [JsonProperty("CdetOrder")]
        public int CdetOrder { get; set; }
    }
}
