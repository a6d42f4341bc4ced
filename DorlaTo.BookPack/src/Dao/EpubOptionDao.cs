/*
 * Reads packing options from an XML file into an existing EpubBaseInfo. It reads one attribute of
 * option, eight of metaData and three of directory, and copies each into the field of the same
 * name.
 */
using System.IO;
using System.Xml.Linq;
using DorlaTo.BookPack.Do;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// 打包参数（config\packing\epubOption.xml）：option、metaData、directory三个元素的属性
    /// </summary>
    public class EpubOptionDao
    {
        /// <summary>
        /// 文件不存在时info保持原样
        /// </summary>
        public void FromXml(string fileName, EpubBaseInfo info)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            XElement root = XElement.Load(fileName);
            // A missing element is replaced by an empty one, so reading its attributes gives null
            // instead of throwing.
            XElement option = root.Element("option") ?? new XElement("option");
            XElement meta = root.Element("metaData") ?? new XElement("metaData");
            XElement dir = root.Element("directory") ?? new XElement("directory");
            // The string cast of a missing attribute gives null. Once the file exists, every
            // listed field is overwritten, and absent ones become null.
            info.option.progress_save_strategy = (string)option.Attribute("progress_save_strategy");
            info.metaData.creator = (string)meta.Attribute("creator");
            info.metaData.publisher = (string)meta.Attribute("publisher");
            info.metaData.language = (string)meta.Attribute("language");
            info.metaData.title = (string)meta.Attribute("title");
            info.metaData.subject = (string)meta.Attribute("subject");
            info.metaData.source = (string)meta.Attribute("source");
            info.metaData.rights = (string)meta.Attribute("rights");
            info.metaData.description = (string)meta.Attribute("description");
            info.directory.image = (string)dir.Attribute("image");
            info.directory.css = (string)dir.Attribute("css");
            info.directory.other = (string)dir.Attribute("other");
        }
    }
}
