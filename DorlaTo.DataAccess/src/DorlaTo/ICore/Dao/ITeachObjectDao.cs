using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 教学对象属性表(teach_object_property)访问接口
    /// </summary>
    public interface ITeachObjectDao
    {
        void AddObject(teach_object_property obj);

        void DeleteObject(teach_object_property obj);

        /// <summary>
        /// 删除资源 resId 的属性 name
        /// </summary>
        void DeleteObject(string resId, string name);

        void UpdateObject(teach_object_property obj);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateObject(teach_object_property obj);

        /// <summary>
        /// 设置资源 resId 的属性 name 的值，没有该属性时新增
        /// </summary>
        void AddOrUpdateObject(string resId, string name, string value);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<teach_object_property> GetObjectsByCriteria(Expression<Func<teach_object_property, bool>> predicate);

        bool TryGetObject(Expression<Func<teach_object_property, bool>> predicate, out teach_object_property obj);

        /// <summary>
        /// 批量添加（先删除同ID的行）
        /// </summary>
        void AddObjects(IList<teach_object_property> models);

        void DeletObjects(IList<teach_object_property> models);
    }
}
