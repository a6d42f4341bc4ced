/*
 * Json.NET binding types for a response whose result key holds a list of ErrorNoteFtpInfo entries.
 * Both classes are opt-in, so only members carrying JsonProperty are read or written. Every entry
 * field, ftpPort included, is a plain string, so callers must parse numeric values themselves.
 * Nothing is validated or defaulted: a key absent from the JSON leaves its field null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ErrorNoteFtpNModel
    {
        [JsonProperty("result")]
        public List<ErrorNoteFtpInfo> result;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ErrorNoteFtpInfo
    {
        [JsonProperty("networkType")]
        public string networkType;
        [JsonProperty("ftpUser")]
        public string ftpUser;
        [JsonProperty("deviceContent")]
        public string deviceContent;
        [JsonProperty("relativeURL")]
        public string relativeURL;
        [JsonProperty("deviceName")]
        public string deviceName;
        [JsonProperty("deviceType")]
        public string deviceType;
        [JsonProperty("ftpPWD")]
        public string ftpPWD;
        [JsonProperty("ftpPort")]
        public string ftpPort;
        [JsonProperty("serverId")]
        public string serverId;
        [JsonProperty("ftpRelativeURL")]
        public string ftpRelativeURL;
        [JsonProperty("httpURL")]
        public string httpURL;
        [JsonProperty("ftpHost")]
        public string ftpHost;
        [JsonProperty("deviceId")]
        public string deviceId;
        [JsonProperty("networkTypeName")]
        public string networkTypeName;
    }
}
