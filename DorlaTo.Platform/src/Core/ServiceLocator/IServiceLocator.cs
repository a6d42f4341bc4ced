using System.Collections.Generic;

namespace DorlaTo.Platform.Core.ServiceLocator
{
    /// <summary>
    /// 服务定位器（MyApp.ServiceLocator）
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// 获取未命名的服务；未注册的具体类型会新建一个
        /// </summary>
        T GetInstance<T>();

        /// <summary>
        /// 按标识获取服务
        /// </summary>
        T GetInstance<T>(string key);

        /// <summary>
        /// 获取该类型注册的全部服务（含命名的）
        /// </summary>
        IEnumerable<T> GetAllInstances<T>();
    }
}
