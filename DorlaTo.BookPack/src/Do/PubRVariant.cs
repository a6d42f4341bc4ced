/*
 * Holds the state of importing one book package: the package file, the book model, the resources,
 * an optional user and the commidity reader. Every working path is computed on each read from the
 * user directory, and the package is unpacked under tmp_packing. So the layout is fixed, and each
 * import reuses the same folders.
 */
using System.Collections.Generic;
using System.IO;
using DorlaTo.BookPack.Interface;
using DorlaTo.BookPack.Utility;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;

namespace DorlaTo.BookPack.Do
{
    /// <summary>
    /// 导入一个书籍包时的状态：包文件、解开的临时目录（用户目录下tmp_packing）及读出的商品和资源。
    /// 包的布局：cover.png、database\（commidity.xml、commidity_book.xml、chapter.xml、resource.xml…）、OPS\（entity、pages、thumbs、file、resource）
    /// </summary>
    public class PubRVariant
    {
        private string _tempUserPackingRawEpubFileName;

        public BookModel BookModel { get; set; }

        public IList<ResourceBase> Resources { get; set; }

        /// <summary>
        /// 包里带的用户（app_user.xml，可没有）
        /// </summary>
        public app_user User { get; set; }

        /// <summary>
        /// 导入的包文件
        /// </summary>
        public string EpubFileName { get; set; }

        public IReadCommidityEx ReadCommidityEx { get; set; }

        public string TempUserPackingDir
        {
            get { return Path.Combine(GlobalVariant.Instance.UserDir, "tmp_packing"); }
        }

        /// <summary>
        /// 解密后的包；设为null时取用户目录下的tmp_packing_raw加包的扩展名
        /// </summary>
        public string TempUserPackingRawEpubFileName
        {
            // Returns null until the setter has run at least once.
            get { return _tempUserPackingRawEpubFileName; }
            set
            {
                // The extension comes from EpubFileName at the moment of setting, so set
                // EpubFileName first. For book.epub, a null value gives tmp_packing_raw.epub in
                // the user directory; with no file name, no extension is added.
                _tempUserPackingRawEpubFileName = value ?? Path.Combine(GlobalVariant.Instance.UserDir, "tmp_packing_raw" + Path.GetExtension(EpubFileName ?? ""));
            }
        }

        public string TempUserPackingDatabaseDir
        {
            get { return DirectoryUtility.GetDatabaseDirectory(TempUserPackingDir); }
        }

        public string TempUserPackingOpsDirs
        {
            get { return DirectoryUtility.GetOpsDirectory(TempUserPackingDir); }
        }

        public string TempUserPackingResourceDir
        {
            get { return DirectoryUtility.GetOpsResourceDirectory(TempUserPackingDir); }
        }

        public string TempUserPackingCover
        {
            // The cover sits at the top of the unpacked folder, while the xml files are in its
            // database folder.
            get { return Path.Combine(TempUserPackingDir, "cover.png"); }
        }

        public string TempUserPackingChapter
        {
            get { return Path.Combine(TempUserPackingDatabaseDir, "chapter.xml"); }
        }

        public string TempUserCommidity
        {
            get { return Path.Combine(TempUserPackingDatabaseDir, "commidity.xml"); }
        }

        public string TempUserCommidity_book
        {
            get { return Path.Combine(TempUserPackingDatabaseDir, "commidity_book.xml"); }
        }
    }
}
