/*
 * Opt-in Json.NET mapping of one commodity list entry with lower-case snake keys. Only sale_type
 * is an int and defaults to 0 when absent; the rest are strings.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityItemModel
    {
        [JsonProperty("com_id")]
        public string com_id;
        [JsonProperty("com_name")]
        public string com_name;
        [JsonProperty("publisher")]
        public string publisher;
        [JsonProperty("sale_type")]
        public int sale_type;
        [JsonProperty("content_type")]
        public string content_type;
        [JsonProperty("content_type_name")]
        public string content_type_name;
    }
}
