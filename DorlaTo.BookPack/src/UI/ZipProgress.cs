/*
 * Static listeners for DotNetZip progress events. SaveProgress routes four save event types to the
 * shared BuildProgress window, passing along the shortened file name that BuildProgress.UI_Saving
 * stored in zipFileName. The DisplaySaveProgress methods and ExtractProgress write the same kind
 * of progress as console text, and also as log lines when the matching stream field is set. All
 * state is static, so every archive operation in the process shares the file name, the two log
 * streams and the line-break flag.
 */
using System;
using System.IO;
using DorlaTo.Common.Global;
using Ionic.Zip;

namespace DorlaTo.BookPack.UI
{
    /// <summary>
    /// 调用压缩界面,显示打包进度
    /// </summary>
    public class ZipProgress
    {
        /// <summary>
        /// 正在压缩生成的文件的路径
        /// </summary>
        public static string zipFileName = null;

        /// <summary>
        /// Save log, written by the DisplaySaveProgress methods and closed when saving completes.
        /// </summary>
        private static StreamWriter streamw = null;
        /// <summary>
        /// Extract log, written by ExtractProgress and closed after the whole extraction.
        /// </summary>
        private static StreamWriter streamr = null;
        /// <summary>
        /// True after a byte-count event, so the next entry header begins with a line break instead
        /// of running on after the byte output.
        /// </summary>
        private static bool justHadByteUpdate;

        /// <summary>
        /// 压缩过程事件侦听器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程事件状态</param>
        public static void SaveProgress(object sender, SaveProgressEventArgs e)
        {
            // Event types other than these four fall through with no action.
            switch (e.EventType)
            {
                case ZipProgressEventType.Saving_Started:
                    UI_Saving_Started(sender, e);
                    break;
                case ZipProgressEventType.Saving_Completed:
                    // Cleared so that the first entry of the next run does not start with an extra
                    // line break.
                    justHadByteUpdate = false;
                    UI_Saving_Completed(sender, e);
                    break;
                case ZipProgressEventType.Saving_BeforeWriteEntry:
                    UI_Saving_BeforeWriteEntry(sender, e);
                    // Cleared after the entry is reported, so only the bytes events that follow
                    // set it again.
                    justHadByteUpdate = false;
                    break;
                case ZipProgressEventType.Saving_EntryBytesRead:
                    justHadByteUpdate = true;
                    UI_Saving_EntryBytesRead(sender, e);
                    break;
            }
        }

        /// <summary>
        /// 压缩开始时状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩开始事件状态</param>
        private static void UI_Saving_Started(object sender, SaveProgressEventArgs e)
        {
            // Passes the stored shortened name, not e.ArchiveName, so the label matches what
            // UI_Saving showed.
            BuildProgress.Instance.UI_Saving_Started(zipFileName);
        }

        /// <summary>
        /// 压缩结束状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩结束事件状态</param>
        private static void UI_Saving_Completed(object sender, SaveProgressEventArgs e)
        {
            BuildProgress.Instance.UI_Saving_Completed();
        }

        /// <summary>
        /// 压缩过程一次处理前状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程一次处理前的状态</param>
        private static void UI_Saving_BeforeWriteEntry(object sender, SaveProgressEventArgs e)
        {
            BuildProgress.Instance.UI_Saving_BeforeWriteEntry(zipFileName, e.EntriesTotal, e.EntriesSaved);
        }

        /// <summary>
        /// 压缩过程一次处理时状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程一次处理时的状态</param>
        private static void UI_Saving_EntryBytesRead(object sender, SaveProgressEventArgs e)
        {
            // The window shows only the last part of CurrentEntry.FileName.
            BuildProgress.Instance.UI_Saving_EntryBytesRead(e.CurrentEntry.FileName, e.TotalBytesToTransfer, e.BytesTransferred);
        }

        /// <summary>
        /// 压缩开始时,Console输出压缩信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩开始事件状态</param>
        private static void DisplaySaveProgress_Saving_Started(object sender, SaveProgressEventArgs e)
        {
            System.Console.WriteLine("Saving: {0}", e.ArchiveName);
            
            // The file log is written only when streamw has been set; the console output always
            // happens.
            if (streamw != null)
            {
                string msg = String.Format("Saving: {0}", e.ArchiveName);
                streamw.WriteLine(msg);
            }
        }

        /// <summary>
        /// 压缩结束时,Console输出压缩信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩结束事件状态</param>
        private static void DisplaySaveProgress_Saving_Completed(object sender, SaveProgressEventArgs e)
        {
            System.Console.WriteLine();
            System.Console.WriteLine("Done: {0}", e.ArchiveName);
            
            if (streamw != null)
            {
                string msg = System.Environment.NewLine;
                msg += String.Format("Done: {0}", e.ArchiveName);
                streamw.WriteLine(msg);
                // The log ends with the archive name and is closed once saving completes.
                streamw.Close();
            }
        }

