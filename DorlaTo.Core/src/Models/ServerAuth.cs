/*
 * Runs a client login and keeps its side effects: the third-party handler for the current branch
 * gets the first try, and if it does not claim the attempt, CommonAuthe posts auth_login, maps
 * error codes, checks the account's expiry and type, stores CAS cookies and saves the user in the
 * local repository. Results reach the UI mostly through the view model's ErrorMessage rather than
 * through return values. The fields errMsg, acctype, _deadline and _dayDeadnum form shared state:
 * CanLogin writes them through DateDiff, and Build_Product_CanLogin reads them, so these must run
 * in that order. The static SendLogoOut ends the server session at most once per process, and the
 * file also holds plain property classes for caldario data.
 */
using System;
using System.Collections;
using System.Dynamic;

using log4net;
using Microsoft.Practices.Unity;
using RestSharp;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.Model.ServerModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using app_user = DorlaTo.Model.Database.app_user;
using DorlaTo.Core.Factory;
using DorlaTo.Core.OAuth;
using DorlaTo.Core.View;
using DorlaTo.Register.FirstLogin;

namespace DorlaTo.Core.Models
{
    internal class ServerAuth
    {
        /// <summary>
        /// Every instance writes to the same named logger that SendLogoOut uses.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger("moduleCore");
        /// <summary>
        /// Warning text built by Build_Product_CanLogin and copied to user.ErrorInfo by CanLogin;
        /// unlike the view model's ErrorMessage it never blocks the login.
        /// </summary>
        private string errMsg = "";
        /// <summary>
        /// DateDiff's code: 0 for more than DAY_MIN days left, 1 for within the window (today
        /// included), 2 for already past. CanLogin overwrites the starting value before it is read.
        /// </summary>
        private int _deadline = 1;
        /// <summary>
        /// Signed whole days from the current date to the deadline, set as a side effect of
        /// DateDiff; negative once the account has expired.
        /// </summary>
        private int _dayDeadnum;

        /// <summary>
        /// Process-wide and set by the first SendLogoOut call, so any later call returns at once;
        /// nothing in this class clears it.
        /// </summary>
        public static bool LogoutFlag = false;
        /// <summary>
        /// Copied from user.account_type in CanLogin; 0 selects the lenient expiry rules in
        /// Build_Product_CanLogin for every product type but Reader.
        /// </summary>
        private int acctype;
        /// <summary>
        /// The view model supplies the repository and receives ErrorMessage and LoginUser.
        /// </summary>
        private VModel.LoginViewModel _viewModel;

        public ServerAuth(VModel.LoginViewModel vm)
        {
            _viewModel = vm;
        }
        /// <summary>
        /// Returns true after the third-party step has decided (claimed or null result) or after
        /// CommonAuthe; callers must read the view model's ErrorMessage to tell success from
        /// failure.
        /// </summary>
        public bool Authentication(string account, string password, bool autoLogin, bool rememberPassword,bool isCon = false)
        {
            string ErrorMessage = "";

            // The factory builds a new handler on every call, so no state is carried over from an
            // earlier attempt.
            ThirdOauthResult thirdOauth = ThirdOauthFactory.GetInstance().GetThirdAuth().CommonAuthe(account, password,ErrorMessage);

            // A null handler result sets a fixed message and skips the server login.
            if (thirdOauth == null)
            {
                _viewModel.ErrorMessage = "系统异常";
                return true;
            }

            // A claimed attempt shows the handler's message and never reaches auth_login.
            if (thirdOauth.ThirdFirst)
            {
                _viewModel.ErrorMessage = thirdOauth.ThirdErrorMessage;
                return true;
            }

            // Only reached when the handler returned a result with ThirdFirst false.
            return CommonAuthe(account, password, autoLogin, rememberPassword, isCon);
        }

        /// <summary>
        /// Posts ac_checkAccountUnique with both accounts; a failed request counts as not unique.
        /// </summary>
        public bool AuthenticatAcountUniqueness(string acount, string oldacount)
        {
            var client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            
            var request = WebRequest.Create("ac_checkAccountUnique", "appRequest", Method.POST);
            request.AddWebParam("account", acount);
            request.AddWebParam("orgAccount", oldacount);

            var result = client.Execute<AcountUniqueness>(request);
            if (!result.AccessSccuessed)
            {
                return false;
            }
            return result.Entity.result;
        }

