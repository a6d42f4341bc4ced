/*
 * Declares a plain two-string data struct and a navigation callback signature.
 */
using System;

namespace DorlaTo.PersonalCenter.View
{
    /// <summary>
    /// A default instance leaves both string fields null.
    /// </summary>
    public struct DownloadSuccessedData
    {
        public String ids;
        public String url;
    }
    /// <summary>
    /// 功能描述： 导航类事件
    /// </summary>
    public delegate void NavigateEventHandler(Object sender, NavigateEventArg e);
}
