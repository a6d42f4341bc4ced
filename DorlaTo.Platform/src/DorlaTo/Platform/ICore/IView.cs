namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 视图
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// 视图名称
        /// </summary>
        string ViewName { get; set; }

        /// <summary>
        /// 关闭视图
        /// </summary>
        bool CloseView(params object[] paramters);

        /// <summary>
        /// 显示视图
        /// </summary>
        void ShowView(params object[] paramters);
    }
}
