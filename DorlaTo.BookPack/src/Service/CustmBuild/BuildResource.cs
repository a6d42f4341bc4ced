/*
 * Builds an encrypted resource-only package. The owning book is looked up locally from the first
 * record, and its commodity record and the resources are laid out in a temporary directory under
 * the user folder. That directory is packed into a raw file beside it, and EncryptService signs
 * the raw file with the book and encrypts it to the destination. The temporary directory and raw
 * file are removed whether or not this succeeds.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using DorlaTo.BookPack.Service.Crypt;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.EpubTool;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.DataAccess;

namespace DorlaTo.BookPack.Service.CustmBuild
{
    /// <summary>
    /// 资源包：资源记录和文件按包的布局放进用户目录下tmp_resPackBuild，打包后加密（签名为资源所属的书）
    /// </summary>
    public class BuildResource
    {
        public void Pack(IList resources, string destFileName, object progress)
        {
            // Non-resource items are dropped; an empty result throws before anything is written.
            var records = resources.OfType<resource>().ToList();
            if (records.Count == 0)
            {
                throw new ArgumentException("没有要打包的资源", "resources");
            }
            // Only the first record's commidity_id is used to find the owning book, and a missing
            // book throws.
            string comId = records[0].commidity_id;
            commidity com;
            if (!DaoFactory.CreateCommidityDao(RepositoryType.SQLITE).TryGetCommidity(c => c.id == comId, out com))
            {
                throw new InvalidOperationException("资源所属的书不在本地：" + comId);
            }
            // The model subtype comes from the stored com_type, and the stored commodity record is
            // attached to it.
            BookModel book = CommidityModelFactory.CreateCommidityModel(com.com_type);
            book.commidity = com;
            string root = Path.Combine(GlobalVariant.Instance.UserDir, "tmp_resPackBuild");
            // The raw file sits next to the directory, not inside it, so packing the whole
            // directory tree does not sweep it into the package.
            string raw = root + ".raw";
            // Clearing first keeps leftovers from an earlier build out of this package.
            FileHelper.ClearOrCreatePath(root);
            try
            {
                // This commidity.xml is what CheckTheSameBookModel reads on import to match the
                // package to a book by platform_id.
                new DorlaTo.BookPack.Dao.CommidityXml().ToXml(book.commidity, Path.Combine(root, "database", "commidity.xml"));
                BuildCoreService.WriteResources(book, records, root);
                EpubBase tool = new Epub(root, TocOptions.None);
                tool.saveProgress = progress;
                tool.DirectorySearchOption = SearchOption.AllDirectories;
                tool.BuildToFile(raw);
                // EncryptService deletes the raw file itself after encrypting; the finally block
                // covers the failure paths.
                new EncryptService().Excute(raw, destFileName, book);
            }
            finally
            {
                FileHelper.DeleteFile(raw);
                FileHelper.DeletePath(root);
            }
        }
    }
}
