/*
 * Carries the details of a finished shop download to event handlers: the constructor stores a
 * product ID, a byte size and an application ID, and read-only properties expose them unchanged
 * afterward.
 */
using System;

namespace DorlaTo.Shop.Service
{
    /// <summary>
    /// 商城下载完成的事件参数
    /// </summary>
    public class DownloadForShopEventArgs : System.EventArgs
    {
        #region
        private string _comID;
        /// <summary>
        /// 产品ID
        /// </summary>
        public string ComID
        {
            get { return _comID; }
        }
        private string _pageID;
        /// <summary>
        /// 应用ID
        /// </summary>
        public string PageID
        {
            get { return _pageID; }
        }
        /// <summary>
        /// A long holds sizes beyond the range of an int.
        /// </summary>
        private long _size;
        /// <summary>
        /// 大小（字节）
        /// </summary>
        public long Size
        {
            get { return _size; }
        } 
        #endregion
        #region constructor
        /// <summary>
        /// 创建下载事件参数
        /// </summary>
        /// <param name="pcomid">产品ID</param>
        /// <param name="psize">大小（字节）</param>
        /// <param name="ppageid">应用ID</param>
        public DownloadForShopEventArgs(string pcomid, long psize,string ppageid)
        {
            // Arguments arrive as product ID, then size, then page ID, and are stored as given
            // with no null or range checks.
            _comID = pcomid;
            _size = psize;
            _pageID = ppageid;
        }
        #endregion
    }
}
