/*
 * Opt-in container for one page of commodity list entries in dataList, together with its paging
 * block in pageData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityModel
    {
        [JsonProperty("dataList")]
        public List<ShopCommidityItemModel> dataList;
        [JsonProperty("pageData")]
        public ShopPageModel pageData;
    }
}
