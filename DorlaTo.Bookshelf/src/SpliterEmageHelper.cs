/*
 * Supplies the gray horizontal shelf divider image. The getter calls ImageResource.FromFile on
 * every access and keeps no copy of its own.
 */
using System.Drawing;
using DorlaTo.Common.Res;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书架的分隔线图片
    /// </summary>
    public static class SpliterEmageHelper
    {
        /// <summary>
        /// 灰色水平分隔线（img\bookshelf\spliter\horizontal_gray.png）
        /// </summary>
        public static Image SpHorizontalGrayImg
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("bookshelf\\spliter\\horizontal_gray.png")); }
        }
    }
}
