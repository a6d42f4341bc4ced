/*
 * Declares the operations on the commidity_res_treasure table. ExcResourceAdoRepository implements
 * it, and its TryGetExcResource returns the first row when the predicate is null.
 */
using System;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 特色资源扩展表(commidity_res_treasure)访问接口
    /// </summary>
    public interface IExcResourceDao
    {
        bool TryGetExcResource(Expression<Func<commidity_res_treasure, bool>> predicate, out commidity_res_treasure res);

        /// <summary>
        /// ExcResourceAdoRepository inserts the row as given through the inherited Add.
        /// </summary>
        void AddExcResourceBook(commidity_res_treasure res);

        void DeleteExcResource(commidity_res_treasure res);

        void UpdateExcResource(commidity_res_treasure res);
    }
}
