/*
 * Default handler: adds only the entered account as the symbol parameter to the request it is
 * given.
 */
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.Global;

namespace DorlaTo.Core.OAuth
{
    public class ThirdOauth_default : AbstractThirdOauth
    {
        public override void SetWebRequestParam(string account, string password, Platform.Core.App.WebRequest request)
        {
            request.AddWebParam("symbol", account); 
        }
    }
}
