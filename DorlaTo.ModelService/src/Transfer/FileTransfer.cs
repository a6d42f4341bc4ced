/*
 * Runs one upload or download on its own background thread and reports progress and a single
 * completion event. Start and Resume go through Run, which does nothing while a worker exists.
 * Pause and Cancel only set a request flag; the copy loop checks it after each block, and the
 * worker settles the final state when it exits. Finish sets the end time and raises
 * TransferComplete, and on cancel it deletes a partial download. A paused transfer raises no
 * completion event, so Resume or Cancel must follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ICore.ITransfer.Args;
using DorlaTo.ICore.ITransfer.Enum;
using log4net;

namespace DorlaTo.ModelService.Transfer
{
    /// <summary>
    /// 一个文件的上传或下载，在自己的后台线程上进行。
    /// 下载依次尝试各来源；暂停后继续时HTTP用Range、FTP用ContentOffset从已有长度接着下载（服务器不支持时重新下载），
    /// 上传继续时重新上传。取消删除未下载完的本地文件
    /// </summary>
    public class FileTransfer : IFileTransfer
    {
        /// <summary>
        /// Each read and each progress report covers at most 64 KB. This also bounds how much is
        /// copied after a pause or cancel request.
        /// </summary>
        private const int BufferSize = 64 * 1024;
        /// <summary>
        /// Values of _request. The worker reads and resets it under _sync when it exits.
        /// </summary>
        private const int None = 0, PauseRequest = 1, CancelRequest = 2;

        private static readonly ILog _logger = LogManager.GetLogger("FileTransfer");
        private readonly FileTransferInf _inf;
        private readonly IList<TransferSource> _sources;
        private readonly object _sync = new object();
        /// <summary>
        /// Non-null exactly while a worker thread runs. Run sets it and Work clears it; Pause and
        /// Cancel use it to decide whether to signal the thread or act directly.
        /// </summary>
        private Thread _worker;
        private int _request;

        public FileTransfer(FileTransferInf inf, IList<TransferSource> sources)
        {
            _inf = inf;
            _sources = sources;
            // Links the info back to this transfer, so TransferHelper and TransferTasks can pause,
            // resume or cancel it by ID.
            _inf.Transfer = this;
            _inf.FileTransferState = FileTransferState.Waiting;
        }

        public event EventHandler<TransferProgressEventArgs> TransferProgress;

        public event EventHandler<TransferCompleteEventArgs> TransferComplete;

        #region 控制
        /// <summary>
        /// 从头开始传输
        /// </summary>
        public void Start()
        {
            Run(false);
        }

        public void Resume()
        {
            lock (_sync)
            {
                // Only a paused or failed transfer can resume. A waiting, running, completed or
                // canceled one is left as it is.
                if (_inf.FileTransferState != FileTransferState.Paused && _inf.FileTransferState != FileTransferState.Failed)
                {
                    return;
                }
            }
            Run(true);
        }

        public void Pause()
        {
            lock (_sync)
            {
                // With no worker there is nothing to stop, so pausing an idle transfer has no
                // effect.
                if (_worker != null)
                {
                    _request = PauseRequest;
                }
            }
        }

        public void Cancel()
        {
            lock (_sync)
            {
                if (_worker != null)
                {
                    // The running worker sees the flag after its current block and calls Finish
                    // itself.
                    _request = CancelRequest;
                    return;
                }
                // An idle transfer that already ended is not canceled again, so the event does not
                // repeat. A waiting, paused or failed one is finished here, on the caller's
                // thread.
                if (_inf.FileTransferState == FileTransferState.Completed || _inf.FileTransferState == FileTransferState.Canceled)
                {
                    return;
                }
            }
            Finish(FileTransferState.Canceled, null);
        }

        private void Run(bool resume)
        {
            lock (_sync)
            {
                if (_worker != null)
                {
                    return;
                }
                // Clears any request left from an earlier run, so the new worker does not stop at
                // its first block.
                _request = None;
                _inf.UserPause = false;
                _inf.FileTransferState = FileTransferState.Transferring;
                // A resumed transfer keeps its original start time.
                if (!resume)
                {
                    _inf.TransferStartTime = DateTime.Now;
                }
                _worker = new Thread(() => Work(resume)) { IsBackground = true, Name = "FileTransfer " + _inf.ID };
                _worker.Start();
            }
        }
        #endregion

        #region 传输线程
        private void Work(bool resume)
        {
            Exception error = null;
            bool done = false;
            // Sources are tried in order until one returns without throwing. A source that returns
            // false because of a pause or cancel also ends the loop.
            foreach (TransferSource source in _sources)
            {
                try
                {
                    done = _inf.Direction == TransferDirection.Upload ? Upload(source) : Download(source, resume);
                    error = null;
                    break;
                }
                catch (Exception ex)
                {
                    // 换下一个来源重试，这个来源已写的部分不再续传
                    _logger.WarnFormat("传输失败 {0}: {1}", source, ex.Message);
                    error = ex;
                    resume = false;
                }
            }
            int request;
            lock (_sync)
            {
                // The worker is cleared before the request is read. A Pause or Cancel that comes
                // after this point finds no worker and acts as it would on an idle transfer.
                _worker = null;
                request = _request;
                _request = None;
            }
            // The request decides first, so cancel wins even if the copy finished. A pause that
            // came after the last block leaves done true, and the transfer still ends as
            // Completed. With no sources, done stays false and error stays null, so a WebException
            // is reported.
            if (request == CancelRequest)
            {
                Finish(FileTransferState.Canceled, null);
            }
            else if (request == PauseRequest && !done)
            {
                lock (_sync)
                {
                    _inf.UserPause = true;
                    _inf.FileTransferState = FileTransferState.Paused;
                }
            }
            else if (done && error == null)
            {
                Finish(FileTransferState.Completed, null);
            }
            else
            {
                Finish(FileTransferState.Failed, error ?? new WebException("没有可用的文件服务器"));
            }
        }

        private void Finish(FileTransferState state, Exception error)
        {
            lock (_sync)
            {
                // State and end time are set together under _sync.
                _inf.FileTransferState = state;
                _inf.TransferEndTime = DateTime.Now;
            }
            // Only a download loses its local file on cancel; for an upload the local file is the
            // source and is kept.
            if (state == FileTransferState.Canceled && _inf.Direction == TransferDirection.Download && File.Exists(_inf.LocalFileName))
            {
                File.Delete(_inf.LocalFileName);
            }
            var handler = TransferComplete;
            if (handler != null)
            {
                handler(this, new TransferCompleteEventArgs(state, error));
            }
        }

        /// <summary>
        /// 复制数据并报告进度；被暂停或取消时返回false
        /// </summary>
        private bool Copy(Stream input, Stream output, long transferred, long total)
        {
            var buffer = new byte[BufferSize];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
                transferred += read;
                var handler = TransferProgress;
                if (handler != null)
                {
                    // The total passed is never below the bytes copied. With an unknown or too
                    // small size such as 0, the report shows transferred equal to total rather
                    // than more than 100 percent.
                    handler(this, new TransferProgressEventArgs(transferred, Math.Max(total, transferred)));
                }
                // Checked after each block, so a pause or cancel leaves up to one more block
                // written.
                if (_request != None)
                {
                    return false;
                }
            }
            return true;
        }

        private FtpWebRequest CreateFtpRequest(TransferSource source, string path, string method)
        {
            var uri = new Uri(string.Format("ftp://{0}:{1}/{2}", source.Server.FtpHost, source.Server.FtpHostPort > 0 ? source.Server.FtpHostPort : 21, path.TrimStart('/')));
            var request = (FtpWebRequest)System.Net.WebRequest.Create(uri);
            request.Method = method;
            // Missing credentials become the anonymous user with an empty password.
            request.Credentials = new NetworkCredential(source.Server.FtpUsername ?? "anonymous", source.Server.FtpPassword ?? "");
            request.UseBinary = true;
            request.UsePassive = true;
            // Uses passive binary mode and one connection per request.
            request.KeepAlive = false;
            return request;
        }

        private bool Download(TransferSource source, bool resume)
        {
            // The target folder is created if needed before the file is opened.
            string dir = Path.GetDirectoryName(Path.GetFullPath(_inf.LocalFileName));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Resume continues from the current length of the local file. Without resume, or
            // without a file, the download starts at 0 and the file is recreated.
            long offset = resume && File.Exists(_inf.LocalFileName) ? new FileInfo(_inf.LocalFileName).Length : 0;
            if (source.Url != null)
            {
                var request = (HttpWebRequest)System.Net.WebRequest.Create(source.Url);
                if (offset > 0)
                {
                    request.AddRange(offset);
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // A server that ignores the range sends the whole file, so the offset is
                    // dropped and the file is overwritten from the start.
                    if (response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        offset = 0;
                    }
                    if (response.ContentLength >= 0)
                    {
                        // The content length here is what remains, so the full size is offset plus
                        // length: 3000 bytes on disk and a 7000-byte partial reply give 10000.
                        _inf.RemoteFileSize = offset + response.ContentLength;
                    }
                    using (Stream input = response.GetResponseStream())
                    using (var output = new FileStream(_inf.LocalFileName, offset > 0 ? FileMode.Append : FileMode.Create))
                    {
                        return Copy(input, output, offset, _inf.RemoteFileSize);
                    }
                }
            }
            // Without a URL the source is an FTP server. If the size query fails, the size the
            // caller gave is kept.
            try
            {
                var sizeRequest = CreateFtpRequest(source, source.RemoteFileName, WebRequestMethods.Ftp.GetFileSize);
                using (var response = (FtpWebResponse)sizeRequest.GetResponse())
                {
                    _inf.RemoteFileSize = response.ContentLength;
                }
            }
            catch (WebException)
            {
                // 服务器不报大小时用调用者给的大小
            }
            var ftp = CreateFtpRequest(source, source.RemoteFileName, WebRequestMethods.Ftp.DownloadFile);
            // Unlike the HTTP path, the bytes already on disk are always kept when the offset is
            // above 0, and the reply is appended to them.
            ftp.ContentOffset = offset;
            using (var response = (FtpWebResponse)ftp.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (var output = new FileStream(_inf.LocalFileName, offset > 0 ? FileMode.Append : FileMode.Create))
            {
                return Copy(input, output, offset, _inf.RemoteFileSize);
            }
        }

        private bool Upload(TransferSource source)
        {
            // 逐级建立远程目录，已存在时服务器报错，忽略
            string[] parts = (source.RemoteFileName ?? "").Trim('/').Split('/');
            string path = "";
            // Every path segment except the last, which is the file name, becomes a directory:
            // "a/b/c.epub" creates /a and then /a/b.
            for (int i = 0; i < parts.Length - 1; i++)
            {
                path += "/" + parts[i];
                try
                {
                    using (CreateFtpRequest(source, path, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
                    {
                    }
                }
                catch (WebException)
                {
                }
            }
            // An upload always sends the whole file from the start, whatever the resume flag says.
            _inf.RemoteFileSize = new FileInfo(_inf.LocalFileName).Length;
            var request = CreateFtpRequest(source, source.RemoteFileName, WebRequestMethods.Ftp.UploadFile);
            request.ContentLength = _inf.RemoteFileSize;
            bool done;
            using (var input = File.OpenRead(_inf.LocalFileName))
            using (Stream output = request.GetRequestStream())
            {
                done = Copy(input, output, 0, _inf.RemoteFileSize);
            }
            // The response is fetched only after a full copy, which completes the upload. A
            // stopped copy aborts the request instead.
            if (done)
            {
                using (request.GetResponse())
                {
                }
            }
            else
            {
                request.Abort();
            }
            return done;
        }
        #endregion
    }
}
