/*
 * Maps each image in the classspace folder to a static Bitmap property of ImageResource. A getter
 * turns its file name into a path with GetImagesPath and loads it with FromFile on every read,
 * keeping nothing between reads. The property name is the folder and file name joined by an
 * underscore without .png, so renaming a property needs no file change, but renaming a file needs
 * its literal changed.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：班级空间
    /// </summary>
    public partial class ImageResource
    {
        /// <summary>
        /// Addclass and Newclass each have three state images, _down, _over and _up; every state is
        /// its own file and its own property, and none is derived from another.
        /// </summary>
        public static Bitmap classspace_Addclass_down
        {
            get { return FromFile(GetImagesPath("classspace\\Addclass_down.png")); }
        }

        public static Bitmap classspace_Addclass_over
        {
            get { return FromFile(GetImagesPath("classspace\\Addclass_over.png")); }
        }

        public static Bitmap classspace_Addclass_up
        {
            get { return FromFile(GetImagesPath("classspace\\Addclass_up.png")); }
        }

        public static Bitmap classspace_Newclass_down
        {
            get { return FromFile(GetImagesPath("classspace\\Newclass_down.png")); }
        }

        public static Bitmap classspace_Newclass_over
        {
            get { return FromFile(GetImagesPath("classspace\\Newclass_over.png")); }
        }

        public static Bitmap classspace_Newclass_up
        {
            get { return FromFile(GetImagesPath("classspace\\Newclass_up.png")); }
        }

        public static Bitmap classspace_classarrow
        {
            get { return FromFile(GetImagesPath("classspace\\classarrow.png")); }
        }

        public static Bitmap classspace_classbg
        {
            get { return FromFile(GetImagesPath("classspace\\classbg.png")); }
        }

        /// <summary>
        /// The classmanage, classnote, classquestion and classshare sets have only a _selected and
        /// an _up image each.
        /// </summary>
        public static Bitmap classspace_classmanage_selected
        {
            get { return FromFile(GetImagesPath("classspace\\classmanage_selected.png")); }
        }

        public static Bitmap classspace_classmanage_up
        {
            get { return FromFile(GetImagesPath("classspace\\classmanage_up.png")); }
        }

        public static Bitmap classspace_classnote_selected
        {
            get { return FromFile(GetImagesPath("classspace\\classnote_selected.png")); }
        }

        public static Bitmap classspace_classnote_up
        {
            get { return FromFile(GetImagesPath("classspace\\classnote_up.png")); }
        }

        public static Bitmap classspace_classquestion_selected
        {
            get { return FromFile(GetImagesPath("classspace\\classquestion_selected.png")); }
        }

        public static Bitmap classspace_classquestion_up
        {
            get { return FromFile(GetImagesPath("classspace\\classquestion_up.png")); }
        }

        /// <summary>
        /// The literal keeps the file's own spelling, classshare_selecte.png, and the property
        /// copies it, unlike the other _selected names in this folder.
        /// </summary>
        public static Bitmap classspace_classshare_selecte
        {
            get { return FromFile(GetImagesPath("classspace\\classshare_selecte.png")); }
        }

        public static Bitmap classspace_classshare_up
        {
            get { return FromFile(GetImagesPath("classspace\\classshare_up.png")); }
        }

        public static Bitmap classspace_createclassbg
        {
            get { return FromFile(GetImagesPath("classspace\\createclassbg.png")); }
        }

        public static Bitmap classspace_headerbg
        {
            get { return FromFile(GetImagesPath("classspace\\headerbg.png")); }
        }

        /// <summary>
        /// pnlspilts is spelled as in the file name.
        /// </summary>
        public static Bitmap classspace_pnlspilts
        {
            get { return FromFile(GetImagesPath("classspace\\pnlspilts.png")); }
        }

        public static Bitmap classspace_self_add
        {
            get { return FromFile(GetImagesPath("classspace\\self_add.png")); }
        }

        public static Bitmap classspace_self_great
        {
            get { return FromFile(GetImagesPath("classspace\\self_great.png")); }
        }
    }
}
