/*
 * Maps the IHomeworkDao operations for homework rows onto the inherited AdoRepository methods,
 * adding no logic beyond choosing between Fetch and Find. Lookups go through GetModelsByCriteria,
 * where a null predicate means every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using System.Linq.Expressions;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class HomeworkAdoRespository : AdoRepository<homework>, IHomeworkDao
    {
        /// <summary>
        /// Returns the first result of GetModelsByCriteria, so a null predicate gives the first of
        /// all rows; with no match, model is null and false is returned.
        /// </summary>
        public bool TryGetModel(Expression<Func<homework, bool>> predicate, out homework model)
        {
            IEnumerable<homework> temp = this.GetModelsByCriteria(predicate);
            if (temp.Count() == 0)
            {
                model = null;
                return false;
            }
            else
            {
                model = temp.First();
                return true;
            }
        }

        public IEnumerable<homework> GetModelsByCriteria(Expression<Func<homework, bool>> predicate)
        {
            if (predicate == null)
            {
                return Fetch();
            }
            else
            {
                return Find(predicate);
            }
        }

        public void AddModel(homework model)
        {
            Add(model);
        }

        /// <summary>
        /// Only model.id is used to pick the rows, so model must not be null and its other fields
        /// are ignored.
        /// </summary>
        public void DeleteModel(homework model)
        {
            Delete(m => m.id == model.id);
        }

        public void AddMultiModelSafe(homework[] models)
        {
            AddMultiSafe(models);
        }

        public void DeleteMultiModelSafe(homework[] models)
        {
            DeleteMultiSafe(models);
        }
    }
}
