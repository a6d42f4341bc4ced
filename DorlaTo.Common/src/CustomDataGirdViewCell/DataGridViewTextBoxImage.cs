/*
 * Text column whose template cell is a TextAndImageCell, so every new row gets one; Image is the
 * fallback icon those cells read through OwningColumn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.CustomDataGirdViewCell
{
    /// <summary>
    /// 文字前带图标的列：单元格为TextAndImageCell，Image为各单元格没有自己的图标时用的图标
    /// </summary>
    public class DataGridViewTextBoxImage : DataGridViewTextBoxColumn
    {
        public DataGridViewTextBoxImage()
        {
            CellTemplate = new TextAndImageCell();
        }

        public Image Image { get; set; }
    }
}
