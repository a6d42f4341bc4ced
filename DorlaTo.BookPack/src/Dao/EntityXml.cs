/*
 * Maps one record of type T to and from a small XML file by reflection. Each public, readable and
 * writable, non-indexed instance property becomes a child element named after it, under a root
 * named after the type. Values are written as culture-invariant text and read back by converting
 * that text to the property's type. So a file written by ToXml restores the same values through
 * FromXml whatever the machine's culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// 包里database目录下的记录文件：根元素为类型名，每个可读写的公共属性一个子元素（byte[]为Base64，null不写）
    /// </summary>
    public abstract class EntityXml<T> where T : class
    {
        private static PropertyInfo[] Properties()
        {
            // Indexers are left out because they cannot be read or set without index arguments.
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .ToArray();
        }

        /// <summary>
        /// 读文件填充target；文件里没有的属性保持原值
        /// </summary>
        public void FromXml(string fileName, T target)
        {
            XElement root = XElement.Load(fileName);
            foreach (PropertyInfo property in Properties())
            {
                XElement element = root.Element(property.Name);
                // An absent element leaves the property as it is. Since ToXml never writes nulls,
                // a null value comes back as whatever target already holds.
                if (element == null)
                {
                    continue;
                }
                // Nullable types convert through their underlying type: an int? property stored as
                // "5" reads back as the int 5.
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value;
                if (type == typeof(byte[]))
                {
                    value = Convert.FromBase64String(element.Value);
                }
                else if (type.IsEnum)
                {
                    // Enum text is parsed by member name, which matches what Convert.ToString
                    // writes for an enum.
                    value = Enum.Parse(type, element.Value);
                }
                else
                {
                    // The invariant culture keeps numbers readable on any machine: 1.5 is written
                    // and read as "1.5", never "1,5".
                    value = Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
                }
                property.SetValue(target, value, null);
            }
        }

        public void ToXml(T source, string fileName)
        {
            var root = new XElement(typeof(T).Name);
            foreach (PropertyInfo property in Properties())
            {
                object value = property.GetValue(source, null);
                if (value == null)
                {
                    continue;
                }
                string text = value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
                root.Add(new XElement(property.Name, text));
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(dir))
            {
                // The target folder is created first, so saving into a fresh database folder does
                // not fail.
                Directory.CreateDirectory(dir);
            }
            root.Save(fileName);
        }
    }
}
