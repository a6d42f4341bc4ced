/*
 * Builds a signature record with no time limit, filled from the logged-in user in
 * GlobalVariant.Instance.User, which must be set before construction because its fields are read
 * directly.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;
using DorlaTo.Common.ICore;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;

namespace DorlaTo.Common.Crypto
{
    //默认的，不限时间的签名信息
    public class SignInfoOne : SignInfo
    {
        public SignInfoOne()
        {
            app_user theUser = GlobalVariant.Instance.User;
            this.BeginDateTime = DateTime.Now;
            this.Criteria = null;
            this.CryptoVersion = CryptoVersion.Version3;
            this.EndDateTime = DateTime.MaxValue;
            this.OrgName = theUser.org_name;
            this.OrgPlatformID = theUser.org_id;
            this.RegionName = theUser.area_names;
            this.RegionPlatformID = theUser.area_ids;
            this.ResName = "";
            this.ResPlatformID = "";
            // File-time ticks of the current moment, as a decimal string, so each newly built
            // record gets a later version value.
            this.ResVersion = DateTime.Now.ToFileTime().ToString();
            this.Tag = "";
            this.UserAccount = theUser.account;
            this.UserPlatformID = theUser.id;
        }
    }
}
