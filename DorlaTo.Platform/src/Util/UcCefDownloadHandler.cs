/*
 * Saves a browser download to a path the user picks: the URL comes from the CEF download item, a
 * Windows save dialog chooses the target, and WebClient fetches the file apart from the browser's
 * own download flow, then a message confirms completion.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Xilium.CefGlue;

namespace DorlaTo.Platform.Util
{
    public class UcCefDownloadHandler : CefDownloadHandler
    {
        /// <summary>
        /// Reads the item's URL, lets the user choose a path starting from the suggested name, then
        /// downloads synchronously on this call; exceptions from the dialog or download propagate
        /// to the caller.
        /// </summary>
        protected override void OnBeforeDownload(CefBrowser browser, CefDownloadItem downloadItem, string suggestedName, CefBeforeDownloadCallback callback)
        {
            base.OnBeforeDownload(browser, downloadItem, suggestedName, callback);
            var url = downloadItem.Url;//获取下载的URL
            try
            {
                var localfile =choosefilepath(suggestedName);//选择下载路径
                downloadFile(url, localfile);//下载文件

            }
            catch (Exception ex)
            {
                throw ex;
            }

           
        }

        protected override void OnDownloadUpdated(CefBrowser browser, CefDownloadItem downloadItem, CefDownloadItemCallback callback)
        {
            base.OnDownloadUpdated(browser, downloadItem, callback);
        }

        /// <summary>
        /// 选择下载路径
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string choosefilepath(string filename)
        {
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                fileDialog.Title = "请选择保存文件的路径:";
                fileDialog.FileName = filename;
                var result = fileDialog.ShowDialog();
                // Cancel returns an empty string, which downloadFile treats as a skipped download.
                if (result == DialogResult.Cancel)
                {
                    return "";
                }
                return fileDialog.FileName;
            }
        }

        /// <summary>
        /// 按下载URL下载文件
        /// </summary>
        /// <param name="url">文件URL</param>
        /// <param name="localfile">本地存储路径</param>
        private void downloadFile(string url, string localfile)
        {
            // An empty path means the dialog was cancelled, so nothing is fetched and no message
            // shows.
            if (string.IsNullOrEmpty(localfile))
            {
                return;
            }
            WebClient wbc = new WebClient();
            // Blocks until the whole file is written; any failure throws before the completion
            // message.
            wbc.DownloadFile(url, localfile);
            MessageBox.Show("下载完成!");
        }
    }
}
