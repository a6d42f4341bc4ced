/*
 * Text cell with an icon on the left. Paint widens the left padding by the icon width plus 4
 * pixels, lets the base class draw the background and text, then restores the padding. Finally it
 * draws the icon, centred vertically. The icon is the cell's own Image, or the column's Image when
 * the cell has none.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.CustomDataGirdViewCell
{
    /// <summary>
    /// 左边画图标、右边写文字的单元格
    /// </summary>
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        private Image _image;

        /// <summary>
        /// 单元格的图标，没有时用列的Image
        /// </summary>
        public Image Image
        {
            get
            {
                if (_image != null)
                {
                    return _image;
                }
                // OwningColumn is null while the cell is in no column and may be an ordinary
                // column; both cases give no icon.
                DataGridViewTextBoxImage column = OwningColumn as DataGridViewTextBoxImage;
                return column == null ? null : column.Image;
            }
            set
            {
                _image = value;
                if (DataGridView != null)
                {
                    // Repaints only this cell so the new icon shows at once; a cell not yet in a
                    // grid just stores it.
                    DataGridView.InvalidateCell(this);
                }
            }
        }

        public override object Clone()
        {
            // The base clone does not know the _image field, so it is copied here; the grid clones
            // the CellTemplate for each new row, which is how a template icon reaches new cells.
            TextAndImageCell cell = (TextAndImageCell)base.Clone();
            cell._image = _image;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            Image image = Image;
            // 文字向右让出图标的宽度
            Padding padding = cellStyle.Padding;
            if (image != null)
            {
                // Example: a 16-pixel-wide icon with left padding 2 gives left padding 22, so the
                // text starts 22 pixels in.
                cellStyle.Padding = new Padding(padding.Left + image.Width + 4, padding.Top, padding.Right, padding.Bottom);
            }
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Puts the original padding back so the widened padding lasts only for this paint.
            cellStyle.Padding = padding;
            if (image != null)
            {
                // The icon sits 2 pixels inside the original left padding, inside the 4-pixel gap;
                // e.g. cell height 24 and icon height 16 give a top offset of 4.
                graphics.DrawImage(image, cellBounds.Left + padding.Left + 2, cellBounds.Top + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
            }
        }
    }
}
