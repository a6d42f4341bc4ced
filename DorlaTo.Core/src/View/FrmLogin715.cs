using DorlaTo.Core.VModel;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 分支登录视图 (AbstractThirdOauth.LoginView 的默认结果), 与 FrmLoginView 相同
    /// </summary>
    public class FrmLogin715 : FrmLoginView
    {
        public FrmLogin715(LoginViewModel vm)
            : base(vm)
        {
        }
    }
}
