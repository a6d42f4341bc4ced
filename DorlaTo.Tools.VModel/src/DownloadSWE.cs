/*
 * Downloads a zip over HTTP into a uniquely named temp file, extracts it into the target folder,
 * overwriting files already there, and then deletes the temp file. A second method starts a
 * program found by file name anywhere under the tool directory's Suweier folder. The two methods
 * share no state. Opening assumes an earlier download has already put the file in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ionic.Zip;
using log4net;
using DorlaTo.Common.Global;

namespace DorlaTo.Tools.VModel
{
    /// <summary>
    /// 实验室软件（工具目录\Suweier下）的下载和打开
    /// </summary>
    public class DownloadSWE
    {
        private ILog _logger = LogManager.GetLogger("moduleTools");

        /// <summary>
        /// 下载实验室软件的压缩包并解压到dir；失败只记日志
        /// </summary>
        public void DownFile(string dir, string url)
        {
            // The GUID in "N" form makes the temp name unique, so two downloads running at once
            // never write to the same file.
            string zipFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    client.DownloadFile(url, zipFile);
                }
                Directory.CreateDirectory(dir);
                using (var zip = ZipFile.Read(zipFile))
                {
                    zip.ExtractAll(dir, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (Exception ex)
            {
                // Failures in download, folder creation or extraction all end here. The caller
                // gets no exception and can only check the folder afterwards.
                _logger.ErrorFormat("下载实验室软件失败：{0} {1}", url, ex.Message);
            }
            finally
            {
                // This runs on success and on failure alike, so a partial zip is never left behind
                // in temp.
                if (File.Exists(zipFile))
                {
                    File.Delete(zipFile);
                }
            }
        }

        /// <summary>
        /// 打开已下载的实验室软件（按文件名在Suweier下找），工作目录为它所在的文件夹
        /// </summary>
        public void OpenTestTool(string toolName)
        {
            // toolName is used as a search pattern. First() throws InvalidOperationException when
            // nothing matches, and GetFiles throws when the folder is missing. With several
            // matches, the first one enumerated is started.
            string path = Directory.GetFiles(Path.Combine(GlobalVariant.Instance.GetToolDir, "Suweier"), toolName, SearchOption.AllDirectories).First();
            Process.Start(new ProcessStartInfo(path) { WorkingDirectory = Path.GetDirectoryName(path) });
        }
    }
}
