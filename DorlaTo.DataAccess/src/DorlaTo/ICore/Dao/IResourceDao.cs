/*
 * Declares the operations on the resource table, including batch writes, deletes by commodity and
 * lookups by package. DaoFacade.CreateResourceDao returns ResourceAdoRepository through
 * DaoFactory. Three AddResources overloads differ only in their parameter type, so the argument's
 * static type decides which one runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 资源表(resource)访问接口
    /// </summary>
    public interface IResourceDao
    {
        /// <summary>
        /// 商品(commidity_id)的资源，ID为空时返回全部
        /// </summary>
        IEnumerable<resource> GetResourceByPackageid(string packageId);

        /// <summary>
        /// The bool result tells whether a match exists, and res receives the row.
        /// </summary>
        bool TryGetResource(Expression<Func<resource, bool>> predicate, out resource res);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<resource> GetResourcesByCriteria(Expression<Func<resource, bool>> predicate);

        void AddResource(resource res);

        /// <summary>
        /// A resource[] argument binds to this overload rather than to the IList&lt;resource&gt;
        /// one, because an exact type match wins. An array therefore does not get the delete-first
        /// behaviour documented below unless it is typed as IList&lt;resource&gt;.
        /// </summary>
        void AddResources(resource[] ress);

        /// <summary>
        /// This takes ResourceBase items, so it is chosen for a list typed with the base model
        /// rather than the database resource type.
        /// </summary>
        void AddResources(IList<ResourceBase> ress);

        /// <summary>
        /// 批量添加（先删除同ID的行）
        /// </summary>
        void AddResources(IList<resource> ress);

        /// <summary>
        /// Removes the rows whose ids appear in ress; "Delet" is the spelling as it stands.
        /// </summary>
        void DeletResources(IList<resource> ress);

        /// <summary>
        /// 删除商品的全部资源
        /// </summary>
        void DeletResourcesByCommityId(string comId);

        /// <summary>
        /// 有同ID的行时更新，否则新增
        /// </summary>
        void AddOrUpdateResource(resource res);

        /// <summary>
        /// Deletes the given rows. DeletResources above takes an IList instead of an array.
        /// </summary>
        void DeleteResources(resource[] ress);

        void DeleteResource(resource res);

        void UpdateResource(resource res);

        /// <summary>
        /// 按资源类型修正商品资源的文件名
        /// </summary>
        void RepairFileName(string packageId);
    }
}
