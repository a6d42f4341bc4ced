/*
 * Declares the NetworkType and ManagerType enumerations and the ResourcePreViewHandler delegate
 * for events that carry PreViewEventArgs.
 */
using System.Web;
using log4net;
using DorlaTo.Common;
using DorlaTo.Define;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.ServiceEventArgs;

namespace DorlaTo.ModelService.ResAction
{
    public enum NetworkType
    {
        /// <summary>
        /// SEARCH is fixed at 0, so NONE is 1, READER is 2, and default(NetworkType) is SEARCH.
        /// </summary>
        SEARCH = 0, NONE,
        /// <summary>
        /// 阅读器资源中心里的网络资源列表
        /// </summary>
        READER
    }

    #region Event Define

    public delegate void ResourcePreViewHandler(object sender, PreViewEventArgs e);

    #endregion

    public enum ManagerType
    {
        /// <summary>
        /// Values count up from PUBLIC at 0 to SHARE_RESOURCE at 5, so reordering members shifts
        /// every later value.
        /// </summary>
        PUBLIC = 0,
        PRIVATE,
        OTHER,
        /// <summary>
        /// 阅读器资源中心：公共资源、第三方资源、共建共享资源
        /// </summary>
        LOCAL_NETWORK,
        TRIPART_NETWORK,
        SHARE_RESOURCE
    }
}
