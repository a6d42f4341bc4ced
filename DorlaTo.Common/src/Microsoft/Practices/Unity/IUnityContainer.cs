using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity.Lifetime;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// Student 项目的 Unity 容器接口
    /// </summary>
    public interface IUnityContainer
    {
        /// <summary>
        /// 注册实例
        /// </summary>
        /// <typeparam name="TInterface"></typeparam>
        /// <param name="name"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        [Obsolete("请使用IObjectBuilder.AddBuilder替换.例如:MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<PlatformFactory>(() => _factory, 'PlatformFactory');")]
        IUnityContainer RegisterInstance<TInterface>(string name, TInterface instance);
        
        /// <summary>
        /// 注册实例
        /// </summary>
        /// <typeparam name="TInterface"></typeparam>
        /// <param name="instance"></param>
        /// <param name="lifetime"></param>
        /// <returns></returns>
        [Obsolete("请使用IObjectBuilder.AddBuilder替换.例如:MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<PlatformFactory>(() => _factory, 'PlatformFactory');")]
        IUnityContainer RegisterInstance<TInterface>(TInterface instance, SafeLifeTimeManager lifetime);
        
        /// <summary>
        /// 解析命名类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        [Obsolete("请使用IServiceLocator.GetInstance替换.例如:MyApp.ServiceLocator.GetInstance<PlatformFactory>('PlatformFactory');")]
        T Resolve<T>(string name);
        /// <summary>
        /// 解析类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        [Obsolete("请使用IServiceLocator.GetInstance替换.例如:MyApp.ServiceLocator.GetInstance<IObjectBuilder>();")]
        T Resolve<T>();


        /// <summary>
        /// 解析可枚举对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        [Obsolete("请使用IServiceLocator.GetAllInstances替换.例如:MyApp.ServiceLocator.GetAllInstances<DorlaTo.Platform.ICore.IHost>();")]
        IEnumerable<T> ResolveAll<T>();
    }
}
