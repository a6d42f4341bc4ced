/*
 * Holds the creator and version stored in a package's description file.
 */
namespace DorlaTo.BookPack.Do
{
    /// <summary>
    /// 包的说明（database\book.sys）：打包程序和格式版本
    /// </summary>
    public class BooksysDo
    {
        public string creator { get; set; }

        public string version { get; set; }
    }
}
