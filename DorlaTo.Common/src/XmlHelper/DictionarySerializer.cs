using System.Collections;
using System.IO;
using System.Xml.Linq;

namespace DorlaTo.Common.XmlHelper
{
    /// <summary>
    /// 把字典写成XML（每项一个item：key、value）并读回；键和值按字符串保存
    /// </summary>
    public static class DictionarySerializer
    {
        public static void Serialize(IDictionary hash, Stream stream)
        {
            var root = new XElement("dictionary");
            foreach (DictionaryEntry entry in hash)
            {
                root.Add(new XElement("item", new XAttribute("key", entry.Key), new XAttribute("value", entry.Value ?? "")));
            }
            root.Save(stream);
        }

        public static Hashtable Deserialize(Stream stream)
        {
            var hash = new Hashtable();
            foreach (var item in XElement.Load(stream).Elements("item"))
            {
                hash[(string)item.Attribute("key")] = (string)item.Attribute("value");
            }
            return hash;
        }
    }
}
