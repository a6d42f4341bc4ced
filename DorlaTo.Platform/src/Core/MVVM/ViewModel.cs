namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// 视图模型的基类
    /// </summary>
    public abstract class ViewModel
    {
    }
}
