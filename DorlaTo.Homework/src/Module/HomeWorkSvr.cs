/*
 * Opens the exercise-set module by resolving the main view service from the Unity container and
 * clicking its "moduleOpenXtz" entry.
 */
using DorlaTo.ICore.UI;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using Microsoft.Practices.Unity;

namespace DorlaTo.Homework.Module
{
    /// <summary>
    /// IHomeWorkUI实现类
    /// </summary>
    public class HomeWorkSvr : IHomeWorkUI
    {
        /// <summary>
        /// 在主界面打开习题集模块
        /// </summary>
        public void OpenXtzView()
        {
            MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick("moduleOpenXtz");
        }
    }
}
