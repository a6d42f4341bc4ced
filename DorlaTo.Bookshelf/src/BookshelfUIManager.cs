/*
 * Bookshelf UI entry points: picking a book for lesson preparation through a modal dialog, and
 * importing local book packages through one ImportCommidityService kept for the manager's
 * lifetime.
 */
using System.Windows.Forms;
using DorlaTo.Bookshelf.Service;
using DorlaTo.ICore.UI;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书架对外的界面服务：备课选书、导入本地书籍包
    /// </summary>
    public class BookshelfUIManager : IBookshelfUI
    {
        private readonly ImportCommidityService _importService = new ImportCommidityService();

        public BookModel SelectTeachBook()
        {
            using (FrmUseBookList dlg = new FrmUseBookList())
            {
                // The selection is read inside the using block, before the dialog is disposed; any
                // result other than OK returns null.
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedBookModel : null;
            }
        }

        public void ImportBook()
        {
            _importService.Excute();
        }
    }
}
