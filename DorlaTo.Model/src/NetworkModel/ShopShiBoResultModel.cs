/*
 * Opt-in wrapper whose appWkoVideos key holds one ShopShiBoModel object, not a list.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopShiBoResultModel
    {
        [JsonProperty("appWkoVideos")]
        public ShopShiBoModel appWkoVideos;
    }
}
