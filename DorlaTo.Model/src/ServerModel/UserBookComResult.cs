/*
 * Reply listing the commodities pushed to a user.
 */
using System.Collections.Generic;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// scptBookPush的应答：推送给用户的商品
    /// </summary>
    public class UserBookComResult
    {
        public List<commitySvr> result { get; set; }
    }
}
