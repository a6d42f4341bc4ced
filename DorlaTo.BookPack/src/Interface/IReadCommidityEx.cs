/*
 * Reads one commodity type's extension record from a package file; Factory picks the
 * implementation, and the caller passes the base commodity record with the file name.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Interface
{
    /// <summary>
    /// 读包里的商品扩展信息（database\commidity_book.xml），按商品类型不同
    /// </summary>
    public interface IReadCommidityEx
    {
        object ReadCommidityEx(string fileName, commidity com);
    }
}
