/*
 * Page row within a flow node. It holds the page's order, position and size, a reference to its
 * background fill and its thumbnail file name. Copy overwrites this instance from another page
 * through EmitMapper.
 */
using EmitMapper;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 教学工程的页面表
    /// </summary>
    public class teach_page : IEntity
    {
        /// <summary>
        /// 复制一个teach_page对象的值到本对象
        /// </summary>
        public void Copy(teach_page other)
        {
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<teach_page, teach_page>();
            // Updates this object in place, so PageModel wrappers holding it see the copied
            // values.
            maper.Map(other, this);
        }

        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 页面在结点中的序号
        /// </summary>
        public long? page_index { get; set; }
        /// <summary>
        /// 背景填充(fill.id)
        /// </summary>
        public string back_fill_id { get; set; }
        /// <summary>
        /// Geometry is nullable, so a page may have no stored position or size.
        /// </summary>
        public long? x { get; set; }
        public long? y { get; set; }
        public long? width { get; set; }
        public long? height { get; set; }
        /// <summary>
        /// 缩略图文件名
        /// </summary>
        public string thumbFileName { get; set; }
        /// <summary>
        /// 所属结点(teach_flow_node.id)
        /// </summary>
        public string flow_node_id { get; set; }
    }
}
