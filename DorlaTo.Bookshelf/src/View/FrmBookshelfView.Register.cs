/*
 * Registers this form with FormLifeRecord under the string "FrmBookshelf".
 */
namespace DorlaTo.Bookshelf.View
{
    public partial class FrmBookshelfView
    {
        private void RecordRegister()
        {
            DorlaTo.Book.CustomControl.ButtonExtension.FormLifeRecord(this, "FrmBookshelf");
        }
    }
}
