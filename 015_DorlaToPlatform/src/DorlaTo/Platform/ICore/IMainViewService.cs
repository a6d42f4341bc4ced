namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 主窗体服务
    /// </summary>
    public interface IMainViewService
    {
        void SetNetWorkState(int online);
    }
}
