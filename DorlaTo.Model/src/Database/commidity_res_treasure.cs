/*
 * Small record of source, year and edition for an item keyed by id and platform_id.
 */
using EmitMapper;

namespace DorlaTo.Model.Database
{
    public class commidity_res_treasure : IEntity
    {
        /// <summary>
        /// 复制一个commidity_res_treasure对象
        /// </summary>
        /// <param name="comEx"></param>
        public void Copy(commidity_res_treasure comEx)
        {
            // Copy fills this instance from comEx through EmitMapper instead of creating a new
            // object.
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<commidity_res_treasure, commidity_res_treasure>();
            maper.Map(comEx, this);
        }

        public string id { get; set; }
        public string platform_id { get; set; }
        public string source { get; set; }
        /// <summary>
        /// year is a plain long, so an unset value reads as 0.
        /// </summary>
        public long year { get; set; }
        public string book_edtion { get; set; }
    }
}
