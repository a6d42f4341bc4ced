/*
 * Static file and directory helpers over System.IO. Copy and move methods first make sure the
 * destination's folder exists, and return quietly when the source is missing. Deletes reset file
 * attributes first so read-only files are removed too. GetLocalFileName may show an
 * OpenFileDialog, so it must run on an STA thread.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DorlaTo.Common.FileHelper
{
    /// <summary>
    /// 文件和目录操作：目标目录不存在时先建立，源不存在时什么也不做
    /// </summary>
    public static class FileHelper
    {
        public static bool IsFileExist(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
        }

        public static bool IsDirExist(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        public static void CreateDirectoy(string path)
        {
            // CreateDirectory also builds missing parents, e.g. C:\a\b\c creates a and b when
            // needed.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// 建立文件所在的目录
        /// </summary>
        public static void CreateDirectoyFromFileName(string fileName)
        {
            // GetFullPath first resolves a relative name against the current directory, so
            // out\x.txt gets its folder under that directory.
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            CreateDirectoy(dir);
        }

        /// <summary>
        /// 目录存在时清空其内容，否则建立
        /// </summary>
        public static void ClearOrCreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    // File.Delete refuses read-only files, so the attributes are reset first.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                foreach (string dir in Directory.GetDirectories(path))
                {
                    // Deletes each subfolder with its contents; the folder path itself is kept.
                    Directory.Delete(dir, true);
                }
            }
            else
            {
                Directory.CreateDirectory(path);
            }
        }

        public static void DeleteFile(string fileName)
        {
            if (IsFileExist(fileName))
            {
                // Resets a read-only attribute so the delete succeeds.
                File.SetAttributes(fileName, FileAttributes.Normal);
                File.Delete(fileName);
            }
        }

        public static void DeletePath(string path)
        {
            if (IsDirExist(path))
            {
                // true removes the contents too; without it a non-empty folder would throw
                // IOException.
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// 复制文件，覆盖已有的
        /// </summary>
        public static void CopyFile(string srcFileName, string destFileName)
        {
            if (!IsFileExist(srcFileName))
            {
                return;
            }
            // File.Copy does not create folders, so the target folder is made first; true
            // overwrites an existing file.
            CreateDirectoyFromFileName(destFileName);
            File.Copy(srcFileName, destFileName, true);
        }

        /// <summary>
        /// 移动文件，覆盖已有的
        /// </summary>
        public static void MoveFile(string srcFileName, string destFileName)
        {
            if (!IsFileExist(srcFileName))
            {
                return;
            }
            CreateDirectoyFromFileName(destFileName);
            // File.Move fails when the target exists, so an existing file there is deleted first.
            DeleteFile(destFileName);
            File.Move(srcFileName, destFileName);
        }

        /// <summary>
        /// 复制整个目录（含子目录），覆盖已有的文件
        /// </summary>
        public static void CopyDirectory(string srcPath, string destPath)
        {
            if (!IsDirExist(srcPath))
            {
                return;
            }
            CreateDirectoy(destPath);
            foreach (string file in Directory.GetFiles(srcPath))
            {
                // Files at this level are copied with overwrite; files already in destPath that
                // the source lacks stay.
                File.Copy(file, Path.Combine(destPath, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(srcPath))
            {
                // Recurses per subfolder and keeps its name, e.g. src\img is copied to dest\img.
                CopyDirectory(dir, Path.Combine(destPath, Path.GetFileName(dir)));
            }
        }

        /// <summary>
        /// 移动目录：复制到目标（合并进已有目录）后删除源目录
        /// </summary>
        public static void MovePath_copy_delete(string srcPath, string destPath)
        {
            if (!IsDirExist(srcPath))
            {
                return;
            }
            CopyDirectory(srcPath, destPath);
            // The source is deleted only after the whole copy has returned; an exception during
            // copying leaves it in place.
            Directory.Delete(srcPath, true);
        }

        /// <summary>
        /// 文件字节数，文件不存在时为0
        /// </summary>
        public static long GetFileSize(string fileName)
        {
            return IsFileExist(fileName) ? new FileInfo(fileName).Length : 0;
        }

        public static long GetFilesSize(string[] fileNames)
        {
            // Missing files count as 0, e.g. a 100-byte file plus a missing one gives 100; a null
            // array gives 0.
            return fileNames == null ? 0 : fileNames.Sum(f => GetFileSize(f));
        }

        /// <summary>
        /// 取本地文件：给出的文件存在时就用它，否则让用户按扩展名选择；取消时返回null
        /// </summary>
        public static string GetLocalFileName(string fileName, string displayName, IEnumerable<string> extNames)
        {
            if (IsFileExist(fileName))
            {
                return fileName;
            }
            // Example: extensions {"doc", "docx"} give "*.doc;*.docx"; no extensions give an empty
            // string.
            string patterns = string.Join(";", (extNames ?? Enumerable.Empty<string>()).Select(e => "*." + e));
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = displayName;
                // The filter is "label|patterns", e.g. "Files(*.doc;*.docx)|*.doc;*.docx"; an
                // empty pattern list becomes *.*.
                dialog.Filter = string.Format("{0}({1})|{1}", displayName, string.IsNullOrEmpty(patterns) ? "*.*" : patterns);
                dialog.Multiselect = false;
                // Any result other than OK, Cancel included, returns null.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
