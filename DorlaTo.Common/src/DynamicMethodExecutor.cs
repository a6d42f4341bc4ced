/*
 * Turns one MethodInfo into a compiled delegate at construction, so each later Execute is a plain
 * delegate call instead of reflection. The expression tree casts the object instance to the
 * declaring type and each args element to its parameter type, then boxes the result. Void methods
 * are wrapped to return null.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace DorlaTo.Common
{
    /// <summary>
    /// 把MethodInfo编译成委托后执行，比MethodInfo.Invoke快；静态方法的instance传null，
    /// 无返回值的方法返回null
    /// </summary>
    public class DynamicMethodExecutor
    {
        private readonly Func<object, object[], object> _execute;

        public DynamicMethodExecutor(MethodInfo methodInfo)
        {
            if (methodInfo == null)
                throw new ArgumentNullException("methodInfo");
            _execute = CreateExecuteDelegate(methodInfo);
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="instance">实例对象，静态方法为null</param>
        /// <param name="args">参数列表，个数须与方法参数一致（null视为无参数）</param>
        /// <returns>方法结果</returns>
        public object Execute(object instance, object[] args)
        {
            // Extra elements in args are ignored. Too few raise IndexOutOfRangeException and
            // wrongly typed ones raise InvalidCastException, both from the compiled code.
            return _execute(instance, args ?? new object[0]);
        }

        private static Func<object, object[], object> CreateExecuteDelegate(MethodInfo methodInfo)
        {
            var instanceParameter = Expression.Parameter(typeof(object), "instance");
            var argsParameter = Expression.Parameter(typeof(object[]), "args");

            var parameterInfos = methodInfo.GetParameters();
            var arguments = new Expression[parameterInfos.Length];
            for (int i = 0; i < parameterInfos.Length; i++)
            {
                var item = Expression.ArrayIndex(argsParameter, Expression.Constant(i));
                // Convert unboxes value types and casts reference types; a null element for a
                // value-type parameter throws NullReferenceException when called.
                arguments[i] = Expression.Convert(item, parameterInfos[i].ParameterType);
            }

            // Expression.Call needs a null target for static methods; the instance argument is
            // then ignored.
            var instance = methodInfo.IsStatic ? null : Expression.Convert(instanceParameter, methodInfo.DeclaringType);
            var call = Expression.Call(instance, methodInfo, arguments);

            // A void call cannot be converted to object, so it is compiled as an Action and
            // wrapped to return null.
            if (call.Type == typeof(void))
            {
                var action = Expression.Lambda<Action<object, object[]>>(call, instanceParameter, argsParameter).Compile();
                return (inst, args) => { action(inst, args); return null; };
            }
            // The Convert to object boxes value-type results, e.g. an int 5 comes back as a boxed
            // 5.
            return Expression.Lambda<Func<object, object[], object>>(
                Expression.Convert(call, typeof(object)), instanceParameter, argsParameter).Compile();
        }
    }
}
