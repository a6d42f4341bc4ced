using System;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 模块宿主，按名称注册到MyApp.ServiceLocator
    /// </summary>
    public interface IHost : IDisposable
    {
        /// <summary>
        /// 模块名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 模块初始化
        /// </summary>
        void Initialize();
    }
}
