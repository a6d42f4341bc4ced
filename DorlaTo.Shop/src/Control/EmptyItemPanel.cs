/*
 * Shows a no-results notice, an icon beside two fixed grey text lines. The icon image comes from
 * the shared image resources only at run time, not in the designer, and the reference is dropped
 * again on dispose.
 */
using System.Windows.Forms;
using DorlaTo.Common.Res;

namespace DorlaTo.Shop.Control
{
    public partial class EmptyItemPanel : UserControl
    {
        public EmptyItemPanel()
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                LoadImage();
            }
        }
        private void LoadImage()
        {

            this.iconPic.Image = ImageResource.shop_empty_item;
        }
        private void UnLoadImage()
        {
            this.iconPic.Image = null;
        }
        public void AdjustControl()
        {
            // Shrinks the icon to 70 by 70 at the top-left corner, slightly smaller than the
            // designer's 71 by 72.
            this.iconPic.Size = new System.Drawing.Size(70, 70);
            this.iconPic.Location = new System.Drawing.Point(0, 0);
           
        }

        protected override void Dispose(bool disposing)
        {
            this.UnLoadImage();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
