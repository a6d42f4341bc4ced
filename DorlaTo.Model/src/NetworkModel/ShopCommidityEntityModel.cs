/*
 * Opt-in Json.NET mapping of one entity record of a commodity, with camel-case keys that match the
 * field names. Counters, entityVisibility and sState are int, and size is long. comType,
 * entityType, platformType and pageSize are strings, and absent numeric keys read as 0.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityEntityModel
    {
        [JsonProperty("attachmentCount")]
        public int attachmentCount;
        [JsonProperty("bookInTime")]
        public string bookInTime;
        [JsonProperty("classDescription")]
        public string classDescription;
        [JsonProperty("comId")]
        public string comId;
        [JsonProperty("comType")]
        public string comType;
        [JsonProperty("comTypeName")]
        public string comTypeName;
        [JsonProperty("dataModifiedTime")]
        public string dataModifiedTime;
        [JsonProperty("downloadTimes")]
        public int downloadTimes;
        [JsonProperty("entityType")]
        public string entityType;
        [JsonProperty("entityTypeName")]
        public string entityTypeName;
        [JsonProperty("entityVisibility")]
        public int entityVisibility;
        [JsonProperty("fileName")]
        public string fileName;
        [JsonProperty("id")]
        public string id;
        [JsonProperty("importer")]
        public string importer;
        /// <summary>
        /// md5 is only carried as text; nothing here computes or compares a hash.
        /// </summary>
        [JsonProperty("md5")]
        public string md5;
        [JsonProperty("modifiedTime")]
        public string modifiedTime;
        [JsonProperty("modifier")]
        public string modifier;
        [JsonProperty("pageSize")]
        public string pageSize;
        [JsonProperty("platformType")]
        public string platformType;
        [JsonProperty("platformTypeName")]
        public string platformTypeName;
        [JsonProperty("remark")]
        public string remark;
        /// <summary>
        /// sState is an int here, while the homework response models keep their sState as a string.
        /// </summary>
        [JsonProperty("sState")]
        public int sState;
        [JsonProperty("sStateOperator")]
        public string sStateOperator;
        [JsonProperty("sStateOperatorName")]
        public string sStateOperatorName;
        [JsonProperty("sStateTime")]
        public string sStateTime;
        /// <summary>
        /// size is a long, so a value such as 3,000,000,000, above int's limit of about 2.1
        /// billion, still fits; downloadTimes and attachmentCount remain int.
        /// </summary>
        [JsonProperty("size")]
        public long size;
        [JsonProperty("sysVersion")]
        public string sysVersion;
        [JsonProperty("videoTeacherName")]
        public string videoTeacherName;
        [JsonProperty("videoTimes")]
        public string videoTimes;
    }
}
