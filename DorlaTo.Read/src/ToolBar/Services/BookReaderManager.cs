/*
 * A process-wide registry of the services each open reader registers, keyed by reader id and then
 * by service name. Every read and write takes a lock on the outer dictionary, and lists are built
 * inside that lock. A reader's services stay registered until RemoveReader is called.
 */
using System.Collections.Generic;
using System.Linq;

namespace DorlaTo.Read.ToolBar.Services
{
    /// <summary>
    /// 各阅读器（按阅读器标识readerbz）登记的服务，服务名为登记时的接口名
    /// </summary>
    public class BookReaderManager
    {
        private static readonly BookReaderManager _instance = new BookReaderManager();
        private readonly Dictionary<string, Dictionary<string, object>> _readers = new Dictionary<string, Dictionary<string, object>>();

        public static BookReaderManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 登记阅读器的一个服务，同一接口再登记时替换
        /// </summary>
        public void RegisterInterface<T>(string readerbz, T obj)
        {
            lock (_readers)
            {
                Dictionary<string, object> services;
                if (!_readers.TryGetValue(readerbz, out services))
                {
                    _readers[readerbz] = services = new Dictionary<string, object>();
                }
                // Stored under the type argument's short name, so GetInterface must be called with
                // that same name as key. Registering the same type again replaces the earlier
                // object.
                services[typeof(T).Name] = obj;
            }
        }

        /// <summary>
        /// 阅读器的服务，没有时为null
        /// </summary>
        public T GetInterface<T>(string readerbz, string key)
        {
            lock (_readers)
            {
                Dictionary<string, object> services;
                object obj;
                // A null reader id, an unknown reader or key, or an object that is not a T all
                // give default(T), which is null for interfaces.
                if (readerbz != null && _readers.TryGetValue(readerbz, out services) && services.TryGetValue(key, out obj) && obj is T)
                {
                    return (T)obj;
                }
                return default(T);
            }
        }

        /// <summary>
        /// 各阅读器登记的这一服务
        /// </summary>
        public List<T> GetInterfaceList<T>(string key)
        {
            lock (_readers)
            {
                // Readers that lack the key or hold an object of another type are skipped.
                return _readers.Values.Where(s => s.ContainsKey(key)).Select(s => s[key]).OfType<T>().ToList();
            }
        }

        /// <summary>
        /// 阅读器关闭时去掉它登记的全部服务
        /// </summary>
        public void RemoveReader(string readerbz)
        {
            lock (_readers)
            {
                _readers.Remove(readerbz);
            }
        }
    }
}
