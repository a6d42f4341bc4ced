/*
 * Import contract for packages. ImportFile runs the whole import, ImportFromFile only unpacks and
 * returns the import state, and ImportResourcePackFile attaches a resource package to a given
 * book. GetCommidity and GetResources read back what an import produced.
 */
using System.Collections.Generic;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.ResModel;

namespace DorlaTo.ICore.IBookPack
{
    /// <summary>
    /// 书籍包、资源包的导入（以"BookImport"登记）
    /// </summary>
    public interface IBookImport
    {
        /// <summary>
        /// 完整导入加密的书籍包；失败返回false
        /// </summary>
        bool ImportFile(string epubFileName, object readProgress);

        /// <summary>
        /// 只解开包，返回导入状态（PubRVariant），失败返回null
        /// </summary>
        object ImportFromFile(string epubFileName, object readProgress, bool cryptoed);

        /// <summary>
        /// Resources from the package file are attached to bookModel and returned as resource
        /// models.
        /// </summary>
        IList<ResourceBase> ImportResourcePackFile(BookModel bookModel, string packFileName, object readProgress);

        /// <summary>
        /// 导入的商品模型（BookModel）
        /// </summary>
        object GetCommidity();

        IList<ResourceBase> GetResources();

        void Dispose();
    }
}
