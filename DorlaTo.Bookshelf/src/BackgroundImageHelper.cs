/*
 * Static holders for the bookshelf's shared background images, one per region. These are plain
 * auto-properties, so assigning a new image does not dispose the previous one.
 */
using System.Drawing;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书架各部分共用的背景图（左、中、上、右、下、整体），由使用的界面设置，书架关闭时释放
    /// </summary>
    public static class BackgroundImageHelper
    {
        public static Image LeftImage { get; set; }
        public static Image MiddleImage { get; set; }
        public static Image TopImage { get; set; }
        public static Image RightTotalImage { get; set; }
        public static Image ButtomImage { get; set; }
        public static Image TotalImage { get; set; }
    }
}
