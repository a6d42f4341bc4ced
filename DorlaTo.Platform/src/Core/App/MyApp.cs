using System;
using DorlaTo.Platform.Core.Event;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.ServiceLocator;
using DorlaTo.Platform.Core.Skin;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 应用程序全局上下文
    /// </summary>
    public static class MyApp
    {
        static MyApp()
        {
            ServiceLocator = new ObjectContainer();
        }

        /// <summary>
        /// 当前应用（AppBase设置）
        /// </summary>
        public static IApp Instance { get; set; }

        /// <summary>
        /// 消息集合
        /// </summary>
        public static EventAggregator MessageCollection { get; set; }

        /// <summary>
        /// 命令服务
        /// </summary>
        public static ICommandService CommandService { get; set; }

        /// <summary>
        /// 服务门面：UILayer()、BusLayer()
        /// </summary>
        public static Facade Facade { get; set; }

        /// <summary>
        /// 网络状态上下文
        /// </summary>
        public static AppNetwork NetworkContext { get; set; }

        /// <summary>
        /// 皮肤上下文
        /// </summary>
        public static ThemeContext ThemeContext { get; set; }

        /// <summary>
        /// 平台地址
        /// </summary>
        public static Uri HostUri { get; set; }

        /// <summary>
        /// 服务定位器：各模块LibLoader登记的工厂、模块、服务
        /// </summary>
        public static IServiceLocator ServiceLocator { get; set; }
    }
}
