/*
 * Converts property values to and from invariant-culture text through TypeDescriptor converters.
 * Text written by GetValueToString therefore reads back through SetValueFromString the same way in
 * any locale.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 属性值与文本互转（不变区域性），用于把对象的属性逐个存为文本
    /// </summary>
    public static class PropertyInfoExtension
    {
        /// <summary>
        /// 读取 instance 上该属性的值并转为文本，值为 null 时返回 null
        /// </summary>
        public static string GetValueToString(this PropertyInfo propertyInfo, object instance)
        {
            object value = propertyInfo.GetValue(instance, null);
            if (value == null)
            {
                return null;
            }
            if (value is string)
            {
                return (string)value;
            }
            // Example: the double 1.5 becomes "1.5" even where the locale uses a decimal comma.
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        /// <summary>
        /// 把文本转为属性的类型后写入 instance，只读属性不写。
        /// 文本为 null 或空时：可为 null 的类型写入 null（string 写入原文本），其它值类型保持原值
        /// </summary>
        public static void SetValueFromString(this PropertyInfo propertyInfo, object instance, string text)
        {
            if (!propertyInfo.CanWrite)
            {
                return;
            }
            Type type = propertyInfo.PropertyType;
            if (type == typeof(string))
            {
                // Strings are stored as given, so empty stays empty and null stays null.
                propertyInfo.SetValue(instance, text, null);
                return;
            }
            if (string.IsNullOrEmpty(text))
            {
                // Reference types and Nullable<T> take null; a plain int or bool keeps its current
                // value.
                if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null)
                {
                    propertyInfo.SetValue(instance, null, null);
                }
                return;
            }
            // Text the converter cannot parse, e.g. "abc" for an int, makes the converter throw
            // and leaves the property unchanged.
            propertyInfo.SetValue(instance, TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text), null);
        }
    }
}
