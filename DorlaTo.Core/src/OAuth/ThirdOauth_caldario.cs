using DorlaTo.Common.Global;

namespace DorlaTo.Core.OAuth
{
    public class ThirdOauth_caldario: AbstractThirdOauth
    {
        /// <summary>
        /// A successful caldario login claims the attempt, so the server login is skipped and
        /// ThirdErrorMessage is shown. On failure the server login runs as usual.
        /// </summary>
        public override ThirdOauthResult CommonAuthe(string account, string password,string ErrorMessage)
        {
            var result = new ThirdOauthResult();
            BranchServerAuth thirdAuth = new BranchServerAuth();
            // The ref argument replaces only this method's copy of ErrorMessage. The caller's
            // string stays as it was.
            if(thirdAuth.CaldarioAuthlogin(account,password,ref ErrorMessage))
            {
                result.ThirdAccount = account;
                result.ThirdErrorMessage = ErrorMessage;
                result.ThirdFirst = true;
                return result;
            }
            else
            {
                result.ThirdFirst = false;
                return result;
            }
        }
    }
}
