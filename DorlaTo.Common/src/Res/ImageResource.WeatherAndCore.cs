/*
 * Exposes image files under the images folder as static Bitmap properties and groups them by
 * folder into ImageList properties. Each Bitmap getter passes a backslash-separated relative path
 * to GetImagesPath and loads it with FromFile on every read; nothing is kept in a field here. Each
 * ImageList getter builds a new ImageList on every read and fills it by reading the Bitmap
 * properties, so every access loads all of its images again. Lists for folders with no files of
 * their own come back empty.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源
    /// </summary>
    public partial class ImageResource
    {

        #region weather
        
        #region Bitmap

        /// <summary>
        /// b27.gif
        /// </summary>
        public static Bitmap weather_b27
        {
            // Index 20 in the weather list, whose entries follow string order of the names rather
            // than numeric order.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b27.gif")); }
        }


        /// <summary>
        /// b28.gif
        /// </summary>
        public static Bitmap weather_b28
        {
            // Index 21 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b28.gif")); }
        }


        /// <summary>
        /// b29.gif
        /// </summary>
        public static Bitmap weather_b29
        {
            // Index 22 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b29.gif")); }
        }


        /// <summary>
        /// b3.gif
        /// </summary>
        public static Bitmap weather_b3
        {
            // Index 23 in the weather list: string order puts b3 after b29, not after b2.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b3.gif")); }
        }


        /// <summary>
        /// b30.gif
        /// </summary>
        public static Bitmap weather_b30
        {
            // Index 24 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b30.gif")); }
        }


        /// <summary>
        /// b31.gif
        /// </summary>
        public static Bitmap weather_b31
        {
            // Index 25 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b31.gif")); }
        }


        /// <summary>
        /// b4.gif
        /// </summary>
        public static Bitmap weather_b4
        {
            // Index 26 in the weather list, right after b31.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b4.gif")); }
        }


        /// <summary>
        /// b5.gif
        /// </summary>
        public static Bitmap weather_b5
        {
            // Index 27 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b5.gif")); }
        }


        /// <summary>
        /// b6.gif
        /// </summary>
        public static Bitmap weather_b6
        {
            // Index 28 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b6.gif")); }
        }


        /// <summary>
        /// b7.gif
        /// </summary>
        public static Bitmap weather_b7
        {
            // Index 29 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b7.gif")); }
        }


        /// <summary>
        /// b8.gif
        /// </summary>
        public static Bitmap weather_b8
        {
            // Index 30 in the weather list.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b8.gif")); }
        }


        /// <summary>
        /// b9.gif
        /// </summary>
        public static Bitmap weather_b9
        {
            // Index 31, the last of the 32 weather images.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("weather\\b9.gif")); }
        }
        #endregion
        
        #region ImageList
        
        /// <summary>
        ///  <see cref="weather_b27"/>
        ///  <see cref="weather_b28"/>
        ///  <see cref="weather_b29"/>
        ///  <see cref="weather_b3"/>
        ///  <see cref="weather_b30"/>
        ///  <see cref="weather_b31"/>
        ///  <see cref="weather_b4"/>
        ///  <see cref="weather_b5"/>
        ///  <see cref="weather_b6"/>
        ///  <see cref="weather_b7"/>
        ///  <see cref="weather_b8"/>
        ///  <see cref="weather_b9"/>
        /// </summary>
        public static ImageList weather
        {
            // A getter, not a cached field: each read calls all 32 Bitmap getters again.
            get
            {
                // No size is set, so the ImageList default of 16 by 16 applies and larger images
                // are scaled to it.
                ImageList list = new ImageList();
                
                // This order fixes the indexes: b0 is 0, b1 is 1, b10 is 2 and b2 is 12, so code
                // that picks an icon by its number has to map through this order.
                list.Images.AddRange(new System.Drawing.Image[] {
ImageResource.weather_b0,
ImageResource.weather_b1,
ImageResource.weather_b10,
ImageResource.weather_b11,
ImageResource.weather_b12,
ImageResource.weather_b13,
ImageResource.weather_b14,
ImageResource.weather_b15,
ImageResource.weather_b16,
ImageResource.weather_b17,
ImageResource.weather_b18,
ImageResource.weather_b19,
ImageResource.weather_b2,
ImageResource.weather_b20,
ImageResource.weather_b21,
ImageResource.weather_b22,
ImageResource.weather_b23,
ImageResource.weather_b24,
ImageResource.weather_b25,
ImageResource.weather_b26,
ImageResource.weather_b27,
ImageResource.weather_b28,
ImageResource.weather_b29,
ImageResource.weather_b3,
ImageResource.weather_b30,
ImageResource.weather_b31,
ImageResource.weather_b4,
ImageResource.weather_b5,
ImageResource.weather_b6,
ImageResource.weather_b7,
ImageResource.weather_b8,
ImageResource.weather_b9});

                // Each read returns a separate list; two reads never share one.
                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao/img/core/login
        
        #region Bitmap
        
        /// <summary>
        /// bj.png
        /// </summary>
        public static Bitmap yuejiao_img_core_login_bj
        {
            // Each read loads the login background again through FromFile.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("yuejiao\\img\\core\\login\\bj.png")); }
        }
        #endregion
        
        #region ImageList
        
        /// <summary>
        ///  <see cref="yuejiao_img_core_login_bj"/>
        /// </summary>
        public static ImageList yuejiao_img_core_login
        {
            get
            {
                ImageList list = new ImageList();
                
                // Single entry, so the login image is index 0.
                list.Images.AddRange(new System.Drawing.Image[] {
ImageResource.yuejiao_img_core_login_bj});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao/img/core/main
        
        #region Bitmap
        
        /// <summary>
        /// logo.png
        /// </summary>
        public static Bitmap yuejiao_img_core_main_logo
        {
            // Loaded from the main folder; it is index 0 of yuejiao_img_core_main.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("yuejiao\\img\\core\\main\\logo.png")); }
        }
        #endregion
        
        #region ImageList
        
        /// <summary>
        ///  <see cref="yuejiao_img_core_main_logo"/>
        /// </summary>
        public static ImageList yuejiao_img_core_main
        {
            get
            {
                ImageList list = new ImageList();
                
                list.Images.AddRange(new System.Drawing.Image[] {
ImageResource.yuejiao_img_core_main_logo});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao/img/core/setup
        
        #region Bitmap
        
        /// <summary>
        /// logo_about.png
        /// </summary>
        public static Bitmap yuejiao_img_core_setup_logo_about
        {
            // Loaded from the setup folder; it is index 0 of yuejiao_img_core_setup.
            get { return ImageResource.FromFile(ImageResource.GetImagesPath("yuejiao\\img\\core\\setup\\logo_about.png")); }
        }
        #endregion
        
        #region ImageList
        
        /// <summary>
        ///  <see cref="yuejiao_img_core_setup_logo_about"/>
        /// </summary>
        public static ImageList yuejiao_img_core_setup
        {
            get
            {
                ImageList list = new ImageList();
                
                // Same one-entry pattern as the login and main lists.
                list.Images.AddRange(new System.Drawing.Image[] {
ImageResource.yuejiao_img_core_setup_logo_about});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao/img/core
        
        #region ImageList
        
        /// <summary>
        /// 没有在core文件夹中的文件
        /// </summary>
        public static ImageList yuejiao_img_core
        {
            get
            {
                ImageList list = new ImageList();
                
                // Empty array: core's images are listed only in the login, main and setup lists,
                // so this list has Count 0.
                list.Images.AddRange(new System.Drawing.Image[] {
});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao/img
        
        #region ImageList
        
        /// <summary>
        /// 没有在img文件夹中的文件
        /// </summary>
        public static ImageList yuejiao_img
        {
            get
            {
                ImageList list = new ImageList();
                
                // Empty as well, yet a new ImageList instance is still built on every read.
                list.Images.AddRange(new System.Drawing.Image[] {
});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region yuejiao
        
        #region ImageList
        
        /// <summary>
        /// 没有在yuejiao文件夹中的文件
        /// </summary>
        public static ImageList yuejiao
        {
            get
            {
                ImageList list = new ImageList();
                
                // Count 0; yuejiao's images appear only in the lists of its core subfolders.
                list.Images.AddRange(new System.Drawing.Image[] {
});

                return list;
            }
        }
        #endregion
        
        #endregion
        
        #region .
        
        #region ImageList
        
        /// <summary>
        /// 没有在文件夹中的文件
        /// </summary>
        public static ImageList img
        {
            get
            {
                ImageList list = new ImageList();
                
                // Region "." is the images root itself; with no files listed there, the list is
                // empty.
                list.Images.AddRange(new System.Drawing.Image[] {
});

                return list;
            }
        }
        #endregion
        
        #endregion
    }
}
