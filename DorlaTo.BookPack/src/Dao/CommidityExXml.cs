using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// database\commidity_book.xml：教材、教辅、多媒体书的书籍信息
    /// </summary>
    public class CommidityExXml : EntityXml<commidity_book>
    {
    }
}
