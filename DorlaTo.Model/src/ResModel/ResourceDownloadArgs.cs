/*
 * Everything one resource download reports when it ends. That covers the file name and guid, the
 * resource id and library, the owning organisation, and the resource's ResourceVo. The window that
 * started the download is identified by its hash code.
 */
using DorlaTo.Model.ResModel.Vo;

namespace DorlaTo.Model.ResModel
{
    /// <summary>
    /// 一次资源下载的参数：下到的文件、资源信息、来源库和发起下载的窗口
    /// </summary>
    public class ResourceDownloadArgs
    {
        /// <summary>
        /// public、private、other或netresource
        /// </summary>
        public string downloadType { get; set; }

        public string filename { get; set; }

        public string guid { get; set; }

        public string resId { get; set; }

        /// <summary>
        /// 资源库：2其他、3公共、4私有、5网络资源
        /// </summary>
        public int resLibId { get; set; }

        public string orgId { get; set; }

        public string orgName { get; set; }

        /// <summary>
        /// 发起下载的窗口（GetHashCode）
        /// </summary>
        public int ownerHashCode { get; set; }

        public ResourceVo vo { get; set; }
    }
}
