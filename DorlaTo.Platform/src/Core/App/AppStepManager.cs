/*
 * Runs module startup and shutdown in a fixed order. CreateExecutionSteps makes the empty list,
 * BuildSteps fills it from every IHost in MyApp.ServiceLocator, ResumeSetups initializes the
 * modules and CloseSetups disposes them. Calling BuildSteps or a later step before
 * CreateExecutionSteps fails, because _hosts is still null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Platform.ICore;
using log4net;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 启动步骤：各模块(IHost)的初始化与释放。
    /// 模块是各LibLoader登记到MyApp.ServiceLocator的IHost，所以LibLoader要在创建App之前
    /// （或App的Main中）运行。
    /// </summary>
    public class AppStepManager : IAppStepManager
    {
        private readonly ILog _logger = LogManager.GetLogger("moduleAppStart");
        private readonly IApp _app;
        private List<IHost> _hosts;

        public AppStepManager(IApp app)
        {
            _app = app;
        }

        /// <summary>
        /// 创建空的步骤表
        /// </summary>
        public void CreateExecutionSteps()
        {
            _hosts = new List<IHost>();
        }

        /// <summary>
        /// 收集登记的模块（同一实例只取一次）
        /// </summary>
        public void BuildSteps()
        {
            if (MyApp.ServiceLocator == null)
            {
                // Without a service locator no modules are collected and the list stays empty.
                return;
            }
            foreach (IHost host in MyApp.ServiceLocator.GetAllInstances<IHost>())
            {
                // Contains uses equality, so one instance returned several times is added, and
                // later initialized, only once.
                if (host != null && !_hosts.Contains(host))
                {
                    _hosts.Add(host);
                }
            }
            _logger.InfoFormat("启动步骤:{0}个模块", _hosts.Count);
        }

        /// <summary>
        /// 初始化每个模块，失败的模块记日志后移出步骤表，不影响其他模块。
        /// 完成后返回true，应用随即运行主界面(RunShell)。
        /// </summary>
        public bool ResumeSetups()
        {
            // Iterating over a copy lets failed modules be removed from _hosts inside the loop.
            foreach (IHost host in _hosts.ToList())
            {
                try
                {
                    host.Initialize();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("模块{0}初始化失败", host.Name), ex);
                    _hosts.Remove(host);
                }
            }
            // Always true, even if every module failed.
            return true;
        }

        /// <summary>
        /// 按相反顺序释放模块
        /// </summary>
        public void CloseSetups()
        {
            // Modules are disposed last-initialized first. Modules dropped by ResumeSetups are not
            // disposed, and one failing Dispose does not stop the rest.
            for (int i = _hosts.Count - 1; i >= 0; i--)
            {
                try
                {
                    _hosts[i].Dispose();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("模块{0}释放失败", _hosts[i].Name), ex);
                }
            }
            _hosts.Clear();
        }
    }
}
