using System;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.ModelService.ServiceEventArgs
{
    /// <summary>
    /// 书本发布事件
    /// </summary>
    public class CommityEventArgs : EventArgs
    {
        /// <summary>
        /// 资源发布事件构造函数
        /// </summary>
        /// <param name="book">发布的实体</param>
        public CommityEventArgs(BookModel book)
        {
            // Book stays settable, so a handler can replace the book that later handlers see.
            Book = book;
        }

        /// <summary>
        /// 发布的书本
        /// </summary>
        public BookModel Book { set; get; }
    }
}
