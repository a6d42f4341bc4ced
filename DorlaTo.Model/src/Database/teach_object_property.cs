/*
 * One name/value property of a resource, linked by res_id. Copy overwrites this instance from
 * another row of the same type through EmitMapper.
 */
using EmitMapper;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 教学对象属性表：资源(res_id)的一个属性一行
    /// </summary>
    public class teach_object_property : IEntity
    {
        /// <summary>
        /// 复制一个teach_object_property对象的值到本对象
        /// </summary>
        public void Copy(teach_object_property other)
        {
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<teach_object_property, teach_object_property>();
            // Writes into this instance, so every holder of the object sees the copied values.
            maper.Map(other, this);
        }

        public string id { get; set; }
        /// <summary>
        /// 所属资源(resource.id)
        /// </summary>
        public string res_id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// The value is kept as text whatever its kind.
        /// </summary>
        public string the_value { get; set; }
        public string description { get; set; }
    }
}
