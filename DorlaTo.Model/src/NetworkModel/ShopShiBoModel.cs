/*
 * Opt-in Json.NET mapping of one record nested under appWkoVideos. times and ordernum are ints
 * that default to 0 when absent. pagesize, chapterid and the remaining identifiers are strings,
 * and wkoSujectid binds by that exact key.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopShiBoModel
    {
        [JsonProperty("name")]
        public string name;
        [JsonProperty("times")]
        public int times;
        [JsonProperty("thumb")]
        public string thumb;
        [JsonProperty("ordernum")]
        public int ordernum;
        [JsonProperty("attachmentType")]
        public string attachmentType;
        [JsonProperty("pagesize")]
        public string pagesize;
        [JsonProperty("remark")]
        public string remark;
        [JsonProperty("wkoSujectid")]
        public string wkoSujectid;
        [JsonProperty("wkoVideoid")]
        public string wkoVideoid;
        [JsonProperty("chapterid")]
        public string chapterid;
        [JsonProperty("wvid")]
        public string wvid;
    }
}
