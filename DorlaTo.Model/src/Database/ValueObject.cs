namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 值对象基类，tableName 为对应的表名（转换为XML时作为根节点名）。
    /// tableName 不是公有字段，所以不会被 VoConvert 当作数据字段写出。
    /// </summary>
    public class ValueObject
    {
        /// <summary>
        /// 对应的表名
        /// </summary>
        protected string tableName;

        /// <summary>
        /// 获取对应的表名
        /// </summary>
        public string GetTableName()
        {
            return tableName;
        }
    }
}
