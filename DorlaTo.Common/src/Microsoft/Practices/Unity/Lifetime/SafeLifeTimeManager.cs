/*
 * Holds one object reference behind a private lock so reads and writes from different threads see
 * whole values; RemoveValue only stores null, so a later GetValue returns null.
 */
namespace Microsoft.Practices.Unity.Lifetime
{
    /// <summary>
    /// 线程安全的生命周期管理：保存容器注册的实例
    /// </summary>
    public class SafeLifeTimeManager
    {
        private readonly object _sync = new object();
        private object _value;

        public object GetValue()
        {
            lock (_sync)
            {
                return _value;
            }
        }

        public void SetValue(object newValue)
        {
            lock (_sync)
            {
                _value = newValue;
            }
        }

        public void RemoveValue()
        {
            SetValue(null);
        }
    }
}
