/*
 * Local row of the server data dictionary. Entries form a tree through parent_id and the
 * cascade_dic_ids chain, with level and sort order kept per row.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 系统字典表（由服务器同步），parent_id 为上级字典ID
    /// </summary>
    public class sys_dic : IEntity
    {
        /// <summary>
        /// Non-nullable key that parent_id of child rows refers to.
        /// </summary>
        public long id { get; set; }
        public long? parent_id { get; set; }
        public string dic_name { get; set; }
        public long? dic_level { get; set; }
        public long? dic_orderby { get; set; }
        /// <summary>
        /// 状态，"active"为可用
        /// </summary>
        public string dic_status { get; set; }
        public long? child_count { get; set; }
        /// <summary>
        /// 上级字典ID链
        /// </summary>
        public string cascade_dic_ids { get; set; }
        /// <summary>
        /// The @ prefix is needed because operator is a C# keyword; the member name stays operator.
        /// </summary>
        public string @operator { get; set; }
    }
}
