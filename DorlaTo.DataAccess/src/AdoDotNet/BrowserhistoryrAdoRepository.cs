/*
 * Keeps browser-history rows through the inherited AdoRepository calls behind the
 * IBrowserhistoryDao contract, and deletes by id only. TryGetBrowserhistory is built on
 * GetBrowserhistoryByCriteria, so a null predicate there means any stored row can be returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class BrowserhistoryrAdoRepository : AdoRepository<browserhistory>, IBrowserhistoryDao
    {
        public void AddBrowserhistory(browserhistory down)
        {
            Add(down);
        }

        public void DeleteBrowserhistory(browserhistory down)
        {
            // Only the id of down is used to match rows; its other fields are ignored.
            Delete(item => item.id == down.id);
        }
        public void UpdateBrowserhistory(browserhistory down)
        {
            Update(down);
        }

        public IEnumerable<browserhistory> GetBrowserhistoryByCriteria(Expression<Func<browserhistory, bool>> predicate)
        {
            // A null predicate is read as "no filter", so every row comes back through Fetch.
            if (predicate == null)
            {
                return Fetch();
            }
            return Find(predicate);
        }

        public bool TryGetBrowserhistory(Expression<Func<browserhistory, bool>> predicate, out browserhistory down)
        {
            IEnumerable<browserhistory> downs = GetBrowserhistoryByCriteria(predicate);
            // If anything matches, down is the first element; with no match it is null and the
            // result is false.
            if (downs.Count() != 0)
            {
                down = downs.First();
                return true;
            }
            down = null;
            return false;
        }
    }
    }
