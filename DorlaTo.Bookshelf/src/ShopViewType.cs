namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 用户购买页面用来区分  书籍 = 0 或者 微课 = 1
    /// </summary>
    public enum ShopViewType
    {
        /// <summary>
        /// The summary names only 0 and 1; VIDEO = 2 is a third value.
        /// </summary>
        BOOK = 0, TASS = 1,//视频，微课
        VIDEO = 2//视频，原有模块
    }
}
