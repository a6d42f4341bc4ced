/*
 * Carries the settings for packing a book into an EPUB file: target and source names, a DotNetZip
 * save-progress handler, and option, metadata and folder values grouped in three small classes.
 */
using System;
using Ionic.Zip;

namespace DorlaTo.BookPack.Do
{
    /// <summary>
    /// 打包EPUB的参数（config\packing\epubOption.xml）
    /// </summary>
    public class EpubBaseInfo
    {
        public string epubFileName;
        public string materialFolderName;
        public EventHandler<SaveProgressEventArgs> progress;
        /// <summary>
        /// The groups are created with the object, so EpubOptionDao can assign into them without
        /// null checks.
        /// </summary>
        public EpubOption option = new EpubOption();
        public EpubMetaData metaData = new EpubMetaData();
        public EpubDirectory directory = new EpubDirectory();
    }

    public class EpubOption
    {
        /// <summary>
        /// "inner"时打包显示进度窗口
        /// </summary>
        public string progress_save_strategy;
    }

    /// <summary>
    /// 书没有填写时用的元数据
    /// </summary>
    public class EpubMetaData
    {
        /// <summary>
        /// Each field is null when the options file exists but lacks that attribute.
        /// </summary>
        public string creator;
        public string publisher;
        public string language;
        public string title;
        public string subject;
        public string source;
        public string rights;
        public string description;
    }

    public class EpubDirectory
    {
        public string image;
        public string css;
        public string other;
    }
}
