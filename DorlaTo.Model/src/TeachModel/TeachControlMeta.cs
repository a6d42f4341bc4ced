namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 一种教学内容类型的描述（见 TeachControlMetas）
    /// </summary>
    public class TeachControlMeta
    {
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 类型ID，保存在资源的 res_media_type 中
        /// </summary>
        public string TypeID { get; set; }

        /// <summary>
        /// 控件名
        /// </summary>
        public string ControlName { get; set; }

        /// <summary>
        /// 可打开的文件扩展名（小写，不带点）
        /// </summary>
        public string[] ExtNames { get; set; }

        /// <summary>
        /// 默认扩展名
        /// </summary>
        public string DefExtName { get; set; }
    }
}
