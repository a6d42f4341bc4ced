/*
 * Exposes each image under the blackbord folder as a static Bitmap property of ImageResource.
 * Every getter passes a path relative to the image directory through GetImagesPath and hands the
 * result to FromFile, both defined elsewhere in this partial class. Nothing here stores the
 * result, so each read repeats the FromFile call. A property name is the relative path with each
 * backslash turned into an underscore and the .png extension dropped.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：黑板
    /// </summary>
    public partial class ImageResource
    {
        /// <summary>
        /// The literal is a regular C# string, so the doubled backslash is one separator and the
        /// path is blackbord\barbord.png; a renamed or missing file shows up only when the getter
        /// runs, not at compile time.
        /// </summary>
        public static Bitmap blackbord_barbord
        {
            get { return FromFile(GetImagesPath("blackbord\\barbord.png")); }
        }

        public static Bitmap blackbord_bjDraw
        {
            get { return FromFile(GetImagesPath("blackbord\\bjDraw.png")); }
        }

        public static Bitmap blackbord_bliconEx
        {
            get { return FromFile(GetImagesPath("blackbord\\bliconEx.png")); }
        }

        /// <summary>
        /// border and the border pieces below, named by position such as TopLeft or LeftMiddle, are
        /// each a separate file loaded by its own getter.
        /// </summary>
        public static Bitmap blackbord_border
        {
            get { return FromFile(GetImagesPath("blackbord\\border.png")); }
        }

        public static Bitmap blackbord_borderBottomLeft
        {
            get { return FromFile(GetImagesPath("blackbord\\borderBottomLeft.png")); }
        }

        /// <summary>
        /// Rhgt is spelled this way in the file name too, and the literal must keep the file's
        /// exact name for the load to find it.
        /// </summary>
        public static Bitmap blackbord_borderBottomRhgt
        {
            get { return FromFile(GetImagesPath("blackbord\\borderBottomRhgt.png")); }
        }

        public static Bitmap blackbord_borderLeftMiddle
        {
            get { return FromFile(GetImagesPath("blackbord\\borderLeftMiddle.png")); }
        }

        public static Bitmap blackbord_borderRightMiddle
        {
            get { return FromFile(GetImagesPath("blackbord\\borderRightMiddle.png")); }
        }

        public static Bitmap blackbord_borderTopLeft
        {
            get { return FromFile(GetImagesPath("blackbord\\borderTopLeft.png")); }
        }

        public static Bitmap blackbord_borderTopMiddle
        {
            get { return FromFile(GetImagesPath("blackbord\\borderTopMiddle.png")); }
        }

        public static Bitmap blackbord_borderTopRight
        {
            get { return FromFile(GetImagesPath("blackbord\\borderTopRight.png")); }
        }

        public static Bitmap blackbord_clear
        {
            get { return FromFile(GetImagesPath("blackbord\\clear.png")); }
        }

        public static Bitmap blackbord_cleararea
        {
            get { return FromFile(GetImagesPath("blackbord\\cleararea.png")); }
        }

        public static Bitmap blackbord_clearh
        {
            get { return FromFile(GetImagesPath("blackbord\\clearh.png")); }
        }

        public static Bitmap blackbord_close
        {
            get { return FromFile(GetImagesPath("blackbord\\close.png")); }
        }

        /// <summary>
        /// Many images come in sets sharing a stem and differing by a suffix such as _up, _over,
        /// _down or _selected; each state is its own file and its own property, and none is derived
        /// from another.
        /// </summary>
        public static Bitmap blackbord_delete_over
        {
            get { return FromFile(GetImagesPath("blackbord\\delete_over.png")); }
        }

        public static Bitmap blackbord_delete_up
        {
            get { return FromFile(GetImagesPath("blackbord\\delete_up.png")); }
        }

        public static Bitmap blackbord_liangjiaoqi_over
        {
            get { return FromFile(GetImagesPath("blackbord\\liangjiaoqi_over.png")); }
        }

        public static Bitmap blackbord_liangjiaoqi_up
        {
            get { return FromFile(GetImagesPath("blackbord\\liangjiaoqi_up.png")); }
        }

        public static Bitmap blackbord_list_selected
        {
            get { return FromFile(GetImagesPath("blackbord\\list_selected.png")); }
        }

        public static Bitmap blackbord_list_up
        {
            get { return FromFile(GetImagesPath("blackbord\\list_up.png")); }
        }

        /// <summary>
        /// pageturnNext and pageturnPro each have _down, _over and _up files, while pageturnbg
        /// below is a single image.
        /// </summary>
        public static Bitmap blackbord_pageturnNext_down
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnNext_down.png")); }
        }

        public static Bitmap blackbord_pageturnNext_over
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnNext_over.png")); }
        }

        public static Bitmap blackbord_pageturnNext_up
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnNext_up.png")); }
        }

        public static Bitmap blackbord_pageturnPro_down
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnPro_down.png")); }
        }

        public static Bitmap blackbord_pageturnPro_over
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnPro_over.png")); }
        }

        public static Bitmap blackbord_pageturnPro_up
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnPro_up.png")); }
        }

        public static Bitmap blackbord_pageturnbg
        {
            get { return FromFile(GetImagesPath("blackbord\\pageturnbg.png")); }
        }

        public static Bitmap blackbord_pen
        {
            get { return FromFile(GetImagesPath("blackbord\\pen.png")); }
        }

        /// <summary>
        /// pen and penh, like clear and clearh above, are separate files read by separate getters.
        /// </summary>
        public static Bitmap blackbord_penh
        {
            get { return FromFile(GetImagesPath("blackbord\\penh.png")); }
        }

        public static Bitmap blackbord_rule_over
        {
            get { return FromFile(GetImagesPath("blackbord\\rule_over.png")); }
        }

        public static Bitmap blackbord_rule_up
        {
            get { return FromFile(GetImagesPath("blackbord\\rule_up.png")); }
        }

        public static Bitmap blackbord_sanjiao_over
        {
            get { return FromFile(GetImagesPath("blackbord\\sanjiao_over.png")); }
        }

        public static Bitmap blackbord_sanjiao_up
        {
            get { return FromFile(GetImagesPath("blackbord\\sanjiao_up.png")); }
        }

        public static Bitmap blackbord_save_selected
        {
            get { return FromFile(GetImagesPath("blackbord\\save_selected.png")); }
        }

        public static Bitmap blackbord_save_up
        {
            get { return FromFile(GetImagesPath("blackbord\\save_up.png")); }
        }

        public static Bitmap blackbord_size
        {
            get { return FromFile(GetImagesPath("blackbord\\size.png")); }
        }

        public static Bitmap blackbord_sizeMax
        {
            get { return FromFile(GetImagesPath("blackbord\\sizeMax.png")); }
        }

        public static Bitmap blackbord_sizemin
        {
            get { return FromFile(GetImagesPath("blackbord\\sizemin.png")); }
        }

        /// <summary>
        /// Here the path gains a thum folder and the name joins both folders, so
        /// blackbord\thum\thum_selected.png becomes blackbord_thum_thum_selected.
        /// </summary>
        public static Bitmap blackbord_thum_thum_selected
        {
            get { return FromFile(GetImagesPath("blackbord\\thum\\thum_selected.png")); }
        }

        public static Bitmap blackbord_thum_thum_up
        {
            get { return FromFile(GetImagesPath("blackbord\\thum\\thum_up.png")); }
        }

        /// <summary>
        /// trigthbottom and ttright keep the spelling of their file names.
        /// </summary>
        public static Bitmap blackbord_thum_trigthbottom
        {
            get { return FromFile(GetImagesPath("blackbord\\thum\\trigthbottom.png")); }
        }

        public static Bitmap blackbord_thum_ttright
        {
            get { return FromFile(GetImagesPath("blackbord\\thum\\ttright.png")); }
        }

        /// <summary>
        /// toolbg sits in the blackbord folder itself, outside thum, though it is declared after
        /// the thum entries.
        /// </summary>
        public static Bitmap blackbord_toolbg
        {
            get { return FromFile(GetImagesPath("blackbord\\toolbg.png")); }
        }
    }
}
