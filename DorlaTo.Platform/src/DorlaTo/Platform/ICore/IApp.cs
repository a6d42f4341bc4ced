using System;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 应用程序
    /// </summary>
    public interface IApp : IDisposable
    {
        /// <summary>
        /// 应用程序名字
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 应用界面程序
        /// </summary>
        IView Shell { get; set; }

        /// <summary>
        /// 启动步骤
        /// </summary>
        IAppStepManager ExceSteps { get; }

        event MethodCallback ShellLoadingEvent;
        event MethodCallback ShellLoadedEvent;
        event MethodCallback AppExitEvent;
        event MethodCallback AppStartEvent;

        /// <summary>
        /// 已释放
        /// </summary>
        event Action Disposed;

        /// <summary>
        /// 启动
        /// </summary>
        void Start();

        /// <summary>
        /// 退出
        /// </summary>
        void Exit();
    }
}
