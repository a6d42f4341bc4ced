using System;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 应用程序全局上下文
    /// </summary>
    public static class MyApp
    {
        /// <summary>
        /// 网络状态上下文
        /// </summary>
        public static AppNetwork NetworkContext { get; set; }

        /// <summary>
        /// 平台地址
        /// </summary>
        public static Uri HostUri { get; set; }
    }
}
