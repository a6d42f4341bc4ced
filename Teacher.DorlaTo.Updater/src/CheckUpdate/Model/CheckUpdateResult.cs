/*
 * Shapes of the update-check reply. A wrapper holds a status code, a message and the package
 * description. The package carries flags for whether to update and whether the update is forced,
 * plus its version, text and download host, port and path.
 */
namespace CheckUpdate.Model
{
    /// <summary>
    /// getUpdatePackInfo的应答，_APP_RESULT_OPT_CODE为1表示成功
    /// </summary>
    public class CheckUpdateResult
    {
        public int _APP_RESULT_OPT_CODE { get; set; }
        public string resultMsg { get; set; }
        public UpdatePackInfo result { get; set; }
    }

    /// <summary>
    /// 升级包信息，appType为1时从http://appHost:appPort/appUrl下载
    /// </summary>
    public class UpdatePackInfo
    {
        public bool isUpdate { get; set; }
        public bool isCoerce { get; set; }
        public string packageVersion { get; set; }
        public string description { get; set; }
        public int appType { get; set; }
        public string appHost { get; set; }
        public int appPort { get; set; }
        public string appUrl { get; set; }
    }
}
