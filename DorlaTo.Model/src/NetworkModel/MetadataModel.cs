/*
 * Opt-in Json.NET mapping of one entry shared by the grade, publisher and subject list wrappers.
 * childCount, dicLevel and dicOrderBy are strings, so ordering by dicOrderBy without parsing puts
 * "10" before "9".
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MetadataModel
    {
        [JsonProperty("cascaseDicIDs")]
        public string cascaseDicIDs;
        [JsonProperty("childCount")]
        public string childCount;
        [JsonProperty("dicID")]
        public string dicID;
        [JsonProperty("dicLevel")]
        public string dicLevel;
        [JsonProperty("dicName")]
        public string dicName;
        [JsonProperty("dicOrderBy")]
        public string dicOrderBy;
        [JsonProperty("parentID")]
        public string parentID;
        [JsonProperty("status")]
        public string status;
    }
}