        /// <summary>
        /// Posts ac_accountActivation with the answer and plain password as given; returns false on
        /// a failed request, otherwise the server's result flag.
        /// </summary>
        public bool SubmitUserinfo(string acount, string oldacount, int usertype, int questionid, string answer, string name,string password)
        {
            var client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();

            var request = WebRequest.Create("ac_accountActivation", "appRequest", Method.POST);
            request.AddWebParam("userType", usertype);
            request.AddWebParam("sysQuestionId", questionid);
            request.AddWebParam("sysSecurityAnswer", answer);
            request.AddWebParam("orgAccount", oldacount);
            request.AddWebParam("account", acount);
            request.AddWebParam("name", name);
            request.AddWebParam("password",password);

            var result = client.Execute<ActiveUser>(request);
            if (!result.AccessSccuessed)
            {
                return false;
            }
            return result.Entity.result;
        }

        /// <summary>
        /// Ends the server session: skips the post when no user is logged in or no CAS address was
        /// ever set, and logs rather than throws on a server failure.
        /// </summary>
        public static void SendLogoOut()
        {
            if (LogoutFlag)
                return;
            // Set before the null checks, so even a call that returns early blocks every later
            // call.
            LogoutFlag = true;
            var flog = LogManager.GetLogger("moduleCore");
            flog.Debug("退出应用");
            if (DorlaTo.Common.Global.GlobalVariant.Instance.User == null)
                return;
            if (WebClient.CasUri == null)
                return;
            var logoutClient = SetLogoutWebClient();
            // The post is sent only when this client's cookie container holds cookies; it carries
            // the CASTGC and CASPRIVACY cookie values.
            if (logoutClient.CookieContainer.Count != 0)
            {
                {
                    var request = WebRequest.Create("auth_logout", "appRequest", Method.POST);
                    request.AddWebParam("CASTGC", WebClient.GetCasCook("CASTGC"));
                    request.AddWebParam("CASPRIVACY", WebClient.GetCasCook("CASPRIVACY"));
                    var result = logoutClient.Execute<Hashtable>(request);
                    if (result.AccessSccuessed)
                    {
                        flog.Info("服务器退出成功");
                    }
                    else
                    {
                        flog.Info("服务器退出失败－" + result.PlatformError);
                    }
                }
            }
            // Recorded whenever a user and CAS address exist, whether or not the server logout
            // succeeded.
            DorlaTo.Platform.Core.Service.FacadeExtension.BusLayer(MyApp.Facade).UserAction.AddUserAction("action", DateTime.Now, "ExistAccount", new ValueKeyPair[0]);
        }

        /// <summary>
        /// Warning window in days passed to DateDiff: a deadline 15 or fewer days away counts as
        /// close.
        /// </summary>
        private readonly int DAY_MIN = 15;

        /// <summary>
        /// Creates the per-user folders from the paths in GlobalVariant, skipping any that already
        /// exist.
        /// </summary>
        private void CreateUserDir(app_user user)
        {
            CreateDirectory(GlobalVariant.Instance.UserDir);
            CreateDirectory(GlobalVariant.Instance.UserBookDir);
            CreateDirectory(GlobalVariant.Instance.UserMbookDir);
            CreateDirectory(GlobalVariant.Instance.UserResourceDir);
            CreateDirectory(GlobalVariant.Instance.UserTreasuresPath);
        }

