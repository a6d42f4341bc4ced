/*
 * Default IThirdOauth behaviour that branch classes inherit and override through virtual methods.
 * ServerAuth calls CommonAuthe first and only goes on to its own server login when the returned
 * ThirdOauthResult has ThirdFirst false. The other members supply the credentials, the login
 * request parameters and the login and activation forms.
 */
using DorlaTo.Common.Global;

namespace DorlaTo.Core.OAuth
{
    /// <summary>
    /// Defaults for branches without their own sign-in. The server login always runs, and requests
    /// carry platformKey and appKey.
    /// </summary>
    public abstract class AbstractThirdOauth:IThirdOauth
    {
        #region BranchProException

        /// <summary>
        /// Protected, so instances come only from subclasses such as ThirdOauth_caldario.
        /// </summary>
        protected AbstractThirdOauth(){}

        /// <summary>
        /// ThirdFirst false lets ServerAuth go on to its own server login. ErrorMessage is not
        /// used.
        /// </summary>
        public virtual ThirdOauthResult CommonAuthe(string account, string password,string ErrorMessage)
        {
            ThirdOauthResult result = new ThirdOauthResult();
            result.ThirdFirst = false;
            return result;
        }

        /// <summary>
        /// Passes the credentials through unchanged and reports success.
        /// </summary>
        public virtual PrepareOauthResult PrepareAuth(string account,string password)
        {
            PrepareOauthResult result = new PrepareOauthResult();
            result.Account = account;
            result.Password = password;
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Both keys are read from the current product's Resource on each call.
        /// </summary>
        public virtual void SetWebRequestParam(string account, string password, Platform.Core.App.WebRequest request)
        {
            var platformKey = GlobalVariant.Instance.ProductProject.Resource.platformKey;
            var appKey = GlobalVariant.Instance.ProductProject.Resource.appKey;
            request.AddWebParam("symbol", account);
            request.AddWebParam("platformKey", platformKey);
            request.AddWebParam("appKey", appKey);
        }

        public virtual View.ILoginView LoginView(VModel.LoginViewModel vm)
        {
            // A new FrmLogin715 bound to the given view model on each call. Override this to
            // supply another login form.
            var loginView = new View.FrmLogin715(vm);
            return loginView;
        }

        public virtual IActivedView ActivedView(DorlaTo.Model.ServerModel.ProtectedQuestions questions, VModel.LoginViewModel vm, string oldacount, string oldpassword)
        {
            return new Register.FirstLogin.FrmFirstView(questions, vm,oldacount,oldpassword);
        }
        #endregion

    }

    /// <summary>
    /// ServerAuth.Authentication reads this result. When ThirdFirst is true, ThirdErrorMessage
    /// becomes the view model's ErrorMessage and the server login is skipped.
    /// </summary>
    public class ThirdOauthResult
    {
        public string ThirdAccount { get; set; }

        public string ThirdPassword { get; set; }

        public string ThirdErrorMessage { get; set; }

        public bool ThirdFirst { get; set; }
    }

    /// <summary>
    /// The default PrepareAuth always sets Result true.
    /// </summary>
    public class PrepareOauthResult
    {
        public string Account { get; set; }

        public string Password { get; set; }

        public bool Result { get; set; }
    }

}
