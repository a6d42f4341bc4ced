using System;
using DorlaTo.Model.Catelog;

namespace DorlaTo.ModelService.ServiceEventArgs
{
    /// <summary>
    /// 获得章节信息时产生的事件
    /// </summary>
    public class ChapterEventArgs : EventArgs
    {
        /// <summary>
        /// Parameterless, so handlers read properties set after construction. Until set,
        /// ChapterNode is null and PageIndex is 0.
        /// </summary>
        public ChapterEventArgs() { }

        /// <summary>
        /// 章节树根节点
        /// </summary>
        public IChapterNode ChapterNode { get; set; }


        /// <summary>
        /// 页序/书本第一页索引
        /// </summary>
        public int PageIndex { get; set; }
    }
}
