/*
 * A resource placed inside an item. It points to its owner through commidity_id and
 * commidity_platform_id, and it can point to a parent resource through parentid. It stores file
 * details, a local path, and layout values for position, size, rotation, layer and transparency.
 * Most numbers are nullable, so an unset value stays different from zero, while is_def_open is a
 * plain Int64 that defaults to 0.
 */
using System;
using EmitMapper;

namespace DorlaTo.Model.Database
{
    public class resource : IEntity
    {
        /// <summary>
        /// 复制一个resource对象
        /// </summary>
        /// <param name="res"></param>
        public void Copy(resource res)
        {
            // The mapper for this type pair comes from the default EmitMapper manager. Every
            // matching member of res is written onto this existing object, so anyone already
            // holding it sees the new values.
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<resource, resource>();
            maper.Map(res, this);
        }

        /// <summary>
        /// The resource's own key, separate from commidity_id, which names the owning item.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 对应商品ID
        /// </summary>
        public string commidity_id { get; set; }
        /// <summary>
        /// 平台ID
        /// </summary>
        public string commidity_platform_id { get; set; }
        /// <summary>
        /// book_name is a separate string. Nothing in this class keeps it in step with the owning
        /// item's name.
        /// </summary>
        public string book_name { get; set; }
        /// <summary>
        /// 资源排序
        /// </summary>
        public Int64? index_id { get; set; }
        /// <summary>
        /// 章节ID
        /// </summary>
        public string chapter_id { get; set; }
        /// <summary>
        /// 章节名称
        /// </summary>
        public string chapter_name { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string filename { get; set; }
        /// <summary>
        /// 文件格式
        /// </summary>
        public string format_name { get; set; }
        /// <summary>
        /// 文件格式（扩展名）
        /// </summary>
        public string res_format { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public Int64? size { get; set; }
        /// <summary>
        /// 元素X坐标
        /// </summary>
        public double? x { get; set; }
        /// <summary>
        /// 元素Y坐标
        /// </summary>
        public double? y { get; set; }
        /// <summary>
        /// 元素宽度
        /// </summary>
        public double? width { get; set; }
        /// <summary>
        /// 元素高度
        /// </summary>
        public double? height { get; set; }
        /// <summary>
        /// 元素旋转角度
        /// </summary>
        public double? rotation { get; set; }
        /// <summary>
        /// 层级
        /// </summary>
        public Int64? layer { get; set; }
        /// <summary>
        /// 透明度
        /// </summary>
        public double? alpha { get; set; }
        /// <summary>
        /// 是否锁定元素(0:锁定 1:不锁定)
        /// </summary>
        public Int64? is_locked { get; set; }
        /// <summary>
        /// 默认是否自动打开 0不打开 1打开
        /// </summary>
        public Int64 is_def_open { get; set; }
        /// <summary>
        /// 特性特殊存储
        /// </summary>
        public string attributes { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 是否热区:0:否 1:是
        /// </summary>
        public Int64? is_hotzone { get; set; }

        /// <summary>
        /// 绝对路径(在本机的完整路径)
        /// </summary>
        public string path { get; set; }
        /// <summary>
        /// 资源类型
        /// </summary>
        public string res_type { get; set; }
        /// <summary>
        /// 资源类型名称
        /// </summary>
        public string res_type_name { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string create_time { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public string last_chage_time { get; set; }
        /// <summary>
        /// 平台-用户ID
        /// </summary>
        public string user_platform_id { get; set; }
        /// <summary>
        /// 媒体内容类型
        /// </summary>
        public string res_content_type { get; set; }
        /// <summary>
        /// 媒体内容类型名称
        /// </summary>
        public string res_content_type_name { get; set; }
        /// <summary>
        /// 媒体类型
        /// </summary>
        public string res_media_type { get; set; }
        /// <summary>
        /// 媒体类型名称
        /// </summary>
        public string res_media_type_name { get; set; }
        /// <summary>
        /// 父资源ID
        /// </summary>
        public string parentid { get; set; }
        /// <summary>
        /// 适应类型(0:原始 1:拉伸 2:等比 3:等比裁剪)
        /// </summary>
        public string adaptive_type { get; set; }
    }
}
