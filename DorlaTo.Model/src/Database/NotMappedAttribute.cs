using System;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 标记实体中不对应数据库列的属性或字段，读写数据库时跳过
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class NotMappedAttribute : Attribute
    {
    }
}