        /// <summary>
        /// Returns false only when CanLogin or the account-type check refuses; server errors and
        /// save errors are reported through ErrorMessage while still returning true.
        /// </summary>
        private bool CommonAuthe(string account, string password, bool autoLogin, bool rememberPassword, bool isCon = false)
        {
            // A message left on the view model, including one from an earlier attempt that was
            // never cleared, stops the server login before any request.
            if (!string.IsNullOrEmpty(_viewModel.ErrorMessage))
            {
                return false;
            }
            _logger.DebugFormat("开启服务器验证:{0}", account);
            var client = SetWebClient();
            var request = SetWebRequestParam(account, password);
            var result = client.Execute<app_user>(request);
            // SetWebResposeError returns true on failure, so this block runs only for a successful
            // response.
            if (!SetWebResposeError(result))
            {
                var userServer = result.Entity;
                // Checked before any cookie or save, so a refused login leaves no session state
                // behind.
                if (!CanLogin(userServer))
                {
                    return false;
                }
                try
                {
                    // Runs before the account-type check, so a rejected type still leaves the CAS
                    // cookies set.
                    SetCookie(client, result);
                    if (Build_Product_SetAccountError(userServer))
                    {
                        return false;
                    }

                    // Fills id, logo, login flags and the encrypted password into the server
                    // entity before it is saved.
                    SetUserInfoFromServer(password, autoLogin, rememberPassword, result, ref userServer);
                    // For this branch the stored account is the text the user typed, replacing
                    // whatever the server returned.
                    if (DorlaTo.Common.Global.GlobalVariant.Instance.ProductProject.BranchType == BranchType.galrifen)
                    {
                        userServer.account = account;
                    }
                    
                    // Must follow SetUserInfoFromServer: the lookup uses the id that step reads
                    // from the body.
                    SaveUserInfoToDB(userServer);
                }
                catch (Exception ex)
                {
                    // Catches a bad logo string, cookie or repository failure; the method still
                    // returns true with this message set.
                    _logger.Error("数据保存转换错误!", ex);
                    _viewModel.ErrorMessage = "数据保存转换错误!";
                }
                _logger.Debug("服务器登录验证通过");
            }
            return true;
        }

        /// <summary>
        /// Returns true when the request failed, after mapping server codes 1 to 7 to fixed
        /// messages; any other code, or an empty one, gets the generic message.
        /// </summary>
        private bool SetWebResposeError(WebResponse<DorlaTo.Model.Database.app_user> response)
        {
            if (!response.AccessSccuessed)
            {
                _logger.ErrorFormat("服务器返回错误信息-{0}", response.PlatformError);
                if (response.PlatformError == "1")
                {
                    _viewModel.ErrorMessage = "账号不存在";
                }
                else if (response.PlatformError == "2")
                {
                    _viewModel.ErrorMessage = "密码错误，请重新输入";
                }
                else if (response.PlatformError == "3")
                {
                    _viewModel.ErrorMessage = "您输入的手机/邮箱未验证，请先验证";
                }
                else if (response.PlatformError == "4")
                {
                    _viewModel.ErrorMessage = "用户删除";
                }
                else if (response.PlatformError == "5")
                {
                    _viewModel.ErrorMessage = "用户冻结";
                } 
                else if (response.PlatformError == "6")
                {
                    _viewModel.ErrorMessage = "用户未激活";
                }
                else if (response.PlatformError == "7")
                {
                    _viewModel.ErrorMessage = "该账号尚未生效";
                }
                else
                {
                    _viewModel.ErrorMessage = "服务器返回内容错误";
                }
                return true;
            }
            return false;
        }

        private void SaveUserInfoToDB(app_user userServer)
        {
            app_user userLocal;
            // Matches on the server id, so a new id always adds a new local row.
            if (!_viewModel.Repository.TryGetUser(userItem => userItem.id == userServer.id, out userLocal))
            {
                // A new user also gets fresh folders on disk.
                _viewModel.LoginUser = userServer;
                _viewModel.Repository.AddUser(_viewModel.LoginUser);
                CreateUserDir(_viewModel.LoginUser);
                GlobalVariant.Instance.SystemConfig.LastLoginUserAccount = userServer.account;
            }
            else
            {
                // Copies server values onto the stored row but keeps its id, IsLogined and
                // EntityKey.
                DorlaTo.Platform.Core.Utils.DbEntityConvert<app_user>(userServer, userLocal, new string[] { "id", "IsLogined","EntityKey" });

                // Forced to 1 on every update, whatever the server sent.
                userLocal.device_num = 1;

                _viewModel.Repository.UpdateUser(userLocal);
                _viewModel.LoginUser = userLocal;
                // Both branches record the account for the next start, so the last successful
                // login always wins.
                GlobalVariant.Instance.SystemConfig.LastLoginUserAccount = userLocal.account;
            }
        }

        /// <summary>
        /// The entity is changed in place; the ref adds nothing a plain parameter would not.
        /// </summary>
        private static void SetUserInfoFromServer(string password, bool autoLogin, bool rememberPassword,
                                                  WebResponse<app_user> response, ref app_user userServer)
        {
            userServer.login_times = 0;
            // The id comes from the raw body field user_id, not from the deserialized entity.
            userServer.id = response.GetPropertieFromBody<string>("user_id");
            string logo = response.GetPropertieFromBody<string>("item");
            if (!string.IsNullOrEmpty(logo))
            {
                // Invalid base64 throws FormatException, which CommonAuthe's catch turns into the
                // save-error message.
                userServer.logo = Convert.FromBase64String(logo);
            }

            userServer.last_login_date = DateTime.Now.ToDatabaseText();
            userServer.auto_login = autoLogin.ToDatabaseLong();
            userServer.remember_password = rememberPassword.ToDatabaseLong();
            // Only the encrypted form of the password is kept on the entity that gets saved.
            userServer.password = VModel.LoginViewModel.EncropyPassword(password);
        }

