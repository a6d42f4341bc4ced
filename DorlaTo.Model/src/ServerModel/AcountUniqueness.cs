/*
 * Two opt-in Json.NET result wrappers: one carries a single boolean, and ActiveUser adds an info
 * string beside it. A missing result reads as false.
 */
using Newtonsoft.Json;

namespace DorlaTo.Model.ServerModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AcountUniqueness
    {

        [JsonProperty("result")]
        public bool result { get; set; }
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ActiveUser
    {

        [JsonProperty("result")]
        public bool result { get; set; }
        [JsonProperty("info")]
        public string info { get; set; }
    }
}
