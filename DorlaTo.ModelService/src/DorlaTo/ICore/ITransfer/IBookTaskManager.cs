/*
 * Starts book-package downloads from a list of FTP server locations, keeps them in
 * BookFileTaskInfList and raises BookTaskStarted; StartBookTask takes the expected size and a
 * restart flag and reports through msg.
 */
using System;
using System.Collections.Generic;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 书籍下载（以"BookTaskManager"登记）：下载完成的书籍包导入书架
    /// </summary>
    public interface IBookTaskManager
    {
        List<BookFileTaskInf> BookFileTaskInfList { get; }

        event EventHandler<BookTaskEventArgs> BookTaskStarted;

        /// <summary>
        /// 开始下载书籍包；同一任务正在下载时返回false。msg是给用户的提示
        /// </summary>
        bool StartBookTask(string localFileName, List<object> ftpServers, string taskId, long size, string title, bool restart, object commidity, string entityPackageId, out string msg);
    }
}
