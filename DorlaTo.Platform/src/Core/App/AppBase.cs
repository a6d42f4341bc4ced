/*
 * Drives an application's lifetime. The constructor builds the global MyApp services and the
 * startup step manager, Start runs the steps and loads the shell, and Exit tears everything down.
 * Subclasses customise each phase by overriding the virtual hooks, which the constructor calls in
 * a fixed order. Instance events report start, shell loading and exit, while the static
 * ProgramBegin/ProgramEnd events are process-wide.
 */
using System;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.Core.Event;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.ICore;
using log4net;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// app编译基类
    /// </summary>
    public abstract class AppBase : IApp
    {
        #region 成员
        /// <summary>
        /// Static and shared by every AppBase instance, so ProgramBeginEvent fires only on the
        /// first Start in the process, even if several apps are created.
        /// </summary>
        private static bool _firstFlag = true;
        private IView _shell;
        private ILog _logger = LogManager.GetLogger("moduleAppStart");
        #endregion
        #region 构造
        /// <summary>
        /// The hooks are virtual calls made from the base constructor, so overrides run before the
        /// derived constructor body. InitApp must precede CreateHandlers and InitHandlers because
        /// it assigns ExceSteps, which they use.
        /// </summary>
        public AppBase()
        {
            _logger.Debug("开启应用>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            Main();
            InitApp();
            CreateHandlers();
            InitHandlers();
        }
        #endregion

        /// <summary>
        /// ConfigurationFileName
        /// </summary>
        /// <returns></returns>
        public virtual string ConfigurationFileName()
        {
            return "myApp.config";
        }
        #region 初始化
        /// <summary>
        /// 设置全局对象
        /// </summary>
        protected virtual void InitApp()
        {
            // CreateAppInstance returns this by default, so MyApp.Instance is this app unless
            // overridden.
            MyApp.Instance = CreateAppInstance();
            MyApp.MessageCollection = new EventAggregator();
            MyApp.CommandService = new CommandService();
            MyApp.Facade = new Facade();
            // ExceSteps is assigned only here; an InitApp override that skips the base call leaves
            // it null and the constructor then throws in CreateHandlers.
            ExceSteps = new AppStepManager(this);
            _logger.InfoFormat("应用程序初始化完成");
        }
        /// <summary>
        /// Main
        /// </summary>
        protected virtual void Main()
        { }
        /// <summary>
        /// CreateAppInstance
        /// </summary>
        /// <returns></returns>
        protected virtual IApp CreateAppInstance()
        {
            return this;
        }
        #endregion
        #region Handlers
        /// <summary>
        /// CreateHandlers
        /// </summary>
        protected virtual void CreateHandlers()
        {
            ExceSteps.CreateExecutionSteps();
            _logger.Info("构建启动处理器步骤");

        }
        /// <summary>
        /// InitHandlers
        /// </summary>
        protected virtual void InitHandlers()
        {
            ExceSteps.BuildSteps();
            _logger.Info("启动处理器初始化完成");
        }
        #endregion
        #region 启动程序
        public event MethodCallback ShellLoadingEvent;
        public event MethodCallback ShellLoadedEvent;
        public event MethodCallback AppExitEvent;
        public event MethodCallback AppStartEvent;
        /// <summary>
        /// RunShell
        /// </summary>
        protected virtual void RunShell()
        {
            // Only keeps a reference to Shell; nothing else in this class reads _shell.
            _shell = Shell;
        }
        /// <summary>
        /// Start
        /// </summary>
        public void Start()
        {
            // ProgramBegin does nothing after its first run, so ProgramBeginEvent fires once per
            // process, ahead of this instance's AppStartEvent.
            ProgramBegin();
            if (AppStartEvent != null)
            {
                AppStartEvent();
            }
            //run
            if (ExceSteps.ResumeSetups())
            {
                // The shell events and RunShell run only when ResumeSetups returns true; otherwise
                // control goes straight to Exit.
                if (ShellLoadingEvent != null)
                {
                    ShellLoadingEvent();
                }
                RunShell();
                if (ShellLoadedEvent != null)
                {
                    ShellLoadedEvent();
                }
            }
            // Exit runs whether or not the steps succeeded, so Start always ends by disposing the
            // app.
            Exit();
        }
        /// <summary>
        /// Exit
        /// </summary>
        public virtual void Exit()
        {
            if (AppExitEvent != null)
            {
                AppExitEvent();
            }
            // Disposing after AppExitEvent lets exit handlers still use the MyApp services, which
            // DisposeObject then clears.
            Dispose();
            _logger.Debug("关闭应用>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        }
        #endregion
        #region IApp Members
        /// <summary>
        /// 应用程序名字
        /// </summary>
        public virtual string Name { get; protected set; }
        /// <summary>
        /// 应用界面程序
        /// </summary>
        public virtual IView Shell { get; set; }
        /// <summary>
        /// 启动步骤
        /// </summary>
        public virtual IAppStepManager ExceSteps { get; private set; }
        #endregion
        #region IDisposable Members
        public event Action Disposed;
        #endregion
        #region 完成 结束 ProgramEnd
        /// <summary>
        /// 软件开启
        /// </summary>
        public static event MethodCallback ProgramBeginEvent;
        /// <summary>
        /// 软件关闭
        /// </summary>
        public static event MethodCallback ProgramEndEvent;
        /// <summary>
        /// ProgramBegin
        /// </summary>
        internal static void ProgramBegin()
        {
            if (!_firstFlag) return;
            if (ProgramBeginEvent != null)
            {
                ProgramBeginEvent();
            }

            _firstFlag = false;
        }
        /// <summary>
        /// ProgramEnd
        /// </summary>
        public static void ProgramEnd()
        {
            // Start and Exit do not call this, so ProgramEndEvent fires only when other code calls
            // ProgramEnd.
            if (ProgramEndEvent != null)
            {
                ProgramEndEvent();
            }
        }
        #endregion
        #region 销毁
        protected bool IsDisposed { get; set; }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Exceptions from CloseSetups, Disposed handlers or DisposeObject are caught and
            // dropped, skipping the steps after the one that threw. The finally still marks the
            // app disposed, so a repeat call does nothing.
            try
            {
                if (!IsDisposed)
                {
                    if (isDisposing)
                    {
                        ExceSteps.CloseSetups();
                        OnDisposed();
                        DisposeObject();
                    }
                }
            }
            catch (System.Exception) {  }
            finally
            {
                IsDisposed = true;
            }
        }
        /// <summary>
        /// DisposeObject
        /// </summary>
        public void DisposeObject()
        {
            // Also clears NetworkContext and ThemeContext, which InitApp never sets. Disposed and
            // the static events stay subscribed.
            MyApp.Instance = null;
            MyApp.MessageCollection = null;
            MyApp.NetworkContext = null;
            MyApp.ThemeContext = null;
            MyApp.CommandService = null;
            MyApp.Facade = null;
            ShellLoadingEvent = null;
            ShellLoadedEvent = null;
            AppExitEvent = null;
            AppStartEvent = null;
        }
        protected virtual void OnDisposed()
        {
            if (Disposed != null)
            {
                Disposed();
            }
        }
        #endregion
    }
}
