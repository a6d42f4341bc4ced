/*
 * A small service container keyed by service type and an optional string key, where each
 * registration holds a factory delegate. Registrations sit in one list guarded by one lock.
 * Lookups copy the list and then call factories outside the lock, so a factory can itself resolve
 * from the container. Resolve tries an exact match, then a looser match by key or by untyped
 * registration, and finally builds concrete types itself. The IUnityContainer members are thin
 * adapters over the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DorlaTo.Common.ICore;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Lifetime;

namespace DorlaTo.Platform.Core.ServiceLocator
{
    /// <summary>
    /// 对象容器：按(类型,标识)登记对象创造器。
    /// 同时是IServiceLocator、IObjectBuilder和IUnityContainer，三者都登记在自己名下。
    /// 创造器每次获取都会调用，单例由创造器自己保证（各模块的工厂都这样做）。
    /// </summary>
    public class ObjectContainer : IServiceLocator, IObjectBuilder, IUnityContainer
    {
        /// <summary>
        /// One registration; ServiceType is null for untyped factories, and a null Key marks the
        /// default entry.
        /// </summary>
        private class Registration
        {
            public Type ServiceType;
            public string Key;
            public Func<object> Builder;
        }

        private readonly object _sync = new object();
        private readonly List<Registration> _registrations = new List<Registration>();

        public ObjectContainer()
        {
            RegisterSelf();
        }

        private void RegisterSelf()
        {
            // Each factory returns this container, so all three interfaces resolve to the same
            // object.
            Add(typeof(IServiceLocator), null, () => this);
            Add(typeof(IObjectBuilder), null, () => this);
            Add(typeof(IUnityContainer), null, () => this);
        }

        /// <summary>
        /// 同一(类型,标识)再次登记时替换原来的创造器
        /// </summary>
        private void Add(Type serviceType, string key, Func<object> builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("value");
            }
            lock (_sync)
            {
                // Removing first keeps at most one entry per (type, key) pair; keys compare by
                // ordinal string equality.
                _registrations.RemoveAll(r => r.ServiceType == serviceType && r.Key == key);
                _registrations.Add(new Registration { ServiceType = serviceType, Key = key, Builder = builder });
            }
        }

        private List<Registration> Snapshot()
        {
            lock (_sync)
            {
                // The copy lets callers iterate and run factories without holding the lock while
                // other threads register.
                return _registrations.ToList();
            }
        }

        #region 获取
        /// <summary>
        /// 先找(类型,标识)完全相同的登记；有标识时再找同标识、对象属于该类型的登记
        /// （例如以IObjectFactory登记的"ShopFactory"可按ShopFactory获取）；
        /// 没有标识时再找未指定类型的登记。都没有时，具体类型新建一个，其他返回null。
        /// </summary>
        private object Resolve(Type type, string key)
        {
            List<Registration> registrations = Snapshot();
            Registration exact = registrations.FirstOrDefault(r => r.ServiceType == type && r.Key == key);
            if (exact != null)
            {
                return exact.Builder();
            }
            foreach (Registration r in registrations)
            {
                // With a key, every entry of that key is tried whatever its registered type;
                // without a key, only untyped default entries are. Each candidate factory runs
                // even if its result is then rejected. A keyless request for a base class of a
                // type registered under itself therefore falls through to CreateInstance.
                bool candidate = key != null ? r.Key == key : (r.Key == null && r.ServiceType == null);
                if (!candidate)
                {
                    continue;
                }
                object value = r.Builder();
                if (type.IsInstanceOfType(value))
                {
                    return value;
                }
            }
            // A keyed lookup can end here too, so a key that matches nothing still yields a new
            // instance of a concrete type.
            return CreateInstance(type);
        }

        /// <summary>
        /// 未登记的具体类型：有无参构造就用它，否则用参数最多的公共构造，参数逐个从容器获取
        /// </summary>
        private object CreateInstance(Type type)
        {
            if (type.IsInterface || type.IsAbstract || type.IsValueType || type == typeof(string) || type.ContainsGenericParameters)
            {
                return null;
            }
            ConstructorInfo[] ctors = type.GetConstructors();
            if (ctors.Length == 0)
            {
                return null;
            }
            // A parameterless constructor wins; ties for the longest parameter list keep
            // GetConstructors order, because OrderByDescending is stable.
            ConstructorInfo ctor = ctors.FirstOrDefault(c => c.GetParameters().Length == 0)
                ?? ctors.OrderByDescending(c => c.GetParameters().Length).First();
            // Parameters are resolved recursively without a key: an interface with no registration
            // becomes null, and an int parameter resolves to null, which Invoke passes as 0.
            object[] args = ctor.GetParameters().Select(p => Resolve(p.ParameterType, null)).ToArray();
            return ctor.Invoke(args);
        }

        public T GetInstance<T>()
        {
            return GetInstance<T>(null);
        }

        public T GetInstance<T>(string key)
        {
            object value = Resolve(typeof(T), key);
            // A found object of another type, or null, becomes default(T), for example 0 for an
            // int.
            return value is T ? (T)value : default(T);
        }

        public IEnumerable<T> GetAllInstances<T>()
        {
            List<T> result = new List<T>();
            foreach (Registration r in Snapshot())
            {
                // Untyped registrations and those of exactly T are both included and keys are
                // ignored, so keyed and default entries all appear;
                // GetAllInstances<IServiceLocator>() returns this container once.
                if (r.ServiceType != null && r.ServiceType != typeof(T))
                {
                    continue;
                }
                object value = r.Builder();
                if (value is T)
                {
                    result.Add((T)value);
                }
            }
            return result;
        }
        #endregion

        #region IObjectBuilder
        public void AddBuilder<TServiceType>(Func<object> value, string key = null)
        {
            Add(typeof(TServiceType), key, value);
        }

        public void AddBuilder(Func<object> value, Type serviceType = null, string key = null)
        {
            // With no serviceType the entry is untyped: keyless lookups reach it when it has no
            // key, keyed lookups when the key matches.
            Add(serviceType, key, value);
        }

        public void RemoveBuidler<TServiceType>(string key = null)
        {
            RemoveBuidler(typeof(TServiceType), key);
        }

        public void RemoveBuidler(Type serviceType = null, string key = null)
        {
            lock (_sync)
            {
                _registrations.RemoveAll(r => r.ServiceType == serviceType && r.Key == key);
            }
        }

        /// <summary>
        /// 清除全部创造器，容器自身的登记保留
        /// </summary>
        public void ClearBuidler()
        {
            lock (_sync)
            {
                _registrations.Clear();
            }
            // Re-added after clearing so the container still resolves itself.
            RegisterSelf();
        }
        #endregion

        #region IUnityContainer
        public IUnityContainer RegisterInstance<TInterface>(string name, TInterface instance)
        {
            Add(typeof(TInterface), name, () => instance);
            return this;
        }

        public IUnityContainer RegisterInstance<TInterface>(TInterface instance, SafeLifeTimeManager lifetime)
        {
            if (lifetime == null)
            {
                return RegisterInstance<TInterface>(null, instance);
            }
            // The value goes into the lifetime manager first, and every lookup calls its GetValue,
            // so what is returned depends on that manager.
            lifetime.SetValue(instance);
            Add(typeof(TInterface), null, lifetime.GetValue);
            return this;
        }

        public T Resolve<T>(string name)
        {
            return GetInstance<T>(name);
        }

        public T Resolve<T>()
        {
            return GetInstance<T>();
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            return GetAllInstances<T>();
        }
        #endregion
    }
}
