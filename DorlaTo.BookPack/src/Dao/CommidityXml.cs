using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// database\commidity.xml：商品记录
    /// </summary>
    public class CommidityXml : EntityXml<commidity>
    {
    }
}
