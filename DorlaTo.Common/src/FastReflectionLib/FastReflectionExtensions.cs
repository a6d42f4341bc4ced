/*
 * Replaces PropertyInfo.GetValue and MethodInfo.Invoke with expression-compiled delegates, cached
 * in static concurrent dictionaries keyed by the member. The first call for a member builds and
 * compiles its delegate; later calls only look it up. The caches are never cleared, so each
 * member's delegate lives as long as the process.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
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

        private static readonly ConcurrentDictionary<MethodInfo, Func<object, object[], object>> _invokers =
            new ConcurrentDictionary<MethodInfo, Func<object, object[], object>>();

        /// <summary>
        /// 读取 instance 上该属性的值（静态属性时 instance 可为 null）
        /// </summary>
        public static object FastGetValue(this PropertyInfo propertyInfo, object instance)
        {
            // When two threads race on a new property, GetOrAdd may run CreateGetter twice; one
            // delegate is kept and both calls still return the value.
            return _getters.GetOrAdd(propertyInfo, CreateGetter)(instance);
        }

        private static Func<object, object> CreateGetter(PropertyInfo propertyInfo)
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            // true also finds a non-public getter; the property must have a getter of some kind.
            var getMethod = propertyInfo.GetGetMethod(true);
            // ReflectedType is the type the PropertyInfo was taken from, so instance must be that
            // type or derive from it.
            Expression target = getMethod.IsStatic ? null : Expression.Convert(instance, propertyInfo.ReflectedType);
            var body = Expression.Convert(Expression.Property(target, propertyInfo), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, instance).Compile();
        }

        /// <summary>
        /// 调用方法：第i个参数取parameters[i]，多出的参数不用；void方法返回null
        /// </summary>
        public static object FastInvoke(this MethodInfo methodInfo, object instance, params object[] parameters)
        {
            // Because of params, a call with no extra arguments passes an empty array, and a
            // method that takes arguments then throws IndexOutOfRangeException.
            return _invokers.GetOrAdd(methodInfo, CreateInvoker)(instance, parameters);
        }

        private static Func<object, object[], object> CreateInvoker(MethodInfo methodInfo)
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var parameters = Expression.Parameter(typeof(object[]), "parameters");
            var args = methodInfo.GetParameters().Select((p, i) =>
                (Expression)Expression.Convert(Expression.ArrayIndex(parameters, Expression.Constant(i)), p.ParameterType));
            Expression target = methodInfo.IsStatic ? null : Expression.Convert(instance, methodInfo.ReflectedType);
            var call = Expression.Call(target, methodInfo, args);
            // void cannot be converted to object, so the call is compiled as an Action and wrapped
            // to return null.
            if (call.Type == typeof(void))
            {
                var action = Expression.Lambda<Action<object, object[]>>(call, instance, parameters).Compile();
                return (obj, ps) =>
                {
                    action(obj, ps);
                    return null;
                };
            }
            return Expression.Lambda<Func<object, object[], object>>(Expression.Convert(call, typeof(object)), instance, parameters).Compile();
        }
    }
}
