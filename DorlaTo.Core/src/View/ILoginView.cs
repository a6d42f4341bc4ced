namespace DorlaTo.Core.View
{
    /// <summary>
    /// 登录视图
    /// </summary>
    public interface ILoginView
    {
    }
}
