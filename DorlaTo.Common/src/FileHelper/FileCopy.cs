/*
 * Copies one file to another path in blocks, reporting progress through a callback that can also
 * stop the copy. CopyFile prepares the target folder, then runs CopyFileCore. CopyFileCore empties
 * the target, reads the source in sectSize blocks and appends each one. It calls
 * progress(bytesSoFar, totalBytes) after every full block and once more at the end. A cancel from
 * the callback ends as OperationCanceledException and a false result; any other failure deletes
 * the target and retries once with File.Copy through CopyFileApi, which reports only the final
 * progress.
 */
using System;
using System.IO;

namespace DorlaTo.Common.FileHelper
{
    /// <summary>
    /// 文件复制。
    /// </summary>
    public class FileCopy
    {
        /// <summary>
        /// 带有进度同步的复制文件
        /// </summary>
        /// <param name="fromFile">源文件(带路径)</param>
        /// <param name="toFile">目标文件(带路径)</param>
        /// <param name="sectSize">每次复制的块大小</param>
        /// <returns>是否完成复制</returns>
        public static bool CopyFile(string fromFile, string toFile, int sectSize, Func<long, long, bool> progress)
        {
            try
            {
                FileHelper.CreateDirectoyFromFileName(toFile);
                CopyFileCore(fromFile, toFile, sectSize, progress);
            }
            catch (OperationCanceledException)
            {
                // A cancel from progress returns false, leaving a partly written file.
                return false;
            }
            catch (Exception)
            {
                try
                {
                    //当文件复制失败之后，使用系统API再进行一次复制操作。
                    if (File.Exists(toFile))
                        File.Delete(toFile);

                    // Needs the delete above: File.Copy with two arguments throws if toFile
                    // already exists, which it will after a failed first attempt.
                    CopyFileApi(fromFile, toFile, sectSize, progress);
                }
                catch (Exception)
                {
                    // Returns false only when both ways fail.
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 内部实现的复制文件的过程实现。
        /// </summary>
        /// <param name="fromFile"></param>
        /// <param name="toFile"></param>
        /// <param name="sectSize"></param>
        /// <param name="progress"></param>
        static void CopyFileCore(string fromFile, string toFile, int sectSize, Func<long, long, bool> progress)
        {
            //构造目标文件
            FileStream toStream = new FileStream(toFile, FileMode.Create);
            // Opening with FileMode.Create and closing at once empties any existing target, so the
            // Append stream below starts at offset zero.
            toStream.Close();
            toStream.Dispose();
            //开始复制
            FileStream fromStream = new FileStream(fromFile, FileMode.Open, FileAccess.Read);
            // Reset so the finally block can tell whether the append stream was ever opened.
            toStream = null;
            try
            {
                toStream = new FileStream(toFile, FileMode.Append, FileAccess.Write);
                long fromLength = fromStream.Length;
                Int32 blockCount = Convert.ToInt32(
                    Math.Ceiling((double)fromStream.Length / (double)sectSize));

                bool isCancel = false;//是否终止

                // Example: a 10-byte file with sectSize 4 takes the block path; the loop copies
                // bytes 0-3 and 4-7, stops because iSoFar 8 > 10-4, and the last piece copies the
                // remaining 2. A file no longer than sectSize, an empty one included, goes to the
                // single-read branch.
                if (sectSize < fromStream.Length)//只有当文件大小大于块大小的时候，才需要分块读写
                {
                    long iStreamRead;
                    byte[] srcBuffer = new byte[sectSize];
                    long iSoFar = 0;
                    // When the length is an exact multiple of sectSize, this loop copies every
                    // byte and the last piece below is zero bytes.
                    while (iSoFar <= fromStream.Length - sectSize)//不是最后的那一块
                    {
                        iStreamRead = fromStream.Read(srcBuffer, 0, sectSize);
                        fromStream.Flush();
                        toStream.Write(srcBuffer, 0, sectSize);
                        toStream.Flush();
                        // Keeps the write offset in step with the read offset after each block.
                        toStream.Position = fromStream.Position;
                        //更新已读取的长度
                        iSoFar += iStreamRead;
                        //触发进度变化事件
                        if (progress != null)
                            isCancel = progress(iSoFar, fromStream.Length);
                        // progress returns true to stop; the copy then ends without the remaining bytes.
                        if (isCancel == true)
                            throw new OperationCanceledException();
                    }
                    //开始读取最后一个数组。
                    if (!isCancel)
                    {
                        long nLastPiece = fromStream.Length - iSoFar;//剩余的字节数。
                        iStreamRead = fromStream.Read(srcBuffer, 0, (int)nLastPiece);
                        toStream.Write(srcBuffer, 0, (int)nLastPiece);                    
                    }
                    fromStream.Flush();
                    toStream.Flush();
                }
                else//文件大小不超过一整块，那么就一次性读完。
                {
                    // The buffer is sized to the whole file; a zero-length file gives an empty
                    // buffer and writes nothing.
                    byte[] srcBuffer = new byte[fromStream.Length];
                    int iRead = fromStream.Read(srcBuffer, 0, (int)fromStream.Length);
                    fromStream.Flush();
                    toStream.Write(srcBuffer, 0, (int)fromStream.Length);
                    toStream.Flush();
                }
                //复制完成，可能计算会有误差导致进度没走完，手工修正进度。
                if (progress != null)
                    progress(fromLength, fromLength);
            }
            finally
            {
                //释放流
                fromStream.Close();
                // toStream stays null when opening it in append mode threw, so then only the
                // source is closed.
                if (toStream != null)
                    toStream.Close();
            }
        }
        /// <summary>
        /// 调用系统API进行复制操作。
        /// </summary>
        static void CopyFileApi(string fromFile, string toFile, int sectSize, Func<long, long, bool> progress)
        {
            File.Copy(fromFile, toFile);

            // The length comes from the source file, which after a successful File.Copy matches
            // the target.
            FileInfo toInfo = new FileInfo(fromFile);
            long fromLength = toInfo.Length;
            // Only completion is reported, and the callback's return value is ignored, so this
            // path cannot be cancelled.
            if (progress != null)
                progress(fromLength, fromLength);
        }
    }
}
