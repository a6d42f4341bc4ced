namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 用户配置表：一行一个配置项，按 group 区分类别
    /// （""为用户/系统配置，"tool"为工具箱工具，"bookref"为图书引用）
    /// </summary>
    public class app_user_config : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 配置项名称（配置属性名、工具备注或学科）
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 配置项的值（文本）
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public string group { get; set; }
        /// <summary>
        /// 所属用户，系统配置为空
        /// </summary>
        public string user_id { get; set; }
        public string tag1 { get; set; }
        public string tag2 { get; set; }
        public string tag3 { get; set; }
    }
}
