/*
 * Opt-in Json.NET container for a commodity detail response: the main commidity record, related
 * records of the same type, and the chapter list, each null if its key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityDetailAllModel
    {
        [JsonProperty("commidity")]
        public ShopCommidityDetailModel commidity;
        [JsonProperty("relationCommiditys")]
        public List<ShopCommidityDetailModel> relationCommiditys;
        [JsonProperty("commidityBookChapters")]
        public List<ShopCommidityBookChapters> commidityBookChapters;
    }
}
