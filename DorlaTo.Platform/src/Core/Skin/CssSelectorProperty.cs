namespace DorlaTo.Platform.Core.Skin
{
    /// <summary>
    /// 选择器中的一条属性设置
    /// </summary>
    public class CssSelectorProperty
    {
        /// <summary>
        /// 控件属性名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 属性值（字符串，按属性类型转换）
        /// </summary>
        public string Value { get; set; }
    }
}
