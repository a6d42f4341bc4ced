/*
 * Pre-delete check that returns true only when the book, its commodity record and a non-empty
 * commodity id all exist.
 */
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 删除前的检查：书籍要有商品记录和商品ID，书架才删除它的显示
    /// </summary>
    public class CheckGuid
    {
        public bool CanDelete(BookModel book)
        {
            return book != null && book.commidity != null && !string.IsNullOrEmpty(book.commidity.id);
        }
    }
}
