namespace DorlaTo.ICore.UI
{
    /// <summary>
    /// 作业模块的界面服务，由作业模块注册到界面层（MyApp.Facade.UILayer()）
    /// </summary>
    public interface IHomeWorkUI
    {
        /// <summary>
        /// 打开习题集
        /// </summary>
        void OpenXtzView();
    }
}