        /// <summary>
        /// Writes to static WebClient state, so the cookies are shared by every client in the
        /// process.
        /// </summary>
        private static void SetCookie(WebClient client, WebResponse<app_user> response)
        {
            string serverDomain = response.GetPropertieFromBody<string>("domain");
            if (!string.IsNullOrEmpty(serverDomain))
            {
                // Set first because every cookie below is stored against CasUri; without a domain
                // field the CasUri from before stays in use.
                WebClient.CasUri = new Uri(serverDomain);
            }

            string castgc = response.GetPropertieFromBody<string>("CASTGC");
            if (!string.IsNullOrEmpty(castgc))
            {
                WebClient.SetCookie(WebClient.CasUri, "CASTGC", castgc);
            }

            string jsessionid = response.GetPropertieFromBody<string>("serversessionId");
            if (!string.IsNullOrEmpty(jsessionid))
            {
                WebClient.SetCookie(WebClient.CasUri, "JSESSIONID", jsessionid);
            }

            string private_correlation_id = response.GetPropertieFromBody<string>("CASPRIVACY");
            // Set even when the field is missing or empty, unlike the other cookies.
            WebClient.SetCookie(WebClient.CasUri, "CASPRIVACY",
                                private_correlation_id);

            string jssessionid = response.GetPropertieFromBody<string>("jsessionid");
            if (!string.IsNullOrEmpty(jssessionid))
            {
                // This session id goes to ValtetroUri, not CasUri.
                WebClient.SetCookie(WebClient.ValtetroUri, "JSESSIONID", jssessionid);
            }
        }

        /// <summary>
        /// Posts auth_login: the account as symbol (plus keys for some builds) and the password as
        /// pwd.
        /// </summary>
        private static WebRequest SetWebRequestParam(string account, string password)
        {
            var request = WebRequest.Create("auth_login", "appRequest", Method.POST);

            // Adds platformKey and appKey as well for the Pad product and the six listed branches.
            Build_Product_SetWebRequestParam(account, password, request);

            request.AddWebParam("pwd", password);
            return request;
        }

        /// <summary>
        /// Compares calendar days only, for example end date 10 days after the current date gives
        /// 10, which is 15 or fewer, so 1; 20 days gives 0; one day before gives -1 and 2.
        /// </summary>
        private int DateDiff(DateTime dateTime1, DateTime dateTime2, int daynum = 15)//deadline u1-u2
        {
            // Time of day is dropped, so 23:59 and 00:01 the next day differ by one day.
            var dateTime11 = new DateTime(dateTime1.Year, dateTime1.Month, dateTime1.Day);
            var dateTime22 = new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day);
            var timeSpan = dateTime11 - dateTime22;

            _dayDeadnum = timeSpan.Days;
            _logger.DebugFormat("账号期限时间比较:{0}-{1}:{2}", dateTime11, dateTime22, timeSpan);
            if (_dayDeadnum > daynum)
                return 0;
            return _dayDeadnum >= 0 ? 1 : 2;
        }

        /// <summary>
        /// Writes the shared expiry fields and returns at once when the deadline is far off,
        /// leaving ErrorInfo and DeadStatus untouched in that case.
        /// </summary>
        private bool CanLogin(app_user user)
        {
            errMsg = "";
            acctype = user.account_type;
            _deadline = DateDiff(user.deadline_end_date, user.currentdate, DAY_MIN);
            if (_deadline == 0)
            {
                return true;
            }

            // Reads _deadline, _dayDeadnum and acctype just set above, and may fill errMsg or
            // ErrorMessage.
            var canLogin = Build_Product_CanLogin();
            user.ErrorInfo = errMsg;
            user.DeadStatus = _deadline;
            return canLogin;
        }

        private void CreateDirectory(string dir)
        {
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
        }

        #region Authenticatio

