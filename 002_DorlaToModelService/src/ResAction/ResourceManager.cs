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
        /// SEARCH is pinned to 0, so a default NetworkType value is SEARCH, not NONE.
        /// </summary>
        SEARCH = 0, NONE 
    }

    #region Event Define

    public delegate void ResourcePreViewHandler(object sender, PreViewEventArgs e);

    #endregion

    /// <summary>
    /// PUBLIC is pinned to 0, so an unset ManagerType means the public set.
    /// </summary>
    public enum ManagerType
    {
        PUBLIC = 0,
        PRIVATE,
        OTHER
    }
}
