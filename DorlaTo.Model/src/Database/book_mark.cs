/*
 * Bookmark row tying a user to one page of a book. It stores both the local and platform IDs of
 * the book, so it can be matched either way.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 书签表：用户在图书某页上的书签
    /// </summary>
    public class book_mark : IEntity
    {
        public string id { get; set; }
        /// <summary>
        /// 本地图书ID(commidity.id)
        /// </summary>
        public string commdity_id { get; set; }
        /// <summary>
        /// 图书平台ID(commidity.platform_id)
        /// </summary>
        public string commdity_platform_id { get; set; }
        /// <summary>
        /// 用户平台ID
        /// </summary>
        public string user_platform_id { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no page.
        /// </summary>
        public long? page_index { get; set; }
        public string label { get; set; }
        /// <summary>
        /// Stored as text, not as a date value.
        /// </summary>
        public string create_time { get; set; }
    }
}
