/*
 * A type-keyed registry of UI service objects shared across modules. Each interface type maps to
 * at most one object: registering replaces the old one, removal happens only for the same
 * instance, and lookups return null for missing or mismatched entries. Every access takes a lock
 * on the dictionary, so modules can register and look up from different threads.
 */
using System;
using System.Collections.Generic;

namespace DorlaTo.Platform.Core.Service
{
    /// <summary>
    /// 界面层接口注册表：模块把自己的界面服务按接口类型注册，别的模块按类型取用
    /// </summary>
    public class UIFacade
    {
        private readonly Dictionary<Type, object> _uiInterfaces = new Dictionary<Type, object>();

        /// <summary>
        /// 注册界面接口；同一接口再次注册时替换
        /// </summary>
        public void RegisterUIInerface<T>(T value)
        {
            lock (_uiInterfaces)
            {
                // The key is the static type argument T, not the runtime type of value: an object
                // registered as IHomeWorkUI is found only by Get<IHomeWorkUI>().
                _uiInterfaces[typeof(T)] = value;
            }
        }

        /// <summary>
        /// 取消注册；只有注册的正是这个实例时才移除
        /// </summary>
        public void UnRegisterUIInerface<T>(T value)
        {
            lock (_uiInterfaces)
            {
                object current;
                // The Equals check stops one module from removing an entry that another module has
                // since replaced.
                if (_uiInterfaces.TryGetValue(typeof(T), out current) && Equals(current, value))
                {
                    _uiInterfaces.Remove(typeof(T));
                }
            }
        }

        /// <summary>
        /// 取已注册的界面接口，未注册返回null
        /// </summary>
        public T Get<T>() where T : class
        {
            lock (_uiInterfaces)
            {
                object current;
                // An entry that cannot be cast to T also yields null.
                return _uiInterfaces.TryGetValue(typeof(T), out current) ? current as T : null;
            }
        }

        /// <summary>
        /// 作业模块的界面服务
        /// </summary>
        public DorlaTo.ICore.UI.IHomeWorkUI HomeWorkUI
        {
            get { return Get<DorlaTo.ICore.UI.IHomeWorkUI>(); }
        }

        /// <summary>
        /// 教学模块的界面服务
        /// </summary>
        public DorlaTo.ICore.UI.ITeachUI TeachUI
        {
            get { return Get<DorlaTo.ICore.UI.ITeachUI>(); }
        }

        /// <summary>
        /// 阅读模块的界面服务
        /// </summary>
        public DorlaTo.ICore.UI.IReaderUI ReaderUI
        {
            get { return Get<DorlaTo.ICore.UI.IReaderUI>(); }
        }
    }
}
