/*
 * Log entry for one file transfer, download or upload. The stored numbers in data_status and
 * downloadtype are exposed as enums through NotMapped properties. The server info is kept
 * encrypted in serverinf, and FtpServerInf reads and writes it as plain text through a Triple DES
 * handler built from a fixed seed.
 */
using System;
using System.Linq;
using System.Text;
using DorlaTo.Common.Crypto;

namespace DorlaTo.Model.Database
{
    public class downloadrecorder : IEntity
    {
        [NotMapped]
        public downloadrecorderStatus downloadrecorderStatus
        {
            get
            {
                // Download states use 1 to 4 and upload states use 11 to 14. Any other stored
                // value, including the default 0, reads as Unknown.
                switch (this.data_status)
                {
                    case 1:
                        return downloadrecorderStatus.DownLoading;
                    case 2:
                        return downloadrecorderStatus.DownloadCompleted;
                    case 3:
                        return downloadrecorderStatus.DownLoadingDeleted; ;
                    case 4:
                        return downloadrecorderStatus.DownloadComplatedDeleted;

                    case 11:
                        return downloadrecorderStatus.UpLoading;
                    case 12:
                        return downloadrecorderStatus.UploadCompleted;
                    case 13:
                        return downloadrecorderStatus.UpLoadingDeleted; ;
                    case 14:
                        return downloadrecorderStatus.UploadComplatedDeleted;
                }
                return downloadrecorderStatus.Unknown;
            }
            set
            {
                // Setting Unknown, or any enum value without a case here, leaves data_status
                // unchanged. Unknown therefore never overwrites a stored state.
                switch (value)
                {
                    case downloadrecorderStatus.DownLoading:
                        this.data_status = 1;
                        break;
                    case downloadrecorderStatus.DownloadCompleted:
                        this.data_status = 2;
                        break;
                    case downloadrecorderStatus.DownLoadingDeleted:
                        this.data_status = 3;
                        break;
                    case downloadrecorderStatus.DownloadComplatedDeleted:
                        this.data_status = 4;
                        break;
                    
                    case downloadrecorderStatus.UpLoading:
                        this.data_status = 11;
                        break;
                    case downloadrecorderStatus.UploadCompleted:
                        this.data_status = 12;
                        break;
                    case downloadrecorderStatus.UpLoadingDeleted:
                        this.data_status = 13;
                        break;
                    case downloadrecorderStatus.UploadComplatedDeleted:
                        this.data_status = 14;
                        break;
                }
            }
        }     
        [NotMapped]
        public TransferTyp TransferTyp
        {
            get
            {
                // The default label shares the Ftp case, so 0 or any unlisted downloadtype reads
                // as Ftp. Only 2 maps to Http.
                switch (this.downloadtype)
                {
                    default:
                    case 1:
                        return TransferTyp.Ftp;
                    case 2:
                        return TransferTyp.Http;
                };
            }
            set
            {
                switch (value)
                {
                    // In the same way, any TransferTyp other than Http stores 1.
                    default:
                    case TransferTyp.Ftp:
                        this.downloadtype = 1;
                        break;
                    case TransferTyp.Http:
                        this.downloadtype = 2;
                        break;
                };
            }
        }

        /// <summary>
        /// 解密从资源服务器传过来的信息了的属性
        /// </summary>
        [NotMapped]
        public string FtpServerInf
        {
            get
            {
                // Any failure while decrypting, such as a value not produced by this handler, is
                // caught and gives an empty string. That is the same result as an empty serverinf.
                try
                {
                    String ss = this.serverinf;
                    if (string.IsNullOrEmpty(ss))
                        return "";
                    else
                        return (new StringHandler(GetSymmHandler())).Decrypt(ss);
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                // The setter has no empty check and no catch, so an exception from Encrypt reaches
                // the caller.
                String ss = value;
                StringHandler handler = new StringHandler(GetSymmHandler());
                this.serverinf = handler.Encrypt(ss);
            }
        }

        /// <summary>
        /// A new handler is built on every call. The key is the first 24 bytes of the UTF-8 seed,
        /// and the IV is the first 8 bytes after the array is reversed, which are the seed's last 8
        /// bytes in reverse order. The seed must be at least 24 bytes long or Array.Copy throws.
        /// Changing the seed makes stored serverinf values unreadable, and FtpServerInf then
        /// reports them as empty.
        /// </summary>
        private SymmHandler GetSymmHandler()
        {
            SymmHandler sh = new SymmHandler();
            sh.AlgorithmType = SymmetricAlgorithmType.TripleDes;
            sh.Key = new byte[24];
            sh.IV = new byte[8];
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(@"PLACEHOLDER_SYMMETRIC_KEY_SEED");
            Array.Copy(bytes, sh.Key, sh.Key.Length);
            // Array.Reverse works in place, so it has to come after the key copy. Reversing first
            // would change the key as well.
            Array.Reverse(bytes);
            Array.Copy(bytes, sh.IV, sh.IV.Length);
            return sh;
        }
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 服务器信息
        /// </summary>
        public string serverinf { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string url { get; set; }
        public string tempfilename { get; set; }
        public string targetfilename { get; set; }
        public long size { get; set; }
        public string starttime { get; set; }
        public string endtime { get; set; }
        /// <summary>
        /// Holds the transfer state code that the downloadrecorderStatus property reads and writes.
        /// </summary>
        public long data_status { get; set; }
        public string db_data { get; set; }
        public string user_id { get; set; }
        /// <summary>
        /// Holds the protocol code behind TransferTyp: 2 means Http, and any other value means Ftp.
        /// </summary>
        public long downloadtype { get; set; }

    }
}
