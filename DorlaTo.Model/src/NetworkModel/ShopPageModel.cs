/*
 * Opt-in Json.NET mapping of the paging block under pageData. It holds four int values, each 0
 * when its key is absent, and one list of ints that stays null in that case.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopPageModel
    {
        [JsonProperty("_APP_P_NO")]
        public int _APP_P_NO;
        [JsonProperty("_APP_P_L_NO")]
        public List<int> _APP_P_L_NO;
        [JsonProperty("_APP_P_COUNT")]
        public int _APP_P_COUNT;
        [JsonProperty("_APP_RESULT_COUNT")]
        public int _APP_RESULT_COUNT;
        [JsonProperty("_APP_P_ROW_SIZE")]
        public int _APP_P_ROW_SIZE;
    }
}
