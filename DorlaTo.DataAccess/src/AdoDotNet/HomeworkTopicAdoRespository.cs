/*
 * Implements IHomeworkTopicDao for homework_topic rows as thin pass-throughs to the inherited
 * AdoRepository methods. Reads share one path, GetModelsByCriteria, so TryGetModel follows the
 * same null-predicate rule as a plain query.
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
    public class HomeworkTopicAdoRespository : AdoRepository<homework_topic>, IHomeworkTopicDao
    {
        /// <summary>
        /// Success means at least one row matched; only the first is returned and the rest are
        /// dropped.
        /// </summary>
        public bool TryGetModel(Expression<Func<homework_topic, bool>> predicate, out homework_topic model)
        {
            IEnumerable<homework_topic> temp = this.GetModelsByCriteria(predicate);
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

        public IEnumerable<homework_topic> GetModelsByCriteria(Expression<Func<homework_topic, bool>> predicate)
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

        public void AddModel(homework_topic model)
        {
            Add(model);
        }

        /// <summary>
        /// The delete matches on id, not on the whole object, so passing a copy with the same id
        /// removes the stored row.
        /// </summary>
        public void DeleteModel(homework_topic model)
        {
            Delete(m => m.id == model.id);
        }

        public void AddMultiModelSafe(homework_topic[] models)
        {
            AddMultiSafe(models);
        }

        public void DeleteMultiModelSafe(homework_topic[] models)
        {
            DeleteMultiSafe(models);
        }
    }
}
