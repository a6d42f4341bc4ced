using System;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 标记模型中要以"属性名:值"文本存入扩展表(table_extension.ext0)的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldExtensionAttribute : Attribute
    {
    }
}
