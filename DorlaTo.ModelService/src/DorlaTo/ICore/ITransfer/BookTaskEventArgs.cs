/*
 * Event data for a book task starting; the task is set once in the constructor and typed as
 * object, so handlers must cast it.
 */
using System;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 书籍下载任务开始：ServerFileTaskInf是该任务的BookFileTaskInf
    /// </summary>
    public class BookTaskEventArgs : EventArgs
    {
        public BookTaskEventArgs(object serverFileTaskInf)
        {
            ServerFileTaskInf = serverFileTaskInf;
        }

        public object ServerFileTaskInf { get; private set; }
    }
}
