/*
 * Opt-in mapping of an int result code and a long bookNumber, each 0 when its key is absent.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopUserCommidityLicense
    {
        [JsonProperty("result")]
        public int result;
        [JsonProperty("bookNumber")]
        public long bookNumber;
    }
}
