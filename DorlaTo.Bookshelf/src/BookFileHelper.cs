/*
 * Builds cover images for the bookshelf, here the placeholder shown for a deleted book.
 */
using System.Drawing;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书本封面的帮助方法
    /// </summary>
    public static class BookFileHelper
    {
        /// <summary>
        /// 已删除书籍的封面：灰底上写"已删除"（每次取一张新图，由使用者释放）
        /// </summary>
        public static Image DeletedBookImg
        {
            get
            {
                // Each get allocates a new 99 by 140 bitmap. Only the Graphics, font and format
                // are disposed here; the bitmap goes to the caller.
                Bitmap bmp = new Bitmap(99, 140);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel))
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.Clear(Color.FromArgb(204, 204, 204));
                    // The text is centred horizontally and vertically in a rectangle covering the
                    // whole bitmap.
                    g.DrawString("已删除", font, Brushes.DimGray, new RectangleF(0, 0, bmp.Width, bmp.Height), format);
                }
                return bmp;
            }
        }
    }
}
