/*
 * Opt-in Json.NET mapping of one class entry listed under classList in the homework responses.
 * availableCapacity and capacity are strings and must be parsed before they are compared.
 * classMembers is a single string rather than a list.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkClassesNModel
    {
        [JsonProperty("availableCapacity")]
        public string availableCapacity;
        [JsonProperty("capacity")]
        public string capacity;
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("classMembers")]
        public string classMembers;
        [JsonProperty("classMemo")]
        public string classMemo;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("classNum")]
        public string classNum;
        [JsonProperty("classOrg")]
        public string classOrg;
        [JsonProperty("classOrgName")]
        public string classOrgName;
        [JsonProperty("createTime")]
        public string createTime;
        [JsonProperty("sCreator")]
        public string sCreator;
        [JsonProperty("sCreatorId")]
        public string sCreatorId;
        /// <summary>
        /// sState is a raw string; no set of allowed values is enforced here.
        /// </summary>
        [JsonProperty("sState")]
        public string sState;
    }
}
