/*
 * Chained argument checks: Require pairs any value with its parameter name in an Argument, and
 * each check reads that pair, throws ArgumentException when it fails, or hands back the same
 * Argument so another check can follow.
 */
using System;

namespace DorlaTo.Platform.Extensions
{
    /// <summary>
    /// 参数检查：value.Require("name").NotEmpty()
    /// </summary>
    public static class ArgumentExtension
    {
        public static Argument<T> Require<T>(this T value, string name)
        {
            return new Argument<T>(value, name);
        }

        /// <summary>
        /// 字符串为null或空时抛ArgumentException
        /// </summary>
        public static Argument<string> NotEmpty(this Argument<string> argument)
        {
            if (string.IsNullOrEmpty(argument.Value))
            {
                // The name goes into both the message text and ParamName; null and "" fail alike,
                // while a whitespace-only string passes.
                throw new ArgumentException(string.Format("{0} 不能为空", argument.Name), argument.Name);
            }
            return argument;
        }
    }

    /// <summary>
    /// 待检查的参数
    /// </summary>
    public class Argument<T>
    {
        public Argument(T value, string name)
        {
            Value = value;
            Name = name;
        }

        public T Value { get; private set; }

        public string Name { get; private set; }
    }
}
