/*
 * Declares the contract for third-party login providers: building login and activation views,
 * setting request parameters, and the prepare and authenticate steps.
 */
using DorlaTo.Core.View;
using DorlaTo.Core.VModel;
using DorlaTo.Model.ServerModel;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Core.OAuth
{
    public interface IActivedView
    {
        string Acount { get; }
        string Password { get; }
    }
    public interface IThirdOauth
    {
        ILoginView LoginView(LoginViewModel vm);
        IActivedView ActivedView(ProtectedQuestions questions, LoginViewModel vm, string oldacount, string oldpassword);
        void SetWebRequestParam(string account, string password, WebRequest request);
        /// <summary>
        /// ErrorMessage is a plain value parameter, so changes an implementation makes to it never
        /// reach the caller.
        /// </summary>
        ThirdOauthResult CommonAuthe(string account, string password, string ErrorMessage);
        PrepareOauthResult PrepareAuth(string account, string password);
    }
}
