/*
 * Transfer record status codes: downloads use 1 to 4 and uploads 11 to 14, each with deleted
 * variants, and Unknown is 100.
 */
namespace DorlaTo.Model.Database
{
    public enum downloadrecorderStatus
    {
        Unknown = 100,
        DownLoading = 1,
        DownloadCompleted = 2,
        DownLoadingDeleted = 3,
        DownloadComplatedDeleted = 4,
        UpLoading = 11,
        UploadCompleted = 12,
        UpLoadingDeleted = 13,
        UploadComplatedDeleted = 14
    }

    /// <summary>
    /// Selects the transfer protocol, FTP as 1 or HTTP as 2.
    /// </summary>
    public enum TransferTyp
    {
        Ftp = 1,
        Http = 2
    }
}
