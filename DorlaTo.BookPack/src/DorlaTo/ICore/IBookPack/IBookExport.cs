/*
 * Export contract for packages. Save packs a book model with its resources, cover file and entity
 * file into one encrypted package. PackResource packs resources alone, and Dispose releases the
 * exporter.
 */
using System.Collections;

namespace DorlaTo.ICore.IBookPack
{
    /// <summary>
    /// 书籍包、资源包的导出（以"BookExport"登记）
    /// </summary>
    public interface IBookExport
    {
        /// <summary>
        /// 把书（BookModel）和它的资源打成加密的包；失败返回false
        /// </summary>
        bool Save(object bookModel, IList resources, string converFileName, string entityFileName, string destFileName, object saveProgress);

        bool PackResource(IList resources, string destFileName, object saveProgress);

        void Dispose();
    }
}
