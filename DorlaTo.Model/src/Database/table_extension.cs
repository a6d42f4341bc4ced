namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 表扩展字段：tableName 表中 id 为 tableValue 的行的扩展属性文本(ext0)，ext1 为所属工程ID
    /// </summary>
    public class table_extension : IEntity
    {
        public string id { get; set; }
        public string tableName { get; set; }
        public string tableValue { get; set; }
        public string ext0 { get; set; }
        public string ext1 { get; set; }
    }
}
