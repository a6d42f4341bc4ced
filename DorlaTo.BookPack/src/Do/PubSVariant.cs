/*
 * Holds the state of exporting one book as a single process-wide object, created on first use.
 * DisposeInstance drops it, so the next Instance read starts with empty properties. The working
 * folder and the unencrypted package have fixed names under the user directory, so each export
 * reuses and overwrites the same paths.
 */
using System.Collections;
using System.IO;
using DorlaTo.BookPack.Utility;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.BookPack.Do
{
    /// <summary>
    /// 导出（打包）一本书时的状态：工作目录在用户目录下tmp_export，按导入的布局放好后打包、加密
    /// </summary>
    public class PubSVariant
    {
        private static PubSVariant _instance;

        public static PubSVariant Instance
        {
            get { return _instance ?? (_instance = new PubSVariant()); }
        }

        public static void DisposeInstance()
        {
            _instance = null;
        }

        public BookModel BookModel { get; set; }

        public IList Resources { get; set; }

        /// <summary>
        /// 封面文件
        /// </summary>
        public string ConverFileName { get; set; }

        /// <summary>
        /// 实体文件（书的正文）
        /// </summary>
        public string EntityFileName { get; set; }

        /// <summary>
        /// 生成的包文件
        /// </summary>
        public string MbookEpubFileName { get; set; }

        /// <summary>
        /// 加密前的包
        /// </summary>
        public string MbookEpubRawFileName
        {
            get { return Path.Combine(GlobalVariant.Instance.UserDir, "tmp_export_raw.epub"); }
        }

        /// <summary>
        /// 工作目录（导出后删除）
        /// </summary>
        public string MbookResDatabaseDir
        {
            get { return Path.Combine(GlobalVariant.Instance.UserDir, "tmp_export"); }
        }

        /// <summary>
        /// 打包的目录
        /// </summary>
        public string MbookResDir
        {
            // Packing starts from the working folder itself, so everything placed there goes into
            // the package.
            get { return MbookResDatabaseDir; }
        }

        /// <summary>
        /// 包里的database目录
        /// </summary>
        public string MbookResDatabaseResDir
        {
            get { return DirectoryUtility.GetDatabaseDirectory(MbookResDatabaseDir); }
        }
    }
}
