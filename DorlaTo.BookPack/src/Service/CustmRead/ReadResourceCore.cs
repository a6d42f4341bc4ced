/*
 * Imports resources from an unpacked resource package into a target book. In the current layout,
 * database\resource.xml lists the records and the files sit under OPS\resource; in the 2.1 layout,
 * tmp.xml lists them with per-record paths. Both routes pass each record through AddResource,
 * which moves ownership to the target book and current user and moves the file into place. The
 * CheckTheSameBookModel methods let a caller test whether the package belongs to that book.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Dao;
    using DorlaTo.BookPack.Utility;
    using DorlaTo.Common.FileHelper;
    using DorlaTo.Common.Global;
    using DorlaTo.Model.CommidityModel;
    using DorlaTo.Model.Database;
    using DorlaTo.Model.ResModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// 读解开的包里的资源：database\resource.xml列出记录，文件在OPS\resource下，读入时归到目标书下
    /// </summary>
    public class ReadResourceCore
    {
        /// <summary>
        /// 资源记录改属目标书和当前用户，文件移到各资源的位置；没有resource.xml时为空表
        /// </summary>
        public IList<ResourceBase> ReadResource(BookModel bookModel, string dir)
        {
            var result = new List<ResourceBase>();
            string listFile = Path.Combine(DirectoryUtility.GetDatabaseDirectory(dir), "resource.xml");
            // A package without resource.xml yields an empty list rather than an error.
            if (!File.Exists(listFile))
            {
                return result;
            }
            List<resource> records;
            using (var stream = File.OpenRead(listFile))
            {
                // Deserialized as List<resource>, the same type BuildCoreService.WriteResources
                // writes.
                records = (List<resource>)new XmlSerializer(typeof(List<resource>)).Deserialize(stream);
            }
            string fileDir = DirectoryUtility.GetOpsResourceDirectory(dir);
            foreach (resource res in records)
            {
                // Each file is looked up by its record's filename under OPS\resource, matching
                // where the build side copied it.
                AddResource(bookModel, res, Path.Combine(fileDir, res.filename ?? ""), false, result);
            }
            return result;
        }

        /// <summary>
        /// 记录改属目标书和当前用户，文件从source移到资源的位置（nameFromPath时文件名取自path）
        /// </summary>
        private static void AddResource(BookModel bookModel, resource res, string source, bool nameFromPath, IList<ResourceBase> result)
        {
            // The ids are overwritten before the model is created, so the model sees the target
            // book and current user, not those recorded in the package. A current user must be
            // set.
            res.commidity_id = bookModel.commidity.id;
            res.commidity_platform_id = bookModel.commidity.platform_id;
            res.user_platform_id = GlobalVariant.Instance.User.id;
            ResourceBase model = ResourceModelFactory.CreateResourceModel(res, bookModel.SignString);
            // Records with no model are skipped: they are not returned and their file is not
            // moved.
            if (model == null)
            {
                return;
            }
            // Only the 2.1 layout sets nameFromPath, taking the file name from the record's path.
            if (nameFromPath)
            {
                model.SetFileNameFromPath();
            }
            // The destination is set only after the ids and file name are final, and the file is
            // moved, not copied, out of the unpacked directory.
            model.SetPath();
            FileHelper.MoveFile(source, model.GetFullFileName());
            result.Add(model);
        }

        /// <summary>
        /// 包是不是这本书的资源；bookName带出包所属的书名
        /// </summary>
        public bool CheckTheSameBookModel(BookModel bookModel, string dir, out string bookName)
        {
            // bookName stays empty when the package has no commodity record.
            bookName = "";
            string comFile = Path.Combine(DirectoryUtility.GetDatabaseDirectory(dir), "commidity.xml");
            // A package without commidity.xml is accepted as matching any book.
            if (!File.Exists(comFile))
            {
                return true;
            }
            var com = new commidity();
            new CommidityXml().FromXml(comFile, com);
            bookName = com.com_name;
            // Books are matched on platform_id, not the local id. A package whose commodity
            // platform_id is "P1" matches only a book whose commodity platform_id is "P1".
            return com.platform_id == bookModel.commidity.platform_id;
        }

        /// <summary>
        /// 2.1版资源包：comId是包所属书的平台id
        /// </summary>
        public bool CheckTheSameBookModel2_1(BookModel bookModel, string dir, string comId, out string bookId)
        {
            // bookId simply echoes comId, and the match again uses platform_id.
            bookId = comId;
            return comId == bookModel.commidity.platform_id;
        }

        /// <summary>
        /// 2.1版资源包：tmp.xml的Book下每个引用一条资源记录（子元素同resource.xml），path为文件在包里的位置；
        /// 记录改属目标书和当前用户，文件移到各资源的位置
        /// </summary>
        public IList<ResourceBase> ReadResource2_1(BookModel bookModel, string dir)
        {
            var result = new List<ResourceBase>();
            var serializer = new XmlSerializer(typeof(resource));
            // Every child element under Book is read as one record, whatever its element name.
            foreach (XElement node in XElement.Load(Path.Combine(dir, "tmp.xml")).Element("Book").Elements())
            {
                // The element is renamed to the type name because XmlSerializer expects a root
                // element named after the resource type.
                node.Name = typeof(resource).Name;
                var res = (resource)serializer.Deserialize(node.CreateReader());
                // The source file is the record's path taken relative to the unpacked directory.
                AddResource(bookModel, res, Path.Combine(dir, res.path ?? ""), true, result);
            }
            return result;
        }
    }
}
