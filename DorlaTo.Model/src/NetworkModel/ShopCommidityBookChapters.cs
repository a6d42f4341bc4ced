/*
 * Opt-in Json.NET mapping of one chapter entry in a commodity detail response. Only CHAPTER_LEVEL
 * is an int. START_INDEX, END_INDEX, ORDER_NUM and PAGENUM are strings and need parsing before any
 * range or ordering check, and PARENT_ID links entries only by string value.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityBookChapters
    {
        [JsonProperty("CHAPTER_ID")]
        public string CHAPTER_ID;
        [JsonProperty("CHAPTER_LEVEL")]
        public int CHAPTER_LEVEL;
        [JsonProperty("CHAPTER_NAME")]
        public string CHAPTER_NAME;
        [JsonProperty("COM_ID")]
        public string COM_ID;
        [JsonProperty("END_INDEX")]
        public string END_INDEX;
        [JsonProperty("ORDER_NUM")]
        public string ORDER_NUM;
        [JsonProperty("PAGENUM")]
        public string PAGENUM;
        [JsonProperty("PARENT_ID")]
        public string PARENT_ID;
        [JsonProperty("START_INDEX")]
        public string START_INDEX;
    }
}
