/*
 * Computes the error-note file paths from RootPath and the current SubjectName, and carries one
 * subject's version, info and FTP helper through a sync. Nothing is read or written here. The
 * paths are recomputed on every access, so changing SubjectName retargets all subject paths at
 * once.
 */
using System;
using System.IO;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 错题本的本地文件：根目录下的version.json、info.json，每个科目一个目录，
    /// 其中errors.json是错题，add.txt记录上次同步后加入的错题，delete.txt记录删除的错题
    /// </summary>
    public class ErrorNoteContext : IDisposable
    {
        public ErrorNoteContext(string rootPath)
        {
            RootPath = rootPath;
        }

        public string RootPath { get; private set; }

        public string VersionPath
        {
            get { return Path.Combine(RootPath, "version.json"); }
        }

        public string InfoPath
        {
            get { return Path.Combine(RootPath, "info.json"); }
        }

        /// <summary>
        /// 当前科目的目录名，科目相关的路径由它而来
        /// </summary>
        public string SubjectName { get; set; }

        /// <summary>
        /// 科目目录，以分隔符结尾
        /// </summary>
        public string SubjectPath
        {
            // For root R and SubjectName "math" this gives R, math and a trailing separator, so
            // errors.json ends up inside the math directory. A null SubjectName makes Path.Combine
            // throw.
            get { return Path.Combine(RootPath, SubjectName) + Path.DirectorySeparatorChar; }
        }

        public string ErrosJsonOldPath
        {
            get { return SubjectPath + "errors.json"; }
        }

        public string ErrosJsonNewPath
        {
            get { return SubjectPath + "add.txt"; }
        }

        public string ErrosJsonDeletePath
        {
            get { return SubjectPath + "delete.txt"; }
        }

        /// <summary>
        /// 当前科目的版本
        /// </summary>
        public SyncVersion Version { get; set; }

        /// <summary>
        /// 当前科目的信息
        /// </summary>
        public ErrorNoteSubjectInfoViewModel Info { get; set; }

        /// <summary>
        /// 同步时与服务器传输文件
        /// </summary>
        public ErrorNoteFtpDao FtpDao { get; set; }

        /// <summary>
        /// Only drops the references; nothing is closed or cancelled, so a running FtpDao transfer
        /// is not stopped here.
        /// </summary>
        public void Dispose()
        {
            FtpDao = null;
            Version = null;
            Info = null;
        }
    }
}
