/*
 * Stores commodity-book rows through the inherited AdoRepository operations behind
 * ICommidityBookDao. TryGetCommidityBook is built on GetCommidityBooksByCriteria and returns its
 * first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class CommidityBookAdoRepository : AdoRepository<commidity_book>, ICommidityBookDao
    {
        public bool TryGetCommidityBook(Expression<Func<commidity_book, bool>> predicate, out commidity_book com)
        {
            // A null predicate lets this return the first of all rows, with no filter.
            IEnumerable<commidity_book> coms = GetCommidityBooksByCriteria(predicate);
            if (coms.Count() != 0)
            {
                com = coms.First();
                return true;
            }
            com = null;
            return false;
        }

        public IEnumerable<commidity_book> GetCommidityBooksByCriteria(Expression<Func<commidity_book, bool>> predicate)
        {
            // Without a predicate every row is fetched rather than none.
            if (predicate == null)
            {
                return Fetch();
            }
            return Find(predicate);
        }

        public void AddCommidityBook(commidity_book com)
        {
            Add(com);
        }

        public void DeleteCommidityBook(commidity_book com)
        {
            // Deletion matches on id only, so the other fields of com don't matter.
            Delete(commd => commd.id == com.id);
        }

        public void UpdateCommidityBook(commidity_book com)
        {
            Update(com);
        }


    }
}
