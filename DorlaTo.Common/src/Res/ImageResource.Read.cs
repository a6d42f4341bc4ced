/*
 * Gives images from several folders under read, plus one from resourcesimg, as static Bitmap
 * properties of ImageResource; each getter resolves its relative path with GetImagesPath and loads
 * it with FromFile on every read.
 */
using System.Drawing;

namespace DorlaTo.Common.Res
{
    /// <summary>
    /// 图片资源：阅读器的资源中心、网络资源列表，以及资源类型的默认图标
    /// </summary>
    public partial class ImageResource
    {
        /// <summary>
        /// The folders read\formBase become the prefix read_formBase_; deeper paths follow the same
        /// rule, giving four-part names for read\resourcemanager\netManager.
        /// </summary>
        public static Bitmap read_formBase_icon_resource
        {
            get { return FromFile(GetImagesPath("read\\formBase\\icon_resource.png")); }
        }

        public static Bitmap read_frmResource_srch_btn
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\srch_btn.png")); }
        }

        public static Bitmap read_frmResource_srch_btn_down
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\srch_btn_down.png")); }
        }

        public static Bitmap read_frmResource_srch_btn_over
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\srch_btn_over.png")); }
        }

        public static Bitmap read_frmResource_list_up
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\list_up.png")); }
        }

        public static Bitmap read_frmResource_list_down
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\list_down.png")); }
        }

        public static Bitmap read_frmResource_list_over
        {
            get { return FromFile(GetImagesPath("read\\frmResource\\list_over.png")); }
        }

        /// <summary>
        /// netres_no and ressearch_no, and preview and unpreview below, are separate files; the
        /// getters never choose between them.
        /// </summary>
        public static Bitmap read_resourcemanager_netManager_netres_no
        {
            get { return FromFile(GetImagesPath("read\\resourcemanager\\netManager\\netres_no.png")); }
        }

        public static Bitmap read_resourcemanager_netManager_ressearch_no
        {
            get { return FromFile(GetImagesPath("read\\resourcemanager\\netManager\\ressearch_no.png")); }
        }

        public static Bitmap read_resourcemanager_netManager_preview
        {
            get { return FromFile(GetImagesPath("read\\resourcemanager\\netManager\\preview.png")); }
        }

        public static Bitmap read_resourcemanager_netManager_unpreview
        {
            get { return FromFile(GetImagesPath("read\\resourcemanager\\netManager\\unpreview.png")); }
        }

        /// <summary>
        /// This image sits in the same resourcesimg tree that ResImageHelper reads format icons
        /// from, but ResImageHelper never falls back to it; it returns null for a format without an
        /// icon.
        /// </summary>
        public static Bitmap resourcesimg_default_default
        {
            get { return FromFile(GetImagesPath("resourcesimg\\default\\default.png")); }
        }
    }
}
