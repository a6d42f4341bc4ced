/*
 * Opt-in wrapper for a single boolean result key; a missing key reads as false.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopPayForCommidityModel
    {
        [JsonProperty("result")]
        public bool result;
    }
}
