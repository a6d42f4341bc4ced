/*
 * Wraps a dataList JSON array of ShopCommidityEntityModel entries; the list is null when the key
 * is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityEntityListModel
    {
        [JsonProperty("dataList")]
        public List<ShopCommidityEntityModel> dataList;
    }
}
