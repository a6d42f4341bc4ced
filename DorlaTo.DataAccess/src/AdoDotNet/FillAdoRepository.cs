/*
 * Repository for fill rows that uses AdoRepository<fill> for single-row work. Batch inserts and
 * deletes go to FillAdoRepositoryHelper, which returns one SQL string and fills a parameter list;
 * ExecuteNonQuery then runs the two together. Lookups go through GetFillsByCriteria, and
 * AddOrUpdateFill uses that lookup to choose between update and insert.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using LightDataAccess;
using DorlaTo.DataAccess;
using DorlaTo.DataAccess.DBHlper;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public class FillAdoRepository : AdoRepository<fill>, IFillDao
    {
        private FillAdoRepositoryHelper Helper = new FillAdoRepositoryHelper();
        #region IFillDao 成员

        public void AddFill(DorlaTo.Model.Database.fill f)
        {
            base.Add(f);
        }

        /// <summary>
        /// A new parameter list is created for each call, so parameters from one batch never mix
        /// with those of another.
        /// </summary>
        public void AddFills(IList<fill> models)
        {
            var parameters = new List<SQLiteParameter>();
            String sql = Helper.GetAddSql(models, parameters);
            ExecuteNonQuery(sql, parameters);
        }

        public void DeletFills(IList<fill> models)
        {
            var parameters = new List<SQLiteParameter>();
            String sql = Helper.DeleteListSql(models, parameters);
            ExecuteNonQuery(sql, parameters);
        }

        public void DeleteFill(DorlaTo.Model.Database.fill f)
        {
            // Deletes through the predicate overload, so the id value goes through the condition
            // builder's arguments and not through DefaultPIDCriteria.
            Delete(tf => tf.id == f.id);
        }

        public void UpdateFill(DorlaTo.Model.Database.fill f)
        {
            base.Update(f);
        }

        public void AddOrUpdateFill(fill fi)
        {
            fill f = null;
            // If a row with the same id exists, Copy moves the incoming values onto the loaded
            // row, which is then written back. Otherwise the incoming object is inserted as it is.
            if (this.TryGetFill(tf => tf.id == fi.id, out f))
            {
                f.Copy(fi);
                UpdateFill(f);
            }
            else
            {
                AddFill(fi);
            }
        }

        public IEnumerable<DorlaTo.Model.Database.fill> GetFillsByCriteria(Expression<Func<fill, bool>> predicate)
        {
            if (predicate == null)
            {
                // A null predicate returns the whole table, loaded into memory through Fetch.
                IEnumerable<fill> xx=this.Fetch();
                return xx;
            }
            else
            {
                return this.Find(predicate);
            }
        }

        public bool TryGetFill(Expression<Func<fill, bool>> predicate, out fill f)
        {
            IEnumerable<fill> result = GetFillsByCriteria(predicate);

            // Count and First both work on the result that has already been loaded, so the
            // database is queried only once.
            if (result.Count() != 0)
            {
                f = result.First();
                return true;
            }
            else
            {
                f = null;
                return false;
            }
        }

        #endregion
    }
}
