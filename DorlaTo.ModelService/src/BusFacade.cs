/*
 * Gives callers one object through which to reach the application's business services. Teaching,
 * homework, learning bag, naming and user-action services come from the inherited Get<T> of
 * SingleBase. The main view, transfer helper and resource file manager are resolved from the Unity
 * container held by MyApp.ServiceLocator. Every property access repeats its lookup instead of
 * keeping the result in a field. BusFactory creates one facade and disposes it through the
 * explicit IDisposable implementation.
 */
using System;
using DorlaTo.Common.Extension;
using DorlaTo.ICore.Bus;
using DorlaTo.ICore.IUserAtionRec;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using Microsoft.Practices.Unity;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// BusFacade的实现Ｃlass
    /// </summary>
    public class BusFacade : SingleBase, IBusFacade, IDisposable
    {

        #region Bus Service

        /// <summary>
        /// 教学业务接口
        /// </summary>
        public ITeachBus TeachBus
        {
            get
            {
                // The as cast yields null instead of throwing if the object returned by Get<T>
                // does not implement the requested interface; the same holds for the other
                // Get-based properties.
                return Get<TeachService>() as ITeachBus;
            }
        }

        /// <summary>
        /// 作业业务接口
        /// </summary>
        public IHomeworkBus HomeworkBus
        {
            get
            {
                return Get<Service.HomeworkService>() as IHomeworkBus;
            }
        }

        /// <summary>
        /// 资源袋接口
        /// </summary>
        public ILearningBag LearningBagBus
        {
            get
            {
                return Get<Service.LearningBagService>() as ILearningBag;
            }
        }

        /// <summary>
        /// 主界面业务接口
        /// </summary>
        public IMainViewService MainBus
        {
            get
            {
                return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>()  as IMainViewService;
            }
        }

        public INameService NameService
        {
            get
            {
                return Get<Service.NameService>() as INameService;
            }
        }

        public IUserActionService UserAction
        {
            get
            {
                return Get<UserActionService>() as IUserActionService;
            }
        }

        public ITransferHelper TransferHelper
        {
            get
            {
                // Resolves the registration named TransferHelper; Unity throws a
                // ResolutionFailedException when no such named registration can be resolved.
                return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ITransferHelper>("TransferHelper");
            }
        }

        public IResourceFileManager ResourceFileManager
        {
            get
            {
                // The key looked up is ResourceTaskManager, not the property's name, so a
                // registration meant for this property must use that key.
                return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IResourceFileManager>("ResourceTaskManager");
            }
        }

        #endregion

        /// <summary>
        /// 去除注册总线接口
        /// </summary>
        public void UnRegisterBusInterface<T>(T Value)
        {
            // Hands the instance to the inherited Remove<T>; nothing else is released here.
            Remove<T>(Value);
        }

        void IDisposable.Dispose()
        {
            // The unqualified call reaches the Dispose inherited from SingleBase, because an
            // explicit interface member cannot be called by its simple name inside the class.
            Dispose();            
        }

    }
}
