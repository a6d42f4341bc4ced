/*
 * Exposes the shop folder's images, plus three from bookshelf\bookcase, as static Bitmap
 * properties of ImageResource. Each getter resolves its relative path through GetImagesPath, loads
 * it with FromFile and stores nothing, so reading a property twice makes two FromFile calls. Names
 * are folder and file name joined by underscores without the .png extension.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：书城（以及书城书架背景用的书柜图）
    /// </summary>
    public partial class ImageResource
    {
        /// <summary>
        /// Ebook, Mbook, Tass and Video are single images with no state variants; the capitals
        /// follow the file names.
        /// </summary>
        public static Bitmap shop_Ebook
        {
            get { return FromFile(GetImagesPath("shop\\Ebook.png")); }
        }

        public static Bitmap shop_Mbook
        {
            get { return FromFile(GetImagesPath("shop\\Mbook.png")); }
        }

        public static Bitmap shop_Tass
        {
            get { return FromFile(GetImagesPath("shop\\Tass.png")); }
        }

        public static Bitmap shop_Video
        {
            get { return FromFile(GetImagesPath("shop\\Video.png")); }
        }

        /// <summary>
        /// arrow has _select and _up, as does shopbotton below; the suffix here is _select, not
        /// _selected as in other folders, and each literal must follow its file.
        /// </summary>
        public static Bitmap shop_arrow_select
        {
            get { return FromFile(GetImagesPath("shop\\arrow_select.png")); }
        }

        public static Bitmap shop_arrow_up
        {
            get { return FromFile(GetImagesPath("shop\\arrow_up.png")); }
        }

        public static Bitmap shop_background
        {
            get { return FromFile(GetImagesPath("shop\\background.png")); }
        }

        public static Bitmap shop_clear_button
        {
            get { return FromFile(GetImagesPath("shop\\clear_button.png")); }
        }

        /// <summary>
        /// The three cover_shadow images end in book, tass and video but are plain separate files;
        /// nothing here links a shadow to a cover image.
        /// </summary>
        public static Bitmap shop_cover_shadow_book
        {
            get { return FromFile(GetImagesPath("shop\\cover_shadow_book.png")); }
        }

        public static Bitmap shop_cover_shadow_tass
        {
            get { return FromFile(GetImagesPath("shop\\cover_shadow_tass.png")); }
        }

        public static Bitmap shop_cover_shadow_video
        {
            get { return FromFile(GetImagesPath("shop\\cover_shadow_video.png")); }
        }

        /// <summary>
        /// download has _down and _up files only, and free below has only _up.
        /// </summary>
        public static Bitmap shop_download_down
        {
            get { return FromFile(GetImagesPath("shop\\download_down.png")); }
        }

        public static Bitmap shop_download_up
        {
            get { return FromFile(GetImagesPath("shop\\download_up.png")); }
        }

        /// <summary>
        /// empty_item is an ordinary image file; nothing here returns it in place of another image.
        /// </summary>
        public static Bitmap shop_empty_item
        {
            get { return FromFile(GetImagesPath("shop\\empty_item.png")); }
        }

        public static Bitmap shop_free_up
        {
            get { return FromFile(GetImagesPath("shop\\free_up.png")); }
        }

        /// <summary>
        /// Each button set has its own states: homepage has disable, down and up; last has disable,
        /// down and over; next and onepage have disable, down, over and up; page has down, over and
        /// select.
        /// </summary>
        public static Bitmap shop_homepage_disable
        {
            get { return FromFile(GetImagesPath("shop\\homepage_disable.png")); }
        }

        public static Bitmap shop_homepage_down
        {
            get { return FromFile(GetImagesPath("shop\\homepage_down.png")); }
        }

        public static Bitmap shop_homepage_up
        {
            get { return FromFile(GetImagesPath("shop\\homepage_up.png")); }
        }

        /// <summary>
        /// keyword_background and keyword_button are separate files loaded independently.
        /// </summary>
        public static Bitmap shop_keyword_background
        {
            get { return FromFile(GetImagesPath("shop\\keyword_background.png")); }
        }

        public static Bitmap shop_keyword_button
        {
            get { return FromFile(GetImagesPath("shop\\keyword_button.png")); }
        }

        public static Bitmap shop_last_disable
        {
            get { return FromFile(GetImagesPath("shop\\last_disable.png")); }
        }

        public static Bitmap shop_last_down
        {
            get { return FromFile(GetImagesPath("shop\\last_down.png")); }
        }

        public static Bitmap shop_last_over
        {
            get { return FromFile(GetImagesPath("shop\\last_over.png")); }
        }

        public static Bitmap shop_next_disable
        {
            get { return FromFile(GetImagesPath("shop\\next_disable.png")); }
        }

        public static Bitmap shop_next_down
        {
            get { return FromFile(GetImagesPath("shop\\next_down.png")); }
        }

        public static Bitmap shop_next_over
        {
            get { return FromFile(GetImagesPath("shop\\next_over.png")); }
        }

        public static Bitmap shop_next_up
        {
            get { return FromFile(GetImagesPath("shop\\next_up.png")); }
        }

        public static Bitmap shop_onepage_disable
        {
            get { return FromFile(GetImagesPath("shop\\onepage_disable.png")); }
        }

        public static Bitmap shop_onepage_down
        {
            get { return FromFile(GetImagesPath("shop\\onepage_down.png")); }
        }

        public static Bitmap shop_onepage_over
        {
            get { return FromFile(GetImagesPath("shop\\onepage_over.png")); }
        }

        public static Bitmap shop_onepage_up
        {
            get { return FromFile(GetImagesPath("shop\\onepage_up.png")); }
        }

        public static Bitmap shop_page_down
        {
            get { return FromFile(GetImagesPath("shop\\page_down.png")); }
        }

        public static Bitmap shop_page_over
        {
            get { return FromFile(GetImagesPath("shop\\page_over.png")); }
        }

        public static Bitmap shop_page_select
        {
            get { return FromFile(GetImagesPath("shop\\page_select.png")); }
        }

        /// <summary>
        /// shopbotton keeps the file's spelling.
        /// </summary>
        public static Bitmap shop_shopbotton_select
        {
            get { return FromFile(GetImagesPath("shop\\shopbotton_select.png")); }
        }

        public static Bitmap shop_shopbotton_up
        {
            get { return FromFile(GetImagesPath("shop\\shopbotton_up.png")); }
        }

        /// <summary>
        /// shortcutbar_bottom and shortcutbar_top below are two separate images.
        /// </summary>
        public static Bitmap shop_shortcutbar_bottom
        {
            get { return FromFile(GetImagesPath("shop\\shortcutbar_bottom.png")); }
        }

        public static Bitmap shop_shortcutbar_top
        {
            get { return FromFile(GetImagesPath("shop\\shortcutbar_top.png")); }
        }

        /// <summary>
        /// These three come from bookshelf\bookcase rather than shop, so their names start with
        /// bookshelf_bookcase_; the suffixes _l, _c and _r are kept as in the file names.
        /// </summary>
        public static Bitmap bookshelf_bookcase_iconview_l
        {
            get { return FromFile(GetImagesPath("bookshelf\\bookcase\\iconview_l.png")); }
        }

        public static Bitmap bookshelf_bookcase_iconview_c
        {
            get { return FromFile(GetImagesPath("bookshelf\\bookcase\\iconview_c.png")); }
        }

        public static Bitmap bookshelf_bookcase_iconview_r
        {
            get { return FromFile(GetImagesPath("bookshelf\\bookcase\\iconview_r.png")); }
        }
    }
}
