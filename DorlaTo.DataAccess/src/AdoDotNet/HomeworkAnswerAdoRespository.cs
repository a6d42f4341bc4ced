/*
 * Gives homework_answer rows the IHomeworkAnswerDao operations by forwarding to the inherited
 * AdoRepository query, add and delete methods. Single and filtered reads both pass through
 * GetModelsByCriteria, which treats a null predicate as no filter.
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
    public class HomeworkAnswerAdoRespository : AdoRepository<homework_answer>, IHomeworkAnswerDao
    {
        /// <summary>
        /// Takes the first row that GetModelsByCriteria yields; with no rows, model becomes null
        /// and the result is false.
        /// </summary>
        public bool TryGetModel(Expression<Func<homework_answer, bool>> predicate, out homework_answer model)
        {
            IEnumerable<homework_answer> temp = this.GetModelsByCriteria(predicate);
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

        /// <summary>
        /// A null predicate selects Fetch for all rows; otherwise Find applies the predicate.
        /// </summary>
        public IEnumerable<homework_answer> GetModelsByCriteria(Expression<Func<homework_answer, bool>> predicate)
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

        public void AddModel(homework_answer model)
        {
            Add(model);
        }

        /// <summary>
        /// Deletion keys on model.id only, so model must be non-null and its other fields are
        /// ignored.
        /// </summary>
        public void DeleteModel(homework_answer model)
        {
            Delete(m => m.id == model.id);
        }

        public void AddMultiModelSafe(homework_answer[] models)
        {
            AddMultiSafe(models);
        }

        public void DeleteMultiModelSafe(homework_answer[] models)
        {
            DeleteMultiSafe(models);
        }
    }
}
