/*
 * The base login form: it keeps the view model and a CommandManager. It triggers auto-login after
 * the form is shown.
 */
using DorlaTo.Core.VModel;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 登录窗体基类: FrmViewBase 的标题栏和按钮, 加上视图模型和命令绑定
    /// </summary>
    public class LoginViewDesign : FrmViewBase, ILoginView
    {
        public LoginViewDesign(LoginViewModel vm)
        {
            ViewModel = vm;
            CommandManager = new CommandManager();
        }

        public LoginViewModel ViewModel { get; private set; }

        /// <summary>
        /// 把视图模型的命令绑定到控件事件
        /// </summary>
        public CommandManager CommandManager { get; private set; }

        /// <summary>
        /// 自动登录: 显示后(派生窗体在 base.OnShown 之后绑定上次登录的用户)勾了自动登录和记住密码时,
        /// 如同点了登录
        /// </summary>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // BeginInvoke delays the check until the derived OnShown has bound the last user.
            // Login runs only when both Auto and RemberPassword are set.
            BeginInvoke(new System.Action(() => { if (ViewModel.Auto && ViewModel.RemberPassword) ViewModel.loginClick.Execute(new CommandContext(null, this)); }));
        }
    }
}