        /// <summary>
        /// Returns true and sets ErrorMessage when user_type fails the product's rule: Reader needs
        /// exactly 26, Ebag allows any value up to 27, every other product needs exactly 27.
        /// </summary>
        private bool Build_Product_SetAccountError(app_user userServer)
        {
            bool isError = false;
            switch (GlobalVariant.Instance.ProductProject.ProductType)
            {
                case ProductType.Reader:
                    if (userServer.user_type != 26)
                    {
                        _viewModel.ErrorMessage = "不是学生账号不允许登录";
                        isError = true;
                    }
                    break;
                case ProductType.Ebag:
                    if (userServer.user_type > 27)
                    {
                        _viewModel.ErrorMessage = "不是有效帐号不允许登录";
                        isError = true;
                    }
                    break;

                default:
                    if (userServer.user_type != 27)
                    {
                        _viewModel.ErrorMessage = "不是老师帐号不允许登录";
                        isError = true;
                    }
                    break;
            }
            return isError;
        }

        /// <summary>
        /// Built directly on the host address rather than resolved from the container.
        /// </summary>
        private static WebClient SetLogoutWebClient()
        {
            return new WebClient(MyApp.HostUri.OriginalString);
        }

        /// <summary>
        /// Resolved from the Unity container on each call.
        /// </summary>
        private static WebClient SetWebClient()
        {
            return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
        }

        private static void Build_Product_SetWebRequestParam(string account, string password, WebRequest request)
        {
            if (GlobalVariant.Instance.ProductProject.ProductType == ProductType.Pad || GlobalVariant.Instance.ProductProject.BranchType == BranchType.mireto || GlobalVariant.Instance.ProductProject.BranchType == BranchType.telvivia || GlobalVariant.Instance.ProductProject.BranchType == BranchType.norbeza
                || GlobalVariant.Instance.ProductProject.BranchType == BranchType.galrifen || GlobalVariant.Instance.ProductProject.BranchType == BranchType.beldevio)
            {
                var platformKey = GlobalVariant.Instance.ProductProject.Resource.platformKey;
                var appKey = GlobalVariant.Instance.ProductProject.Resource.appKey;

                request.AddWebParam("symbol", account);
                request.AddWebParam("platformKey", platformKey);
                request.AddWebParam("appKey", appKey);
            }
            else
            {
                request.AddWebParam("symbol", account);
            }
        }

