/*
 * Extracts the resource references from a v2.1 package index. The Book element keeps its
 * attributes, and its children are replaced by those BookRef children whose reference_type is
 * resource or xpt. The result is returned under a new XML root.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace DorlaTo.BookPack.Service.Resource2_1
{
    public class ResourceInfoService
    {
        //获取资源包的信息
        public XElement GetInfomation(
            string path)
        {
            var info = new XElement("XML");

            var doc = XElement.Load(path);

            var user = doc.Element("User");
            var book = doc.Element("Book");
            var bookref = book.Element("BookRef");
            //重建PageRef节点,过滤掉Entity的PageRef
            book.RemoveNodes();
            var refs = bookref.Elements().
                Where(a => a.Attribute("reference_type").Value == "resource" || a.Attribute("reference_type").Value == "xpt").
                ToList();
            book.Add(refs);
          
            info.Add(book);
            return info;
        }


    }
}
