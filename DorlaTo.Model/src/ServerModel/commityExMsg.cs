/*
 * Reply of the ISBN book-info lookup. Each entry pairs an ISBN with its title.
 */
using System.Collections.Generic;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// book_BookInfoISBN的应答
    /// </summary>
    public class commityExMsg
    {
        public List<commityExSvr> result { get; set; }
    }

    /// <summary>
    /// 服务器上按ISBN查到的书籍信息
    /// </summary>
    public class commityExSvr
    {
        public string isbn { get; set; }
        public string title { get; set; }
    }
}
