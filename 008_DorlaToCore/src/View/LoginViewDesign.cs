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
    }
}
