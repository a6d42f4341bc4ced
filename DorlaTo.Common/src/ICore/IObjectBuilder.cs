using System;

namespace DorlaTo.Common.ICore
{
    /// <summary>
    /// 对象构造器
    /// </summary>
    public interface IObjectBuilder
    {
        /// <summary>
        /// 注册获取服务对象的方法
        /// 注1：如果没指定key,可通过value的类型获取。例如：一个类实现了一个接口，参考解释说明，这样你可以注册多次，只要key值不同
        ///       如果指定key，服务的类型为你设置的类型。例如：通过key来获取：IObjectBuilder.AddBuilder("MyValue",()=>new myClass()),IObjectBuilder.GetValue<myClass>("MyValue").
        /// 注2: key为forBook|forMaintenance的不让通过外部程序调用。forbook代表书城用的产品，。formaintenance，内部使用的产品。
        /// 例子：MyApp.ServiceLocator.GetInstance的调用回递归调用这里。
        /// </summary>
        /// <typeparam name="TServiceType">服务的类型</typeparam>
        /// <param name="value">获取服务对象的方法</param>
        /// <param name="key">服务对象的标识</param>
        void AddBuilder<TServiceType>(Func<object> value, string key = null);

        /// <summary>
        /// 注册获取服务对象的方法
        /// 注1：如果没指定key,可通过value的类型获取。例如：一个类实现了一个接口，如果serviceType不为空，则通过接口的类型获取。
        /// 注2: key为forBook|forMaintenance的不让通过外部程序调用。forbook代表书城用的产品，。formaintenance，内部使用的产品。
        /// 例子：MyApp.ServiceLocator.GetInstance的调用回递归调用这里。
        /// </summary>
        /// <param name="value">获取服务对象的方法</param>
        /// <param name="serviceType">服务的类型</param>
        /// <param name="key">服务对象的标识</param>
        void AddBuilder(Func<object> value, System.Type serviceType = null, string key = null);

        /// <summary>
        /// 移除 remove通过addbuilder添加的对象创造器
        /// </summary>
        /// <typeparam name="TServiceType">服务对象</typeparam>
        /// <param name="key">服务对象的标识 </param>
        void RemoveBuidler<TServiceType>(string key = null);

        /// <summary>
        /// 移除 remove通过addbuilder添加的对象创造器
        /// </summary>
        /// <param name="serviceType">服务对象类型 </param>
        /// <param name="key">服务对象的标识</param>
        void RemoveBuidler(System.Type serviceType = null, string key = null);

        /// <summary>
        /// 清除所有通过addbuilder添加的对象创造器
        /// </summary>
        void ClearBuidler();
    }
}
