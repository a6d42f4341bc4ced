using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace DorlaTo.Common.FastReflectionLib
{
    /// <summary>
    /// 反射成员的快速访问扩展，读取委托按属性缓存。
    /// </summary>
    public static class FastReflectionExtensions
    {
        private static readonly ConcurrentDictionary<PropertyInfo, Func<object, object>> _getters =
            new ConcurrentDictionary<PropertyInfo, Func<object, object>>();

        /// <summary>
        /// 读取 instance 上该属性的值（静态属性时 instance 可为 null）
        /// </summary>
        public static object FastGetValue(this PropertyInfo propertyInfo, object instance)
        {
            return _getters.GetOrAdd(propertyInfo, CreateGetter)(instance);
        }

        private static Func<object, object> CreateGetter(PropertyInfo propertyInfo)
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var getMethod = propertyInfo.GetGetMethod(true);
            Expression target = getMethod.IsStatic ? null : Expression.Convert(instance, propertyInfo.ReflectedType);
            var body = Expression.Convert(Expression.Property(target, propertyInfo), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, instance).Compile();
        }
    }
}
