/*
 * Keeps in memory the icon for each resource format under resourcesimg\format, one Bitmap per
 * normalised format, shared through a single static instance and guarded by locking the cache
 * dictionary.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DorlaTo.Common.Res;

namespace DorlaTo.Common.ResManager
{
    /// <summary>
    /// 资源格式（扩展名）的图标：img\resourcesimg\format\格式.png，读过的图标留在内存里
    /// </summary>
    public class ResImageHelper
    {
        private static readonly ResImageHelper _instance = new ResImageHelper();
        private readonly Dictionary<string, Bitmap> _images = new Dictionary<string, Bitmap>();

        public static ResImageHelper GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 格式的图标，不区分大小写；没有这一格式的图标时为null
        /// </summary>
        public Bitmap GetImageByFormat(string format)
        {
            // null becomes empty, dots at either end are trimmed and case is lowered, so ".PDF"
            // and "pdf" both map to pdf.png; spaces are not removed.
            string key = (format ?? string.Empty).Trim('.').ToLowerInvariant();
            lock (_images)
            {
                Bitmap image;
                if (!_images.TryGetValue(key, out image))
                {
                    string file = ImageResource.GetImagesPath("resourcesimg\\format\\" + key + ".png");
                    // An empty key or a missing file is cached as null, so the file check runs
                    // once per key, an icon added later is not seen while the process runs, and
                    // the cache never shrinks.
                    image = key.Length > 0 && File.Exists(file) ? ImageResource.FromFile(file) : null;
                    _images[key] = image;
                }
                return image;
            }
        }
    }
}
