/*
 * Reflection helper that copies one object's public state onto another of the same static type T.
 */
using System;
using System.Linq;
using System.Reflection;

namespace DorlaTo.Platform.Core
{
    /// <summary>
    /// 平台工具
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 把from的公共字段和可读写属性值复制到to，忽略ignoredProps中列出的成员
        /// </summary>
        public static void DbEntityConvert<T>(T from, T to, string[] ignoredProps)
        {
            if (from == null || to == null)
            {
                throw new ArgumentNullException(from == null ? "from" : "to");
            }
            string[] ignored = ignoredProps ?? new string[0];
            // Members come from typeof(T), not the runtime type, so members that exist only on a
            // derived class are not copied.
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers and read-only or write-only properties are skipped; values are copied
                // as they are, so reference-type members end up shared by both objects.
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (ignored.Contains(property.Name))
                {
                    continue;
                }
                property.SetValue(to, property.GetValue(from, null), null);
            }
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Readonly fields are skipped; names in ignoredProps apply to fields as well as
                // properties and match case-sensitively.
                if (!field.IsInitOnly && !ignored.Contains(field.Name))
                {
                    field.SetValue(to, field.GetValue(from));
                }
            }
        }
    }
}
