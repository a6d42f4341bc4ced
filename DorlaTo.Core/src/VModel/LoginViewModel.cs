/*
 * Holds the login form's state and runs the login. Bind connects control properties to Account,
 * Password, Auto and RemberPassword through WinForms data binding. That binding listens to the
 * PropertyChanged events that SetProperty raises. loginClick checks the input on the calling
 * thread, raises Logining, copies the inputs and runs ServerAuth on a task. The task judges the
 * outcome from ErrorMessage and the global user, then raises Logined. EncropyPassword and
 * DecropyPassword convert stored passwords with a fixed AES key and IV.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using DorlaTo.Common.Global;
using DorlaTo.Core.Factory;
using DorlaTo.Core.Models;
using DorlaTo.Core.OAuth;
using DorlaTo.Core.View;
using DorlaTo.DataAccess;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using DorlaTo.Model.ServerModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Core.VModel
{
    /// <summary>
    /// 登录视图模型: Account、Password、Auto、RemberPassword 经 Bind 与控件双向绑定;
    /// loginClick 在后台线程执行 ServerAuth.Authentication, 结果由 Logined 报告
    /// ("ok" 成功, "error" 失败, 原因在 ErrorMessage)
    /// </summary>
    public class LoginViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 本地保存密码的对称加密密钥
        /// </summary>
        private static readonly byte[] PasswordKey = Encoding.ASCII.GetBytes("DorlaTo.Login.K1");
        /// <summary>
        /// Both arrays are 16 ASCII bytes, giving a 128-bit key and an IV the size of one AES
        /// block. Values saved with other bytes would no longer decrypt to the original password.
        /// </summary>
        private static readonly byte[] PasswordIV = Encoding.ASCII.GetBytes("DorlaTo.Login.V1");

        /// <summary>
        /// 登录视图命令的 CommandID 组
        /// </summary>
        private static readonly Guid CommandGroup = new Guid("3aefa040-2752-4eb3-bac0-1e4e1c6367c3");

        private readonly ILog _logger = LogManager.GetLogger("moduleCore");
        private string _account = "";
        private string _password = "";
        private bool _auto;
        private bool _remberPassword;

        public LoginViewModel()
        {
            // Set only here; LastLogingUser and RemoveUser read and delete users through it.
            Repository = DaoFactory.CreateUserDao();
            loginClick = new ActionCommand(new CommandID(CommandGroup, 1), "loginClick", Login, null);
            registerClick = new ActionCommand(new CommandID(CommandGroup, 2), "registerClick", () => Process.Start(new Uri(MyApp.HostUri, "student/registered/agreement.html").ToString()), null);
            passwordClick = new ActionCommand(new CommandID(CommandGroup, 3), "passwordClick", () => Process.Start(MyApp.HostUri.ToString()), null);
            activieClick = new ActionCommand(new CommandID(CommandGroup, 4), "activieClick", Activate, null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 登录开始 (界面线程)
        /// </summary>
        public event Action<string> Logining;

        /// <summary>
        /// 登录结束, 可能在后台线程
        /// </summary>
        public event Action<string> Logined;

        public IUserDao Repository { get; private set; }

        /// <summary>
        /// Written by Login on the UI thread, then on the task, and read by ServerAuth. Read it
        /// only after Logined has fired.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 当前登录用户, 即 GlobalVariant.Instance.User: ServerAuth sets it before it creates the
        /// user folders, which are named after GlobalVariant.Instance.User.
        /// </summary>
        public app_user LoginUser
        {
            // Shared global state: assigning null here also clears the user that the rest of the
            // program sees.
            get { return GlobalVariant.Instance.User; }
            set { GlobalVariant.Instance.User = value; }
        }

        /// <summary>
        /// 最后登录的用户 (SystemConfig.LastLoginUserAccount), 没有时为 null
        /// </summary>
        public app_user LastLogingUser
        {
            get
            {
                var config = GlobalVariant.Instance.SystemConfig;
                // A missing SystemConfig is treated like an unset account, so the getter returns
                // null instead of throwing.
                string account = config == null ? null : config.LastLoginUserAccount;
                app_user user;
                // An empty account short-circuits, so no lookup is made for "".
                if (string.IsNullOrEmpty(account) || !Repository.TryGetUser(u => u.account == account, out user))
                {
                    return null;
                }
                return user;
            }
        }

        public string Account
        {
            get { return _account; }
            // Null is stored as "", so Login can call Trim and Length without a null check.
            set { SetProperty(ref _account, value ?? "", "Account"); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value ?? "", "Password"); }
        }

        public bool Auto
        {
            get { return _auto; }
            set { SetProperty(ref _auto, value, "Auto"); }
        }

        public bool RemberPassword
        {
            get { return _remberPassword; }
            set { SetProperty(ref _remberPassword, value, "RemberPassword"); }
        }

        public ICommand loginClick { get; private set; }

        /// <summary>
        /// 在浏览器中打开平台的注册协议页
        /// </summary>
        public ICommand registerClick { get; private set; }

        /// <summary>
        /// 在浏览器中打开平台网站找回密码
        /// </summary>
        public ICommand passwordClick { get; private set; }

        public ICommand activieClick { get; private set; }

        /// <summary>
        /// 登录窗体显示后隐藏欢迎屏
        /// </summary>
        public void HideSplash()
        {
            Splash.End();
        }

        /// <summary>
        /// 登录成功后显示欢迎屏, 直到主窗体加载完
        /// </summary>
        public void ShowSplash()
        {
            Splash.Start();
        }

        public void RemoveUser(app_user user)
        {
            Repository.DeleteUser(user);
        }

        /// <summary>
        /// 控件属性与视图模型属性双向绑定, 如 Bind(txtPassword, t => t.Text, vm => vm.Password).
        /// The control writes back on its "&lt;Property&gt;Changed" event.
        /// </summary>
        public void Bind<TControl, TValue>(TControl control, Expression<Func<TControl, TValue>> controlProperty, Expression<Func<LoginViewModel, TValue>> modelProperty)
            where TControl : Control
        {
            // OnPropertyChanged writes the control's value back as soon as it changes, not on
            // validation. Names come from the lambdas, so vm => vm.Password binds to "Password".
            control.DataBindings.Add(GetName(controlProperty.Body), this, GetName(modelProperty.Body), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// 密码加密后保存到本地数据库 (Base64); DecropyPassword 还原
        /// </summary>
        public static string EncropyPassword(string password)
        {
            // Null and "" both map to "", so an empty stored value means no saved password.
            if (string.IsNullOrEmpty(password))
            {
                return "";
            }
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(PasswordKey, PasswordIV))
            {
                byte[] data = Encoding.UTF8.GetBytes(password);
                // Aes.Create defaults to CBC with PKCS7 padding. A 5-byte password pads to one
                // 16-byte block, which is 24 Base64 characters.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// A value that was not made by EncropyPassword gives "".
        /// </summary>
        public static string DecropyPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return "";
            }
            try
            {
                using (var aes = Aes.Create())
                using (var decryptor = aes.CreateDecryptor(PasswordKey, PasswordIV))
                {
                    // Non-Base64 text throws FormatException here, and a wrong key or corrupt data
                    // throws CryptographicException on padding. Both are mapped to "".
                    byte[] data = Convert.FromBase64String(password);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        private void Login()
        {
            // ServerAuth stops at any message left from an earlier attempt, so it is cleared here.
            ErrorMessage = "";
            // Cleared before the task starts, so a user left from an earlier login cannot be
            // mistaken for success in the check after Authentication.
            LoginUser = null;
            // Whitespace-only accounts are rejected, but the password is not trimmed, so spaces in
            // it are kept.
            if (Account.Trim().Length == 0)
            {
                ErrorMessage = "请输入帐号";
            }
            else if (Password.Length == 0)
            {
                ErrorMessage = "请输入密码";
            }
            // A validation error raises Logined("error") at once, on this thread, without any
            // Logining.
            if (ErrorMessage.Length > 0)
            {
                OnLogined("error");
                return;
            }

            OnLogining("logining");
            // The inputs are copied before the task starts, so edits that bindings make while it
            // runs do not change what is authenticated.
            string account = Account.Trim();
            string password = Password;
            bool auto = Auto;
            bool remberPassword = RemberPassword;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // ServerAuth receives this view model; its outcome is read back below only
                    // through ErrorMessage and LoginUser.
                    new ServerAuth(this).Authentication(account, password, auto, remberPassword);
                }
                catch (Exception ex)
                {
                    _logger.Error("登录异常", ex);
                    // Any exception becomes a message, which forces the failure branch below.
                    ErrorMessage = "系统异常";
                }
                // Authentication returns true on failures too; success is a saved user and no message.
                if (string.IsNullOrEmpty(ErrorMessage) && LoginUser != null)
                {
                    LoginUser.IsLogined = true;
                    _logger.InfoFormat("登录成功:{0}", account);
                    OnLogined("ok");
                }
                else
                {
                    if (string.IsNullOrEmpty(ErrorMessage))
                    {
                        // The fallback reason for a failure that left no message and no user.
                        ErrorMessage = "登录失败";
                    }
                    // Also clears any user that ServerAuth set before failing, so a half-finished
                    // login is not kept globally.
                    LoginUser = null;
                    _logger.InfoFormat("登录失败:{0} {1}", account, ErrorMessage);
                    // Raised on the task's thread, as is the "ok" call above, so handlers that
                    // touch controls must marshal to the UI thread.
                    OnLogined("error");
                }
            });
        }

        /// <summary>
        /// 激活帐号: 分支的激活视图为当前帐号设置新帐号、姓名和密码, 成功后填入新帐号和密码
        /// </summary>
        private void Activate()
        {
            // If the view that ActivedView returns is not a Form, nothing is shown and the fields
            // stay unchanged.
            var view = ThirdOauthFactory.GetInstance().GetThirdAuth().ActivedView(new ProtectedQuestions(), this, Account, Password);
            var form = view as Form;
            if (form == null)
            {
                return;
            }
            using (form)
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Going through the setters raises PropertyChanged, so the bound text boxes
                    // show the new account and password.
                    Account = view.Acount;
                    Password = view.Password;
                }
            }
        }

        private void OnLogining(string message)
        {
            // Copying the handler first means that an unsubscribe between the null test and the
            // call cannot cause a NullReferenceException.
            var handler = Logining;
            if (handler != null)
            {
                handler(message);
            }
        }

        private void OnLogined(string message)
        {
            var handler = Logined;
            if (handler != null)
            {
                handler(message);
            }
        }

        private void SetProperty<T>(ref T field, T value, string name)
        {
            // Equal values raise no event, which stops a bound control and the model from echoing
            // the same value back and forth.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private static string GetName(Expression body)
        {
            // Only a plain member access works. A body such as t => t.Text.Trim() is a method call
            // and makes this cast throw InvalidCastException.
            return ((MemberExpression)body).Member.Name;
        }
    }
}
