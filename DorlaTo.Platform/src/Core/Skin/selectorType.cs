namespace DorlaTo.Platform.Core.Skin
{
    /// <summary>
    /// 选择器类别
    /// </summary>
    public enum selectorType
    {
        /// <summary>
        /// 按控件类型匹配
        /// </summary>
        cClass,
        /// <summary>
        /// 按控件名匹配
        /// </summary>
        cName
    }
}