        /// <summary>
        /// 压缩过程一次处理前,Console输出压缩信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程一次处理前的状态</param>
        private static void DisplaySaveProgress_Saving_BeforeWriteEntry(object sender, SaveProgressEventArgs e)
        {
            // A pending byte line is ended first, in both the console and the log text.
            if (justHadByteUpdate)
                System.Console.WriteLine();

            string obStr = Path.GetFileName(e.CurrentEntry.FileName);
            System.Console.WriteLine("  Writing: {0} ({1}/{2})",
                                     obStr, e.EntriesSaved, e.EntriesTotal);
            
            if (streamw != null)
            {
                string msg = "";
                if (justHadByteUpdate)
                    msg = System.Environment.NewLine;
                // The count shown is EntriesSaved, the number of entries already written, against
                // EntriesTotal.
                msg += String.Format("  Writing: {0} ({1}/{2})",
                                     obStr, e.EntriesSaved, e.EntriesTotal);
                streamw.WriteLine(msg);
            }
        }

        /// <summary>
        /// 压缩过程一次处理时,Console输出压缩信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程一次处理时的状态</param>
        private static void DisplaySaveProgress_Saving_EntryBytesRead(object sender, SaveProgressEventArgs e)
        {
            // The percent is bytes done divided by one hundredth of the total, rounded by N0: 512
            // of 2048 bytes shows 25%. The division is in double, so a zero total prints infinity
            // or NaN instead of throwing.
            System.Console.WriteLine("     {0}/{1} ({2:N0}%)", e.BytesTransferred,
                                     e.TotalBytesToTransfer,
                                     e.BytesTransferred / (0.01 * e.TotalBytesToTransfer));

            if (streamw != null)
            {
                string msg = String.Format("     {0}/{1} ({2:N0}%)", e.BytesTransferred,
                                     e.TotalBytesToTransfer,
                                     e.BytesTransferred / (0.01 * e.TotalBytesToTransfer));
                streamw.WriteLine(msg);
            }
        }

        /// <summary>
        /// 解压缩过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">压缩过程事件状态</param>
        public static void ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            // Extraction events go only to the console and streamr, never to the BuildProgress
            // window.
            switch (e.EventType)
            {
                case ZipProgressEventType.Extracting_EntryBytesWritten:
                    // Write followed by a separate NewLine puts each byte update on its own
                    // console line.
                    System.Console.Write("   {0}/{1} ({2:N0}%)", e.BytesTransferred,
                                         e.TotalBytesToTransfer,
                                         e.BytesTransferred / (0.01 * e.TotalBytesToTransfer));
                    System.Console.Write(System.Environment.NewLine);
                    if (streamr != null)
                    {
                        string msg = String.Format("   {0}/{1} ({2:N0}%)", e.BytesTransferred,
                                           e.TotalBytesToTransfer,
                                           e.BytesTransferred / (0.01 * e.TotalBytesToTransfer));
                        streamr.WriteLine(msg);
                    }
                    // Marks that a byte line was just written, so the next entry heading starts on
                    // its own line.
                    justHadByteUpdate = true;
                    break;

                case ZipProgressEventType.Extracting_BeforeExtractEntry:
                    if (streamr != null)
                    {
                        string msg = "";
                        if (justHadByteUpdate)
                            msg = System.Environment.NewLine;
                        msg += String.Format("Extracting: {0}", e.CurrentEntry.FileName);
                        streamr.WriteLine(msg);
                    }
                    if (justHadByteUpdate)
                        System.Console.WriteLine();

                    System.Console.WriteLine("Extracting: {0}", e.CurrentEntry.FileName);
                    justHadByteUpdate = false;
                    break;

                case ZipProgressEventType.Extracting_BeforeExtractAll:
                    if (streamr != null)
                    {
                        string msg2 = String.Format("Saving: {0}", e.ArchiveName);
                        // Both lines are written only when streamr is set; this event prints
                        // nothing to the console.
                        streamr.WriteLine("ExtractAll() begins");
                        streamr.WriteLine(msg2);
                    }
                    break;

                case ZipProgressEventType.Extracting_AfterExtractAll:
                    if (streamr != null)
                    {
                        streamr.WriteLine("ExtractAll() has completed");
                        string msg = System.Environment.NewLine;
                        msg += String.Format("Done: {0}", e.ArchiveName);
                        streamr.WriteLine(msg);
                        // Ends the extract log once all entries are out.
                        streamr.Close();
                    }
                    break;
            }
        }
    }
}
