/*
 * Meets IUserDao by sending every call to the IStartDapper that GetDapperDao resolves again on
 * each call through the application facade. No data is kept here. TryGetUser adds a guard, so a
 * null result set and an empty one both give false with a null user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using System.Linq.Expressions;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.DataAccess.AdoDotNet;

namespace DorlaTo.DataAccess.BinFile
{
    public class UserBinRespository : IUserDao
    {
        public void AddUser(app_user user)
        {
            GetDapperDao().AddUser(user);
        }

        public void DeleteUser(app_user user)
        {
            GetDapperDao().DeleteUser(user);
        }

        public void UpdateUser(app_user user)
        {
            GetDapperDao().UpdateUser(user);
        }


        public IEnumerable<app_user> GetUsersByCriteria(Expression<Func<app_user, bool>> predicate)
        {
            return GetDapperDao().GetUsersByCriteria(predicate);
        }
        public bool TryGetUser(Expression<Func<app_user, bool>> predicate, out app_user user)
        {
            IEnumerable<app_user> users = GetDapperDao().GetUsersByCriteria(predicate);
            // A null sequence from the inner DAO is treated the same as no match.
            if (users == null)
            {
                user = null;
                return false;
            }
            // FirstOrDefault gives null when nothing matches, which the next check turns into
            // false.
            user = users.FirstOrDefault();
            if (user == null)
            {
                user = null;
                return false;
            }
            return true;
        }
        public IStartDapper GetDapperDao()
        {
            // Each call walks the facade chain again, so every operation asks for its own Dapper
            // entry point.
            return MyApp.Facade.DaoLayer().CreateDapperDao().CreateStartDapper();
        }
    }
}
