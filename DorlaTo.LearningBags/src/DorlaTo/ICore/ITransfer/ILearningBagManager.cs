/*
 * Declares the learning-bag download contract. A download starts from a list of file servers, and
 * is paused, resumed or cancelled by its transfer id. Active and finished files are tracked in two
 * lists, with started, completed and cancelled events.
 */
using System;
using System.Collections.Generic;
using DorlaTo.ICore.ITransfer.Model;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 学习袋文件下载（以"LearningBagManager"登记，每次取得一个新的）：
    /// 任务列表为全部实例共用，Dispose后不再转发事件
    /// </summary>
    public interface ILearningBagManager : IDisposable
    {
        /// <summary>
        /// 下载完成
        /// </summary>
        event Action<LearningBagTaskInf> TaskCompeleted;

        /// <summary>
        /// 下载被取消
        /// </summary>
        event Action<LearningBagTaskInf> TaskCancel;

        /// <summary>
        /// 下载开始
        /// </summary>
        event Action<LearningBagTaskInf> TaskStarted;

        /// <summary>
        /// 已下载完成的文件（使用者加锁后增删）
        /// </summary>
        List<LearningBagTaskInf> FileCompletedList { get; }

        /// <summary>
        /// 正在下载（含暂停、出错）的任务
        /// </summary>
        List<LearningBagTaskInf> FileTaskInfList { get; }

        /// <summary>
        /// 从文件服务器（FtpServerInf，依次尝试）下载remoteFile到学习袋目录\homeworkID\；
        /// progress报告（任务id，已下载字节数，每秒字节数），出错时每秒字节数为0。msg是给用户的提示
        /// </summary>
        void StartftpTask(string remoteFile, List<object> ftpServers, string homeworkID, string fileID, long size, string title,
            Action<string, long, long> progress, string scope, out string msg);

        /// <summary>
        /// 取消下载，删除未下载完的文件
        /// </summary>
        void CancelTask(string transferID);

        /// <summary>
        /// transferID is the task id that progress reports as its first value.
        /// </summary>
        void PauseTransfer(string transferID);

        /// <summary>
        /// Continues a download paused by PauseTransfer, using the same transfer id.
        /// </summary>
        void ResumeTransfer(string transferID);

        /// <summary>
        /// 从已下载列表中去掉该文件（文件保留）
        /// </summary>
        void DelComTransfer(string fileID);
    }
}
