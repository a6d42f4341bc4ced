/*
 * Holds the four parts of one subject's sync version and joins them with dots in ToString, in the
 * order version, client id, sync count, update count.
 */
namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 错题本一个科目的版本：版本号.客户端id.同步次数.同步后的修改次数，如1.1.0.0
    /// </summary>
    public class SyncVersion
    {
        public SyncVersion()
        {
            VersionNumber = 1;
            ClinetId = "1";
        }

        public int VersionNumber { get; set; }

        public string ClinetId { get; set; }

        public int SyncNumber { get; set; }

        public int UpdateNumber { get; set; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", VersionNumber, ClinetId, SyncNumber, UpdateNumber);
        }
    }
}
