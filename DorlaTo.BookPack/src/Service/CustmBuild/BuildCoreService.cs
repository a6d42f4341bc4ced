/*
 * Lays out an unpacked package in the PubSVariant working directory. The cover and database
 * records go at the root, and the book's pages, thumbs and file folders and its resources go under
 * OPS. Excute covers a whole book, while WriteResources is shared with BuildResource, which builds
 * resource-only packages in another root.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DorlaTo.BookPack.Dao;
using DorlaTo.BookPack.Do;
using DorlaTo.BookPack.Utility;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.BookPack.Service.CustmBuild
{
    /// <summary>
    /// 导出时在工作目录（PubSVariant.MbookResDir）按包的布局放好文件：
    /// cover.png，database\的记录（commidity、commidity_book、chapter、resource、book.sys、app_user），OPS\的entity、pages、thumbs、file、resource
    /// </summary>
    public class BuildCoreService
    {
        public void Excute()
        {
            PubSVariant v = PubSVariant.Instance;
            BookModel book = v.BookModel;
            string root = v.MbookResDir;
            string database = v.MbookResDatabaseResDir;
            // The database folder is created before any of the XML writers target it.
            FileHelper.CreateDirectoy(database);

            // The cover is always stored as cover.png at the root, whatever the source file's
            // name.
            FileHelper.CopyFile(v.ConverFileName, Path.Combine(root, "cover.png"));
            new CommidityXml().ToXml(book.commidity, Path.Combine(database, "commidity.xml"));
            WriteCommidityEx(book, Path.Combine(database, "commidity_book.xml"));
            FileHelper.CopyFile(book.UserCurrentChapter, Path.Combine(database, "chapter.xml"));
            // book.sys records the creating application type and the fixed layout version "3.0".
            new BooksysXml().ToXml(new BooksysDo { creator = GlobalVariant.Instance.ApplicationTypeName, version = "3.0" }, Path.Combine(database, "book.sys"));
            // app_user.xml is written only when a user is logged in; otherwise the package carries
            // no user record.
            if (GlobalVariant.Instance.User != null)
            {
                new AppUserXml().ToXml(GlobalVariant.Instance.User, Path.Combine(database, "app_user.xml"));
            }

            // Pages, thumbnails and files are copied from the book's own resource folder, not from
            // PubSVariant.
            string bookDir = book.GetResurceCommidityIDDir();
            string ops = DirectoryUtility.GetOpsDirectory(root);
            // The entity file is optional; when set, it lands in OPS\entity under its original
            // file name.
            if (!string.IsNullOrEmpty(v.EntityFileName))
            {
                FileHelper.CopyFile(v.EntityFileName, Path.Combine(ops, "entity", Path.GetFileName(v.EntityFileName)));
            }
            foreach (string name in new[] { "pages", "thumbs", "file" })
            {
                FileHelper.CopyDirectory(Path.Combine(bookDir, name), Path.Combine(ops, name));
            }
            // A null resource list becomes empty, so resource.xml is still written. Items that are
            // not resource records are dropped by OfType.
            WriteResources(book, v.Resources == null ? new List<resource>() : v.Resources.OfType<resource>().ToList(), root);
        }

        /// <summary>
        /// A ProjectModel is checked first and written by BuildProjectEx. Otherwise CommidityEx
        /// chooses between commidity_book and commidity_res_treasure, and any other CommidityEx
        /// writes no commidity_book.xml.
        /// </summary>
        private static void WriteCommidityEx(BookModel book, string fileName)
        {
            if (book is ProjectModel)
            {
                new BuildProjectEx().BuildCommidityEx((ProjectModel)book, fileName);
            }
            else if (book.CommidityEx is commidity_book)
            {
                new CommidityExXml().ToXml((commidity_book)book.CommidityEx, fileName);
            }
            else if (book.CommidityEx is commidity_res_treasure)
            {
                new ExcresourceExXml().ToXml((commidity_res_treasure)book.CommidityEx, fileName);
            }
        }

        /// <summary>
        /// 资源记录写入database\resource.xml，文件复制到OPS\resource（缺文件的资源不写）
        /// </summary>
        internal static void WriteResources(BookModel book, List<resource> resources, string root)
        {
            // Records and files are kept in step: a record joins the written list only after its
            // file was found and copied, so resource.xml lists exactly the copied files.
            string fileDir = DirectoryUtility.GetOpsResourceDirectory(root);
            var written = new List<resource>();
            foreach (resource res in resources)
            {
                // The model resolves where the resource's file lives locally; a null model leaves
                // file as null before the existence check.
                ResourceBase model = ResourceModelFactory.CreateResourceModel(res, book.SignString);
                string file = model == null ? null : model.GetFullFileName();
                if (!FileHelper.IsFileExist(file))
                {
                    continue;
                }
                // The copy keeps the record's filename, which is the name the import side combines
                // with OPS\resource.
                FileHelper.CopyFile(file, Path.Combine(fileDir, res.filename));
                written.Add(res);
            }
            string database = DirectoryUtility.GetDatabaseDirectory(root);
            FileHelper.CreateDirectoy(database);
            // FileMode.Create replaces any earlier resource.xml. The list is serialized as
            // List<resource>, the type ReadResourceCore deserializes it with.
            using (var stream = new FileStream(Path.Combine(database, "resource.xml"), FileMode.Create))
            {
                new XmlSerializer(typeof(List<resource>)).Serialize(stream, written);
            }
        }
    }
}
