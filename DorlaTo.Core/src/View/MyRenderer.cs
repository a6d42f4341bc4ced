/*
 * Paints tool strips with a light-blue fill and a darker blue one-pixel outline, and gives a
 * selected menu item a solid darker blue fill; other menu items keep the system look.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Core.View
{
    class MyRenderer : ToolStripSystemRenderer
    {

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = e.AffectedBounds;
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(188, 233, 254)), bounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = e.AffectedBounds; //得到要重绘的区域
            // Moves the outline to the strip's top-left corner so that it frames the strip from
            // its origin.
            bounds.Location = new Point(0, 0);
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(0, 153, 204)), bounds); //在工具条周围绘绘制一个矩形边框   


        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected)
            {
                // Fills only the item's content area, not its full bounds.
                Rectangle bounds = e.Item.ContentRectangle;
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 153, 204)), bounds);
            }
            else
            {
                // Unselected items keep the default system background.
                base.OnRenderMenuItemBackground(e);
            }
        }
    }
}
