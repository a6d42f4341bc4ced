/*
 * Sets a public instance property on a control by name from text, using reflection to find a
 * writable property and the property type's TypeConverter to turn the text into a value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace DorlaTo.Platform.Extensions
{
    /// <summary>
    /// 控件扩展
    /// </summary>
    public static class ControlExtension
    {
        /// <summary>
        /// 按名称设置控件的公共属性，字符串值用属性类型的TypeConverter转换（如"Red"、"12, 4"）
        /// </summary>
        public static void SetPropertyValue(this Control ctrl, string name, string value)
        {
            PropertyInfo property = ctrl.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            // Missing and read-only properties both give ArgumentException with ParamName "name",
            // before any conversion is tried.
            if (property == null || !property.CanWrite)
            {
                throw new ArgumentException(string.Format("{0} has no writable property {1}", ctrl.GetType().Name, name), "name");
            }
            object converted;
            if (property.PropertyType == typeof(string))
            {
                converted = value;
            }
            else
            {
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                // Invariant culture keeps parsing independent of the user's locale, so "12, 4"
                // yields the same value on every machine; text the converter cannot read throws
                // here and the property is left untouched.
                converted = converter.ConvertFromInvariantString(value);
            }
            property.SetValue(ctrl, converted, null);
        }
    }
}
