/*
 * Gives access to the commidity_res_treasure table, using the inherited AdoRepository operations.
 * Reads pick the first matching row. Deletes match on id only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// 特色资源扩展表访问
    /// </summary>
    public class ExcResourceAdoRepository : AdoRepository<commidity_res_treasure>, IExcResourceDao
    {
        public bool TryGetExcResource(Expression<Func<commidity_res_treasure, bool>> predicate, out commidity_res_treasure res)
        {
            // A null predicate reads the whole table, so the out value is then simply the first
            // row returned, or null if the table is empty.
            IEnumerable<commidity_res_treasure> list = predicate == null ? Fetch() : Find(predicate);
            res = list.FirstOrDefault();
            return res != null;
        }

        public void AddExcResourceBook(commidity_res_treasure res)
        {
            Add(res);
        }

        /// <summary>
        /// 按ID删除
        /// </summary>
        public void DeleteExcResource(commidity_res_treasure res)
        {
            // Only res.id is used, so a caller may pass an object that carries just the id; other
            // fields that differ from the stored row do not matter.
            Delete(item => item.id == res.id);
        }

        public void UpdateExcResource(commidity_res_treasure res)
        {
            Update(res);
        }
    }
}
