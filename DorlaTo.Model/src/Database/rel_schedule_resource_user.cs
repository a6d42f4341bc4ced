/*
 * Entity carrying only its id key, so the table takes part in the entity model.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 课程-资源-用户关系表（只在EF模型中列出，程序不读写）
    /// </summary>
    public class rel_schedule_resource_user : IEntity
    {
        public string id { get; set; }
    }
}
