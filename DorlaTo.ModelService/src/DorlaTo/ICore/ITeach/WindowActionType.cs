namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件的窗口动作
    /// </summary>
    public enum WindowActionType
    {
        /// <summary>
        /// 显示
        /// </summary>
        Show,
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide
    }
}
