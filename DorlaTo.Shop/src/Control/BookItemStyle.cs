/*
 * Kinds of shop item a product block can be drawn as.
 */
namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 商品块的样式：电子书、教辅、多媒体书、视频课堂
    /// </summary>
    public enum BookItemStyle
    {
        BOOK,
        TASS,
        MBOOK,
        VIDEO
    }
}
