/*
 * Packs the prepared book resource folder into an EPUB file through the Epub tool. Build reads
 * defaults from the epubOption.xml configuration and takes the output file name and source folder
 * from PubSVariant. It then may open the BuildProgress window and hook ZipProgress as the save
 * listener, and it overlays the current book's metadata onto the defaults before writing.
 * BuildPath is a bare variant that zips any folder to any file with a caller-given progress object
 * and no metadata step.
 */
using System;
using DorlaTo.BookPack.Utility;
using DorlaTo.BookPack.Do;
using DorlaTo.BookPack.Dao;
using DorlaTo.BookPack.UI;
using DorlaTo.EpubTool;
using Ionic.Zip;
using DB = DorlaTo.Model.Database;
using System.IO;

namespace DorlaTo.BookPack.Service
{
    public class EPubDiscripFileBuilder
    {
        /// <summary>
        /// 产生Mbook格式的图书资源文件
        /// </summary>
        /// <returns></returns>
        public void Build()
        {
            EpubBaseInfo info = GetEpubBaseInfo();
            // Must run before the adapter step, because EpubWritterParameterAdapte copies
            // info.progress into the tool; swapping the two would leave the tool without the inner
            // progress listener.
            CreateProgressBar(info);//创建进度条
            Epub tool = EpubWritterParameterAdapte(info);
            tool.BuildToFile(info.epubFileName);
        }
        /// <summary>
        /// 读取配置文件,得到Mbook配置信息
        /// </summary>
        /// <returns></returns>
        private EpubBaseInfo GetEpubBaseInfo()
        {
            EpubBaseInfo info = new EpubBaseInfo();

            //加载关于Epub的配置文件
            EpubOptionDao epubOptionDao = new EpubOptionDao();
            epubOptionDao.FromXml(DirectoryUtility.CfgEpubOption, info);

            //设置Epub文件的文件名
            info.epubFileName = PubSVariant.Instance.MbookEpubRawFileName;

            //待打包的文件目录 PubSVariant.Instance.MbookResDir
            info.materialFolderName = PubSVariant.Instance.MbookResDir;

            return info;
        }

        /// <summary>
        /// Mbook格式适配
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private Epub EpubWritterParameterAdapte(EpubBaseInfo info)
        {
            Epub tool = new Epub(info.materialFolderName, TocOptions.None);

            //UI数据覆盖旧的epub配置属性
            DB.commidity com = PubSVariant.Instance.BookModel.commidity;
            // Each metadata field below takes the book's own value when it is non-empty and falls
            // back to the configuration default otherwise; Language always comes from the
            // configuration.
            if (string.IsNullOrEmpty(PubSVariant.Instance.BookModel.main_creator))
            { tool.Metadata.Creator = info.metaData.creator; }
            else
            { tool.Metadata.Creator = PubSVariant.Instance.BookModel.main_creator; }
            if (string.IsNullOrEmpty(com.publisher))
            { tool.Metadata.Publisher = info.metaData.publisher; }
            else
            { tool.Metadata.Publisher = com.publisher; }

            tool.Metadata.Language = info.metaData.language;

            if (string.IsNullOrEmpty(com.com_name))
            { tool.Metadata.Title = info.metaData.title; }
            else
            { tool.Metadata.Title = com.com_name; }
            // Sortable ISO 8601 form, yyyy-MM-ddTHH:mm:ss, in local time.
            tool.Metadata.Date = DateTime.Now.ToString("s");

            if (string.IsNullOrEmpty(com.subject))
            { tool.Metadata.Subject = info.metaData.subject; }
            else
            { tool.Metadata.Subject = com.subject; }
            if (string.IsNullOrEmpty(PubSVariant.Instance.BookModel.printedinfo))
            { tool.Metadata.Source = info.metaData.source; }
            else
            { tool.Metadata.Source = PubSVariant.Instance.BookModel.printedinfo; }
            if (string.IsNullOrEmpty(PubSVariant.Instance.BookModel.rightinfo))
            { tool.Metadata.Rights = info.metaData.rights; }
            else
            { tool.Metadata.Rights = PubSVariant.Instance.BookModel.rightinfo; }
            // Description also falls back on com_name, so when a product name is set, Title and
            // Description carry the same text.
            if (string.IsNullOrEmpty(com.com_name))
            { tool.Metadata.Description = info.metaData.description; }
            else
            { tool.Metadata.Description = com.com_name; }


            //Epub文件集的目录结构转换
            tool.Structure.Directories.ImageFolder = info.directory.image;
            tool.Structure.Directories.CssFolder = info.directory.css;
            tool.Structure.Directories.other = info.directory.other;

            //设置设置进度事件代理
            tool.saveProgress = info.progress;

            // Files in nested subfolders of the material folder are picked up too.
            tool.DirectorySearchOption = System.IO.SearchOption.AllDirectories;

            return tool;
        }

        /// <summary>
        /// 创建进度条
        /// </summary>
        /// <param name="info"></param>
        private void CreateProgressBar(EpubBaseInfo info)
        {
            // A listener already present in info is kept. Only when none is set and the strategy
            // is "inner" does the shared window open and ZipProgress.SaveProgress become the
            // listener; any other strategy leaves progress null.
            if (info.progress == null)
            {
                //显示等待进度条
                if (info.option.progress_save_strategy == "inner")
                {
                    BuildProgress.Instance.UI_Saving(info.epubFileName);
                    EventHandler<SaveProgressEventArgs> progress = 
                         DorlaTo.BookPack.UI.ZipProgress.SaveProgress;
                    info.progress = progress;
                }
            }
        }

        /// <summary>
        /// 压缩文件目录到rawfile
        /// </summary>
        /// <param name="path">目录</param>
        /// <param name="targetfilename">要生成的文件名</param>
        /// <param name="readProgress">压缩进度</param>
        public void BuildPath(string path, string targetfilename ,object readProgress)
        {
            // No metadata or directory mapping is applied here; the folder is written as it
            // stands.
            EpubBase tool = new Epub(path, TocOptions.None);
            tool.saveProgress = readProgress;
            tool.BuildToFile(targetfilename);
        }
    }
}
