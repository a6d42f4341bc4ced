/*
 * Unpacks an EPUB file into a folder through the Epub tool. Extract works on the temporary packing
 * file and folder named in the PubRVariant given to the constructor, so it needs that constructor.
 * ExtractToPath takes both paths as arguments and works on an instance built either way.
 */
using DorlaTo.EpubTool;
using DorlaTo.BookPack.Do;
using DorlaTo.BookPack.Utility;
using Ionic.Zip;

namespace DorlaTo.BookPack.Service
{
    /// <summary>
	/// 将EPub文件解压为数据目录
	/// </summary>
	public class EPubDiscripFileReader
    {
        private PubRVariant rVariant;


        public EPubDiscripFileReader() { }

        public EPubDiscripFileReader(PubRVariant rVariant)
        {
            this.rVariant = rVariant;
        }

        public void Extract(object extractProgress)
        {
            EpubBase tool = new Epub(rVariant.TempUserPackingDir, TocOptions.None);
            tool.extractProgress = extractProgress;
            // The same temporary folder serves as both the tool's root and the extraction target.
            tool.ExtractFromFile(rVariant.TempUserPackingRawEpubFileName, rVariant.TempUserPackingDir);
        }

        /// <summary>
        /// 从rawfile解压到目录
        /// </summary>
        /// <param name="targetpath">解压到目录</param>
        /// <param name="srcfilename">rawfile文件名</param>
        /// <param name="readProgress">进度</param>
        public void ExtractToPath(string targetpath, string srcfilename, object readProgress)
        {
            EpubBase tool = new Epub(targetpath, TocOptions.None);
            tool.extractProgress = readProgress;
            tool.ExtractFromFile(srcfilename, targetpath);
        }
    }
}
