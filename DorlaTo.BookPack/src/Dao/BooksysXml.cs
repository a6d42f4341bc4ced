using DorlaTo.BookPack.Do;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// database\book.sys：包的说明
    /// </summary>
    public class BooksysXml : EntityXml<BooksysDo>
    {
    }
}
