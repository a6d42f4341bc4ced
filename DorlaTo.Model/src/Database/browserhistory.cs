/*
 * One row per shop item a user viewed. The item is identified by its platform ID, and the viewing
 * time is kept as text.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 商城浏览记录表
    /// </summary>
    public class browserhistory : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 商品平台ID
        /// </summary>
        public string platform_id { get; set; }
        public string user_id { get; set; }
        /// <summary>
        /// 浏览时间（DateTime.ToString()文本）
        /// </summary>
        public string browsertime { get; set; }
        public string html { get; set; }
    }
}
