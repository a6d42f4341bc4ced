using System;
using System.Drawing;
using System.IO;
namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：图片文件的读取，以及其余部分用到的图片
    /// </summary>
    public partial class ImageResource
    {
        #region 读取

        /// <summary>
        /// 程序目录下img文件夹中图片的完整路径
        /// </summary>
        /// <param name="img">相对img文件夹的路径，用反斜杠分隔，如 core\login\bj.png</param>
        public static string GetImagesPath(string img)
        {
            // The names are written with backslashes; they are turned into this system's
            // separator so the same names also work where a backslash is not a separator.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img", img.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 从文件读取图片，不锁定文件
        /// </summary>
        public static Bitmap FromFile(string imgFile)
        {
            // The bytes are read first, so the file is not kept open or locked. The memory stream
            // stays with the bitmap (GDI+ reads frames from it later), which keeps gif animation.
            return new Bitmap(new MemoryStream(File.ReadAllBytes(imgFile)));
        }
        #endregion

        #region core/login

        #region Bitmap

        /// <summary>
        /// bj.png
        /// </summary>
        public static Bitmap core_login_bj
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\bj.png")); }
        }

        /// <summary>
        /// close_down.png
        /// </summary>
        public static Bitmap core_login_close_down
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\close_down.png")); }
        }

        /// <summary>
        /// close_over.png
        /// </summary>
        public static Bitmap core_login_close_over
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\close_over.png")); }
        }

        /// <summary>
        /// close_up.png
        /// </summary>
        public static Bitmap core_login_close_up
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\close_up.png")); }
        }

        /// <summary>
        /// cmb_close_down.png
        /// </summary>
        public static Bitmap core_login_cmb_close_down
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\cmb_close_down.png")); }
        }

        /// <summary>
        /// cmb_close_up.png
        /// </summary>
        public static Bitmap core_login_cmb_close_up
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\cmb_close_up.png")); }
        }

        /// <summary>
        /// cmb_drop_down.png
        /// </summary>
        public static Bitmap core_login_cmb_drop_down
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\cmb_drop_down.png")); }
        }

        /// <summary>
        /// cmb_drop_over.png
        /// </summary>
        public static Bitmap core_login_cmb_drop_over
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\cmb_drop_over.png")); }
        }

        /// <summary>
        /// cmb_drop_up.png
        /// </summary>
        public static Bitmap core_login_cmb_drop_up
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\cmb_drop_up.png")); }
        }

        /// <summary>
        /// loading.gif
        /// </summary>
        public static Bitmap core_login_loading
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\loading.gif")); }
        }

        /// <summary>
        /// loading1.gif
        /// </summary>
        public static Bitmap core_login_loading1
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("core\\login\\loading1.gif")); }
        }
        #endregion

        #endregion

        #region branch backgrounds

        #region Bitmap

        /// <summary>
        /// sbj.png
        /// </summary>
        public static Bitmap belrotro_sbj
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("belrotro\\sbj.png")); }
        }

        /// <summary>
        /// bj.png
        /// </summary>
        public static Bitmap common4x_bj
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("common4x\\bj.png")); }
        }

        /// <summary>
        /// bj.png
        /// </summary>
        public static Bitmap cysavel_img_core_login_bj
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("cysavel\\img\\core\\login\\bj.png")); }
        }

        /// <summary>
        /// bj.png
        /// </summary>
        public static Bitmap caldario_img_core_login_bj
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("caldario\\img\\core\\login\\bj.png")); }
        }

        /// <summary>
        /// Sbg.png
        /// </summary>
        public static Bitmap Gardetro_Sbg
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("Gardetro\\Sbg.png")); }
        }
        #endregion

        #endregion

        #region weather

        #region Bitmap

        /// <summary>
        /// b0.gif
        /// </summary>
        public static Bitmap weather_b0
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b0.gif")); }
        }

        /// <summary>
        /// b1.gif
        /// </summary>
        public static Bitmap weather_b1
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b1.gif")); }
        }

        /// <summary>
        /// b2.gif
        /// </summary>
        public static Bitmap weather_b2
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b2.gif")); }
        }

        /// <summary>
        /// b10.gif
        /// </summary>
        public static Bitmap weather_b10
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b10.gif")); }
        }

        /// <summary>
        /// b11.gif
        /// </summary>
        public static Bitmap weather_b11
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b11.gif")); }
        }

        /// <summary>
        /// b12.gif
        /// </summary>
        public static Bitmap weather_b12
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b12.gif")); }
        }

        /// <summary>
        /// b13.gif
        /// </summary>
        public static Bitmap weather_b13
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b13.gif")); }
        }

        /// <summary>
        /// b14.gif
        /// </summary>
        public static Bitmap weather_b14
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b14.gif")); }
        }

        /// <summary>
        /// b15.gif
        /// </summary>
        public static Bitmap weather_b15
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b15.gif")); }
        }

        /// <summary>
        /// b16.gif
        /// </summary>
        public static Bitmap weather_b16
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b16.gif")); }
        }

        /// <summary>
        /// b17.gif
        /// </summary>
        public static Bitmap weather_b17
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b17.gif")); }
        }

        /// <summary>
        /// b18.gif
        /// </summary>
        public static Bitmap weather_b18
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b18.gif")); }
        }

        /// <summary>
        /// b19.gif
        /// </summary>
        public static Bitmap weather_b19
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b19.gif")); }
        }

        /// <summary>
        /// b20.gif
        /// </summary>
        public static Bitmap weather_b20
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b20.gif")); }
        }

        /// <summary>
        /// b21.gif
        /// </summary>
        public static Bitmap weather_b21
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b21.gif")); }
        }

        /// <summary>
        /// b22.gif
        /// </summary>
        public static Bitmap weather_b22
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b22.gif")); }
        }

        /// <summary>
        /// b23.gif
        /// </summary>
        public static Bitmap weather_b23
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b23.gif")); }
        }

        /// <summary>
        /// b24.gif
        /// </summary>
        public static Bitmap weather_b24
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b24.gif")); }
        }

        /// <summary>
        /// b25.gif
        /// </summary>
        public static Bitmap weather_b25
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b25.gif")); }
        }

        /// <summary>
        /// b26.gif
        /// </summary>
        public static Bitmap weather_b26
        {
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b26.gif")); }
        }
        #endregion

        #endregion
    }
}
