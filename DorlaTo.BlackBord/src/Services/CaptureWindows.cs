using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DorlaTo.BlackBord.Services
{
    /// <summary>
    /// 截取画板图像，用作缩略图
    /// </summary>
    public static class CaptureWindows
    {
        /// <summary>
        /// 截取句柄所指的本程序窗口（控件）的图像
        /// </summary>
        public static Bitmap GetWindow(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                throw new ArgumentException("不是本程序的窗口", "hWnd");
            }
            Bitmap bitmap = new Bitmap(Math.Max(control.Width, 1), Math.Max(control.Height, 1));
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>
        /// 图片转为png文件的字节
        /// </summary>
        public static byte[] ImageToBytes(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 复制图片；没有图片时返回null
        /// </summary>
        public static Image KiCopy(Image image)
        {
            return image == null ? null : new Bitmap(image);
        }
    }
}
