/*
 * Exposes the four images in the Nhomework folder as static Bitmap properties of ImageResource;
 * return has _down, _over and _up variants, and every read reloads through GetImagesPath and
 * FromFile. The capital N of the folder is kept in both names.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：作业
    /// </summary>
    public partial class ImageResource
    {
        public static Bitmap Nhomework_return_down
        {
            get { return FromFile(GetImagesPath("Nhomework\\return_down.png")); }
        }

        public static Bitmap Nhomework_return_over
        {
            get { return FromFile(GetImagesPath("Nhomework\\return_over.png")); }
        }

        public static Bitmap Nhomework_return_up
        {
            get { return FromFile(GetImagesPath("Nhomework\\return_up.png")); }
        }

        public static Bitmap Nhomework_srch_hmw
        {
            get { return FromFile(GetImagesPath("Nhomework\\srch_hmw.png")); }
        }
    }
}
