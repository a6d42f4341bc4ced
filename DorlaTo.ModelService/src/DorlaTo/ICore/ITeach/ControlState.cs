namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件在页面上的状态
    /// </summary>
    public enum ControlState
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,
        /// <summary>
        /// 选中
        /// </summary>
        Selected,
        /// <summary>
        /// 编辑中
        /// </summary>
        Editing
    }
}
