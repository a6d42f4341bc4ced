/*
 * Contract for reading an open reader's state: the book being read, the pages shown, and the
 * chapters covering a page. LocalResourceManager looks it up per reader to get CurrentCommidity.
 */
using System.Collections.Generic;
using DorlaTo.Common.Catelog;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.ICore.IReader
{
    /// <summary>
    /// 一个打开着的阅读器：它的书、正显示的页和页上的章节
    /// </summary>
    public interface IReaderData
    {
        CurrentCommidity CurrentCommidity { get; }

        /// <summary>
        /// 正显示的页（页序号从0起）
        /// </summary>
        IEnumerable<int> Pages { get; }

        /// <summary>
        /// 含这一页的最底层章节
        /// </summary>
        Charpter[] GetMinLevelNodes(int pageIndex);

        /// <summary>
        /// 含这一页的章节，最底层的在前；topOnly只要第一级，minOnly只要最底层
        /// </summary>
        Charpter[] GetCharpter(int pageIndex, bool topOnly, bool minOnly);
    }
}
