/*
 * Keeps shop cover images on disk as PNG files named by commodity id, in a folder under the
 * application's base directory. The folder is created on first save.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 书城封面的本地缓存：程序目录下cache/shop，文件名为商品id.png
    /// </summary>
    public class ClientShopHelper
    {
        /// <summary>
        /// 缓存目录，以分隔符结尾
        /// </summary>
        public string CachePath
        {
            // Rebuilt on each read; the trailing separator lets callers append "id.png" by plain
            // concatenation.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cache", "shop") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 把封面存为缓存文件（目录不存在时建立）；图片为null时不存
        /// </summary>
        public void SavelocalCache(Bitmap bitmap, string comId)
        {
            if (bitmap == null)
            {
                return;
            }
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(CachePath);
            bitmap.Save(CachePath + comId + ".png", ImageFormat.Png);
        }
    }
}
