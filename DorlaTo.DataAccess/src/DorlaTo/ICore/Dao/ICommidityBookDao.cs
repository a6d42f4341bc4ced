/*
 * Declares the operations on the commidity_book table. DaoFacade.CreateCommidityBookDao and
 * DaoFactory both return CommidityBookAdoRepository for it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 图书扩展表(commidity_book)访问接口
    /// </summary>
    public interface ICommidityBookDao
    {
        /// <summary>
        /// The bool result reports whether a matching row was found, and com carries that row.
        /// </summary>
        bool TryGetCommidityBook(Expression<Func<commidity_book, bool>> predicate, out commidity_book com);

        /// <summary>
        /// 按条件过滤，条件为 null 时返回全部
        /// </summary>
        IEnumerable<commidity_book> GetCommidityBooksByCriteria(Expression<Func<commidity_book, bool>> predicate);

        void AddCommidityBook(commidity_book com);

        void DeleteCommidityBook(commidity_book com);

        void UpdateCommidityBook(commidity_book com);
    }
}