        /// <summary>
        /// Only called with _deadline 1 or 2. With 1, _dayDeadnum is 0 to 15, so one warning always
        /// applies and login is allowed; with 2, login is refused unless acctype is 0 outside
        /// Reader.
        /// </summary>
        private bool Build_Product_CanLogin()
        {
            var canLogin = false;
            switch (GlobalVariant.Instance.ProductProject.ProductType)
            {
                // Reader ignores acctype: every expired account is refused.
                case ProductType.Reader:
                    if (_deadline == 1)
                    {
                        if (_dayDeadnum > 0)
                        {
                            errMsg = string.Format("您的账号还有<span class=\"red\">{0}</span>天到期，账号到期以后，客户端将无法登录，为了不影响您的正常使用请及时续费.",
                                                   _dayDeadnum);
                            canLogin = true;
                        }
                        else if (_dayDeadnum == 0)
                        {
                            errMsg = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
                            canLogin = true;
                        }
                    }
                    else
                    {
                        // Expiry goes to ErrorMessage, which blocks, while warnings go to errMsg,
                        // which does not.
                        _viewModel.ErrorMessage = "账号到期客户端无法登录.";
                        canLogin = false;
                    }
                    break;
                case ProductType.Ebag:
                    switch (acctype)
                    {
                        // Account type 0 always logs in; past expiry errMsg is cleared and no
                        // warning is shown.
                        case 0:
                            if (_deadline == 1)
                            {
                                if (_dayDeadnum > 0)
                                {
                                    errMsg = string.Format("您的账号还有<span class=\"red\">{0}</span>天到期,账号到期以后客户端可继续登录,但是部分服务将无法使用.为了不影响您的正常使用请及时续费.",
                                                           _dayDeadnum);
                                }
                                else if (_dayDeadnum == 0)
                                {
                                    errMsg = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
                                }
                            }
                            else
                            {
                                errMsg = "";
                            }
                            canLogin = true;
                            break;
                        // Any other account type follows the same rules as Reader.
                        default:
                            if (_deadline == 1)
                            {
                                if (_dayDeadnum > 0)
                                {
                                    errMsg = string.Format("您的账号还有<span class=\"red\">{0}</span>天到期，账号到期以后，客户端将无法登录，为了不影响您的正常使用请及时续费.",
                                                           _dayDeadnum);
                                    canLogin = true;
                                }
                                else if (_dayDeadnum == 0)
                                {
                                    errMsg = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
                                    canLogin = true;
                                }
                            }
                            else
                            {
                                _viewModel.ErrorMessage = "账号到期客户端无法登录.";
                                canLogin = false;
                            }
                            break;
                    }
                    break;
                // Same rules as the Ebag branch.
                default:
                    switch (acctype)
                    {
                        case 0:
                            if (_deadline == 1)
                            {
                                if (_dayDeadnum > 0)
                                {
                                    errMsg = string.Format("您的账号还有<span class=\"red\">{0}</span>天到期,账号到期以后客户端可继续登录,但是部分服务将无法使用.为了不影响您的正常使用请及时续费.",
                                                           _dayDeadnum);
                                }
                                else if (_dayDeadnum == 0)
                                {
                                    errMsg = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
                                }
                            }
                            else
                            {
                                errMsg = "";
                            }
                            canLogin = true;
                            break;
                        default:
                            if (_deadline == 1)
                            {
                                if (_dayDeadnum > 0)
                                {
                                    errMsg = string.Format("您的账号还有<span class=\"red\">{0}</span>天到期，账号到期以后，客户端将无法登录，为了不影响您的正常使用请及时续费.",
                                                           _dayDeadnum);
                                    canLogin = true;
                                }
                                else if (_dayDeadnum == 0)
                                {
                                    errMsg = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
                                    canLogin = true;
                                }
                            }
                            else
                            {
                                _viewModel.ErrorMessage = "账号到期客户端无法登录.";
                                canLogin = false;
                            }
                            break;
                    }
                    break;
            }
            return canLogin;
        }
        #endregion
    }


    /// <summary>
    /// Status is text, so compare it as a string; UserInfo holds the profile fields.
    /// </summary>
    public class CaldarioModel
    {
        public string status { get; set; } //成功失败标志：成功：true;失败：false
        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// Plain string holder for an authorization-code reply and the credentials that go with it.
    /// </summary>
    public class CaldarioCode
    {
        public string status { get; set; } //跳转成功：success;跳转错误：error
        public string msg { get; set; }//错误提示信息
        public string code { get; set; } //授权码
        public string codeid { get; set; }
        public string redirect_uri { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// expires_in is kept as text, not a number.
    /// </summary>
    public class CaldarioToken
    {
        public string status { get; set; } //成功失败标志：成功：true;失败：false
        public string expires_in { get; set; }
        public string access_token { get; set; } //token不能为空且网关端和推送端必须一致，有效期24小时
    }

    /// <summary>
    /// Pairs a text status with a user id string.
    /// </summary>
    public class CaldarioUid
    {
        public string status { get; set; } //成功失败标志：成功：true;失败：false
        public string uid { get; set; }
    }
    /// <summary>
    /// All fields are strings, even the numeric-looking ids.
    /// </summary>
    public class UserInfo
    {
        public string classname { get; set; } //课程名称
        public string displayName { get; set; } //用户真实姓名
        public string fifthLevel { get; set; } //第五个ICS属性层次
        public string firsLevel { get; set; } //第一个ICS属性层次
        public string fourthLevel { get; set; } //第四个ICS属性层次
        public string gradename { get; set; } //年级名称
        public string id { get; set; } //用户SSO标识
        public string name { get; set; } //用户登录名
        public string roleId { get; set; } //角色编号
        public string schoolname { get; set; } //学校名称
        public string secondLevel { get; set; } //第二个ICS属性层次
        public string thirdLevel { get; set; } //第三个ICS属性层次
        public string userCourse { get; set; } //用户AD域中theirSubject字段
        public string userEmail { get; set; } //用户e-mail地址
        public string userOrg { get; set; } //用户组织最底层级
        public string userOrgName { get; set; } //用户最底层组织描述名称
        public string userSkin { get; set; } //用户主题皮肤选择，目前用户1,2,3 三个
        public string userTel { get; set; } //用户固定电话
        public string usergrade { get; set; } //用户年级ID
        public string xueduan { get; set; } //学段:XXX小
        public string year { get; set; } //学年:通默认
    }
}
