/*
 * Fill settings linked to a resource through resource_id. The type, direction and start and end
 * colour values are nullable numbers. Copy overwrites this instance from another object through
 * EmitMapper.
 */
using System;
using EmitMapper;

namespace DorlaTo.Model.Database
{
    public class fill : IEntity
    {
        /// <summary>
        /// 复制一个fill对象
        /// </summary>
        /// <param name="comEx"></param>
        public void Copy(fill comEx)
        {
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<fill, fill>();
            maper.Map(comEx, this);
        }

        public string id { get; set; }
        public Int64? type { get; set; }
        public Int64? direction { get; set; }
        public Int64? start_clr { get; set; }
        public Int64? end_clr { get; set; }
        public string resource_id { get; set; }
    }
}
