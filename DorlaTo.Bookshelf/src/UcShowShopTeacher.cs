/*
 * Draws a fixed picture from the shared image resources as its background and offers one link that
 * opens the shop module in the main view. The ViewType given at construction, or set later, picks
 * the type query the link sends.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Res;
using DorlaTo.Platform.Core;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Bookshelf
{
    public partial class UcShowShopTeacher : Panel
    {
        public ShopViewType ViewType { get { return _type; } set { _type = value; } }
        ShopViewType _type = ShopViewType.BOOK;
        /// <summary>
        /// 设置样式
        /// </summary>
        private void SetStyle()
        {
            // With UserPaint, AllPaintingInWmPaint and Opaque the panel skips its own background
            // erase and OnPaint draws all of it; Selectable is turned off so the panel takes no
            // focus.
            this.SetStyle(ControlStyles.ContainerControl |
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.CacheText, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();
        }

        public UcShowShopTeacher(ShopViewType type = ShopViewType.BOOK)
        {
            InitializeComponent();
            SetStyle();

            _type = type;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            System.Drawing.Bitmap bmp = DorlaTo.Common.Res.ImageResource.bookshelf_gotoShop_people;

            // Drawn at its own size from the top-left corner, without scaling to the panel.
            g.DrawImage(bmp, new Point(0, 0));
            bmp.Dispose();
        }

        public void ShowMsg(string msg)
        {
        }

        private void btnGotoShop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string moduleShop = "moduleShop";

            var mainViewSrv = DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();

            string param = string.Empty;
            // VIDEO sends "moduleShop?type=video"; a ShopViewType not listed here leaves param
            // empty and sends "moduleShop?type=".
            switch (_type)
            {
                case ShopViewType.BOOK: param = "book";
                    break;
                case ShopViewType.TASS: param = "tass";
                    break;
                case ShopViewType.VIDEO: param = "video";
                    break;
            }

            mainViewSrv.PerformClick(string.Format("{0}?type={1}", moduleShop, param));
        }
    }
}
