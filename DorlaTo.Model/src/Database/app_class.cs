/*
 * Holds one teaching-class row as a local table entity, with its name, number and creator's ID.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 教学班表，id 由数据库自增生成
    /// </summary>
    public class app_class : IEntity
    {
        public long id { get; set; }
        public string class_name { get; set; }
        public string class_num { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string s_create_id { get; set; }
    }
}
