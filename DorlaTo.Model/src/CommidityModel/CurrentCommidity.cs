/*
 * Holds one open commodity of each kind and picks the textbook, or failing that the teaching aid,
 * as the current book.
 */
namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// 当前打开的商品：教材、教辅、多媒体书和特色资源各占一个位置，由各类商品的打开动作设置
    /// </summary>
    public class CurrentCommidity
    {
        public TeachMatlModel TeachMatlModel { get; set; }

        public TeachAssModel TeachAssModel { get; set; }

        public MultimediaBookModel MultimediaBookModel { get; set; }

        public ExcResourceModel ExcResourceModel { get; set; }

        /// <summary>
        /// 当前的教材，没有打开教材时为当前的教辅
        /// </summary>
        public BookModel CurrentMatOrAssModel
        {
            // The cast lets ?? choose between two different types; if both are null, the result is
            // null.
            get { return (BookModel)TeachMatlModel ?? TeachAssModel; }
        }

        /// <summary>
        /// 复制出一个新的当前商品，各位置指向同样的模型
        /// </summary>
        public CurrentCommidity Clone()
        {
            // Shallow copy: the clone and the original share model objects, so a change made to a
            // model through one shows in the other, while reassigning a slot does not.
            return (CurrentCommidity)MemberwiseClone();
        }
    }
}
