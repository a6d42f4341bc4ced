/*
 * One network resource to download or preview, paired with the source it was found in.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    /// <summary>
    /// 要下载（或预览）的一条网络资源及其来源
    /// </summary>
    public class ResourceDownloadInfo
    {
        public ResourceSearchType type { get; set; }

        public ResourceSearchVo vo { get; set; }
    }
}
