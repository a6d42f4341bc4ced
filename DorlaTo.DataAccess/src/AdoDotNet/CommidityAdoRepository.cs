/*
 * Stores commodity rows through the inherited AdoRepository operations behind ICommidityDao, and
 * adds an upsert keyed on id. AddOrUpdateCommidity first calls TryGetCommidity. If a row with that
 * id exists, the incoming values are put onto the fetched instance, which is then saved. Otherwise
 * the incoming object is inserted as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class CommidityAdoRepository : AdoRepository<commidity>, ICommidityDao
    {
        public bool TryGetCommidity(Expression<Func<commidity, bool>> predicate, out commidity com)
        {
            // A null predicate makes this look at all rows and return the first.
            IEnumerable<commidity> coms = GetCommiditysByCriteria(predicate);
            if (coms.Count() != 0)
            {
                com = coms.First();
                return true;
            }
            com = null;
            return false;
        }

        public IEnumerable<commidity> GetCommiditysByCriteria(Expression<Func<commidity, bool>> predicate)
        {
            if (predicate == null)
            {
                return Fetch();
            }
            return Find(predicate);
        }

        public void AddCommidity(commidity com)
        {
            Add(com);
        }

        public void DeleteCommidity(commidity com)
        {
            // Rows are matched on id alone.
            Delete(commd => commd.id == com.id);
        }

        public void UpdateCommidity(commidity com)
        {
            Update(com);
        }

        public void AddOrUpdateCommidity(commidity com)
        {
            commidity user = null;
            if (TryGetCommidity(c => c.id == com.id, out user))
            {
                // The stored instance, not com, is the one passed to UpdateCommidity, after Copy
                // has taken com's values.
                user.Copy(com);
                UpdateCommidity(user);
                return;
            }
            // This runs only when no row has com.id, so com is inserted as given.
            AddCommidity(com);
        }
        
    }
}
