/*
 * Gives the images in the bookshelf subfolders MicroCTeacher, gotoShop and kejian, plus two from
 * teach\Loadingcmd, as static Bitmap properties of ImageResource, each read passing its relative
 * path through GetImagesPath and then FromFile.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：书架（微课堂、去书城、下载中的书、取消下载）
    /// </summary>
    public partial class ImageResource
    {
        /// <summary>
        /// Names join both folder levels with underscores, so
        /// bookshelf\MicroCTeacher\listtitlebg.png becomes bookshelf_MicroCTeacher_listtitlebg; the
        /// literal must match the file on disk exactly.
        /// </summary>
        public static Bitmap bookshelf_MicroCTeacher_listtitlebg
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\listtitlebg.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_mark
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\mark.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_title
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\title.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_ttitle
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\ttitle.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_vidobg
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\vidobg.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_vidomainbg
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\vidomainbg.png")); }
        }

        /// <summary>
        /// vidomainbg has a plain image and _down and _up variants, three separate files each
        /// loaded on its own.
        /// </summary>
        public static Bitmap bookshelf_MicroCTeacher_vidomainbg_down
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\vidomainbg_down.png")); }
        }

        public static Bitmap bookshelf_MicroCTeacher_vidomainbg_up
        {
            get { return FromFile(GetImagesPath("bookshelf\\MicroCTeacher\\vidomainbg_up.png")); }
        }

        public static Bitmap bookshelf_gotoShop_people
        {
            get { return FromFile(GetImagesPath("bookshelf\\gotoShop\\people.png")); }
        }

        public static Bitmap bookshelf_kejian_beike
        {
            get { return FromFile(GetImagesPath("bookshelf\\kejian\\beike.png")); }
        }

        /// <summary>
        /// These two come from the teach folder, not bookshelf, though declared here; the teach_
        /// prefix follows their path, so look them up by path rather than by this file.
        /// </summary>
        public static Bitmap teach_Loadingcmd_close_over
        {
            get { return FromFile(GetImagesPath("teach\\Loadingcmd\\close_over.png")); }
        }

        public static Bitmap teach_Loadingcmd_close_up
        {
            get { return FromFile(GetImagesPath("teach\\Loadingcmd\\close_up.png")); }
        }
    }
}
