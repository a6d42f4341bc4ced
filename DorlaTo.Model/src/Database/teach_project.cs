using EmitMapper;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 教学工程表，id 与工程的 commidity.id 相同
    /// </summary>
    public class teach_project : IEntity
    {
        /// <summary>
        /// 复制一个teach_project对象的值到本对象
        /// </summary>
        public void Copy(teach_project other)
        {
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<teach_project, teach_project>();
            maper.Map(other, this);
        }

        public string id { get; set; }
        /// <summary>
        /// 默认页面填充(fill.id)
        /// </summary>
        public string def_page_fill_id { get; set; }
        /// <summary>
        /// 页面模板名
        /// </summary>
        public string page_prefix { get; set; }
        public string tag { get; set; }
    }
}
