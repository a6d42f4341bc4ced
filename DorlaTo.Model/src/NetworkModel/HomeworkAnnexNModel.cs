/*
 * Opt-in Json.NET mapping of one homework attachment, with the key attidattId bound as spelled;
 * size is kept as a string, unlike the int size of HomeworkAttModel.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkAnnexNModel
    {
        [JsonProperty("attidattId")]
        public string attidattId;
        [JsonProperty("filename")]
        public string filename;
        [JsonProperty("homeworkId")]
        public string homeworkId;
        [JsonProperty("relativeUrl")]
        public string relativeUrl;
        [JsonProperty("size")]
        public string size;
        [JsonProperty("title")]
        public string title;
    }
}
