using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// database\commidity_book.xml：扩展资源的信息
    /// </summary>
    public class ExcresourceExXml : EntityXml<commidity_res_treasure>
    {
    }
}
