/*
 * Builds the app_user used for automatic login. It takes an organisation ticket from the first
 * launch argument. With a ticket, it resolves the account on the server, stores the returned user
 * info in GlobalVariant and uses the centre user key, syncing the account first when no key
 * exists. Without a ticket, or when any step of that path throws, it falls back to the first user
 * in the local user table. It returns null when no account was found or when anything outside that
 * fallback throws.
 */
using System;
using System.Linq;
using log4net;
using DorlaTo.Model.Database;
using DorlaTo.Common.CharHelper;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Common.Global;

namespace DorlaTo.ModelService.ResPlatformService
{
    public class ResPlatformUserHelper
    {
        private ILog _logger = LogManager.GetLogger("ResPlatformUserHelper");

        /// <summary>
        /// 获得通用平台用户
        /// </summary>
        /// <returns></returns>
        public app_user GetUser()
        {
            try
            {
                app_user user = new app_user();
                string account = null;
                #region 获取机构id
                // Loaded up front so that both the no-ticket path and the catch block can fall
                // back to the first stored user.
                var userL = MyApp.Facade.DaoLayer().CreateUserDao().GetUsersByCriteria(f => true);
                try
                {
                    string orgTicket = null;
                    var args = DomainHelper.GetDomainValue<string[]>("args");
                    if (args != null && args.Length >= 1)
                    {
                        orgTicket = args[0];
                    }
                    else
                    {
                        // With no launch argument a built-in ticket is used, so the no-ticket
                        // branch below is reached only when the first argument is null or empty.
                        orgTicket = "<DEFAULT_ORG_TICKET>";
                    }                    
                    _logger.Debug("票据：" + (string.IsNullOrEmpty(orgTicket) ? "" : "***"));
                    if (string.IsNullOrEmpty(orgTicket))
                    {
                        _logger.Debug("进入没有票据登陆！");
                        if (userL.Count() > 0)
                        {
                            // The first stored user wins, and account and user.account are set
                            // together.
                            account = user.account = userL.FirstOrDefault().account;
                        }
                        else
                        {
                            _logger.Debug("没有用户登陆过");
                        }
                    }
                    else
                    {
                        UserResInfo userResInfo = new UserResInfo();
                        account = userResInfo.Getorgacount(orgTicket);
                        UserInfSvrManager svr = new UserInfSvrManager();
                        var params1 = svr.user_getUserInfoByOrgAccount(account);
                        GlobalVariant.Instance.Userinfo = params1;
                        //同步
                        if (string.IsNullOrEmpty(params1.result.sysUser.center_user_key))
                        {
                            user.account = svr.accountSync(account, params1.result.sysUser.School_Org_id);
                        }                        
                        else
                        {
                            user.account = params1.result.sysUser.center_user_key;
                        }

                        _logger.Debug("机构id：" + user.account);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the ticket path, including a failed server call, lands here
                    // and takes the same fallback as an empty ticket.
                    _logger.Debug(ex);
                    _logger.Debug("进入没有票据登陆！");
                    if (userL.Count() > 0)
                    {
                        account = user.account = userL.FirstOrDefault().account;
                    }
                    else
                    {
                        _logger.Debug("没有用户登陆过");
                    }
                }

                user.password = "123456";
                user.remember_password = 0;
                user.auto_login = 1;
                #endregion
                // The check uses the local account variable, so in the ticket branch it depends on
                // Getorgacount rather than on the synced user.account.
                if (string.IsNullOrEmpty(account))
                {
                    user = null;
                }



                return user;
            }
            catch (Exception ex)
            {
                _logger.Debug(ex);
                return null;
            }



        }

    }
}
