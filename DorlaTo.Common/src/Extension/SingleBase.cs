/*
 * Per-object registry of lazily created instances keyed by type, guarded by one lock. Subclasses
 * call Get<T> to obtain the shared instance. Remove<T> drops it so the next Get builds a new one.
 * Dispose empties the registry and disposes every stored instance that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 按类型保存单个实例：Get首次取某类型时创建（可用非公共的无参构造），以后返回同一个
    /// </summary>
    public class SingleBase
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        private readonly object _sync = new object();

        protected T Get<T>()
        {
            lock (_sync)
            {
                object value;
                if (!_instances.TryGetValue(typeof(T), out value))
                {
                    // true allows a non-public parameterless constructor; a type with no
                    // parameterless constructor makes CreateInstance throw MissingMethodException.
                    value = Activator.CreateInstance(typeof(T), true);
                    _instances[typeof(T)] = value;
                }
                return (T)value;
            }
        }

        /// <summary>
        /// 去掉保存的这个实例（不销毁），下次Get重新创建
        /// </summary>
        protected void Remove<T>(T value)
        {
            lock (_sync)
            {
                // Matches by reference, so every type key mapped to this exact object is removed.
                // ToList copies the keys first because the dictionary cannot change while it is
                // being enumerated.
                foreach (var key in _instances.Where(p => ReferenceEquals(p.Value, value)).Select(p => p.Key).ToList())
                {
                    _instances.Remove(key);
                }
            }
        }

        /// <summary>
        /// 销毁全部实例
        /// </summary>
        public void Dispose()
        {
            List<object> values;
            lock (_sync)
            {
                // Instances are copied out and the map cleared under the lock, then disposed
                // outside it, so the lock is not held while their Dispose methods run.
                values = _instances.Values.ToList();
                _instances.Clear();
            }
            foreach (var disposable in values.OfType<IDisposable>())
            {
                disposable.Dispose();
            }
        }
    }
}
