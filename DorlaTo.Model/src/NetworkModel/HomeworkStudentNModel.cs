/*
 * Opt-in Json.NET mapping of one class member, used for the ontimeMem, unfinishedMem and
 * timeoutMem lists. Every field, userType and classAdmin included, is a string, and unset keys
 * stay null.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkStudentNModel
    {
        [JsonProperty("classId")]
        public string classId;
        [JsonProperty("className")]
        public string className;
        [JsonProperty("userId")]
        public string userId;
        [JsonProperty("userName")]
        public string userName;
        [JsonProperty("userType")]
        public string userType;
        [JsonProperty("userTypeName")]
        public string userTypeName;
        [JsonProperty("classAdmin")]
        public string classAdmin;
    }
}
