/*
 * Stores a user's tools, book references and settings, plus system settings, all as rows of the
 * single app_user_config table, told apart by the group column ("tool", "bookref" or empty) and by
 * user_id. Tools and book references are mapped to and from rows by a private mapper pair each,
 * then handed to the inherited Add, Update and Delete or read back through LinqKit predicates.
 * Settings entities are saved by reflection, with one row per public property named after that
 * property. The save methods load all rows once, then build a batch of INSERT or UPDATE statements
 * by string formatting and run them in one ExecuteNonQuery call. The current user read from
 * GlobalVariant.Instance.User is the shared state that scopes most queries and writes.
 */
using System.Collections.Generic;
using DorlaTo.Model.Database;
using DorlaTo.ICore.Dao;
using System.Linq.Expressions;
using System.Linq;
using System.Text;
using DorlaTo.Common.Global;
using System;
using System.Reflection;
using DorlaTo.Common.Extension;
using DorlaTo.DataAccess.AdoDotNet;
using LinqKit;

namespace DorlaTo.DataAccess.AdoDotNet
{
    public   class UserConfigAdoRespository :AdoRepository<app_user_config>,IUserConfigDao
    {
       /// <summary>
       /// Placeholders follow GetUpdateSQL's argument order: {0} name, {1} value, {2} group, {3}
       /// user_id, {4}–{6} tag1–tag3 and {7} id, and the row is matched by id.
       /// </summary>
       private const string UPDATESQL="UPDATE app_user_config SET [name]='{0}',[value]='{1}',[group]='{2}',user_id='{3}',[tag1]='{4}',[tag2]='{5}',[tag3]='{6}' WHERE [id]='{7}';";
        /// <summary>
        /// Uses the same argument order as UPDATESQL, so {7} (the id) comes first in VALUES to line
        /// up with the id column.
        /// </summary>
        private const string INSERINTOSQL="INSERT INTO app_user_config(`id`,`name`,`value`,`group`,`user_id`,`tag1`,`tag2`,`tag3`) VALUES ('{7}','{0}','{1}','{2}','{3}','{4}','{5}','{6}');";
       public void AddConfig(DorlaTo.Model.Database.app_user_config tool)
        {
           base.Add(tool);
        }

        public void DeleteConfig(DorlaTo.Model.Database.app_user_config config)
        {
            // Deletes by id alone, so a mapped object carrying only the right ID is enough and its
            // other fields are ignored.
            base.Delete(configItem => configItem.id == config.id);
        }

        public void UpdateConfig(DorlaTo.Model.Database.app_user_config config)
        {
            base.Update(config);
        }

        public IEnumerable<DorlaTo.Model.Database.app_user_config> GetConfigsByCriteria(Expression<Func<DorlaTo.Model.Database.app_user_config, bool>> predicate)
        {
            // A null predicate means no filter, and every row is fetched regardless of user or
            // group.
            if (predicate == null)
            {
                return base.Fetch();
            }
            return base.Find(predicate);

        }

        /// <summary>
        /// Takes the first match and ignores any others; with no match, config is null and the
        /// result is false.
        /// </summary>
        public bool TryGetConfig(Expression<Func<DorlaTo.Model.Database.app_user_config, bool>> predicate, out app_user_config config)
        {
            var list = GetConfigsByCriteria(predicate);
            if (list.Count() != 0)
            {
                config = list.First();
                return true;
            }
            else
            {
                config = null;
                return false;
            }
        }

        public void AddTool(AppUserTool tool)
        {
            // ToolMaptoConfig stamps the current user and the "tool" group onto the row.
            AddConfig(ToolMaptoConfig(tool));
        }

        public void UpdateTool(AppUserTool tool)
        {
            UpdateConfig(ToolMaptoConfig(tool));
        }

        /// <summary>
        /// Builds one UPDATE per tool that rewrites only tag2, the sort number, and sends them all
        /// as a single batch, returning ExecuteNonQuery's count for that batch.
        /// </summary>
        public int UpdateToolSort(List<AppUserTool> tools)
        {
            var sb = new StringBuilder();


            for (int i = 0; i < tools.Count; i++)
            {
                sb.AppendLine(GetUpdateToolSortNoSql(tools[i]));
            }

            return ExecuteNonQuery(sb.ToString());
        }

        private string GetUpdateToolSortNoSql(AppUserTool tool)
        {
           // Example: SortNo 3 and ID ab'c give UPDATE app_user_config SET [tag2]='3' where
           // [id]='ab''c' ;
           return string.Format("UPDATE app_user_config SET [tag2]='{0}' where [id]='{1}' ;",tool.SortNo,EscapeSql(tool.ID));
        }

        public void DeleteTool(AppUserTool tool)
        {
            DeleteConfig(ToolMaptoConfig(tool));
        }

        public IEnumerable<AppUserTool> GetAllTools()
        {
            // Starting from an always-true predicate lets the And clauses compose, so only the
            // current user's rows in group "tool" match.
            var predicate = PredicateBuilder.True<app_user_config>();
            predicate = predicate.And(p => p.group == "tool");
            predicate = predicate.And(p => p.user_id == GlobalVariant.Instance.User.id);
            // Select is deferred, so conversion runs when the caller enumerates. tag1 is compared
            // case-insensitively with "true", and an empty tag2 becomes sort number 0.
            return GetConfigsByCriteria(predicate).Select(config => new AppUserTool
            {
                ID = config.id,
                Comment = config.name,
                Path = config.value,
                IsRelativePath = config.tag1.ToLower() == "true" ? true : false,
                SortNo = string.IsNullOrEmpty(config.tag2) ? 0 : Convert.ToInt32(config.tag2)
            });
        }

        /// <summary>
        /// Inverse of GetAllTools' projection: the bool and the sort number are stored as text, and
        /// bool.ToString's "True" passes the reader's ToLower check.
        /// </summary>
        private app_user_config ToolMaptoConfig(AppUserTool tool)
        {
            return new app_user_config
            {
                id=tool.ID,
                name=tool.Comment,
                value=tool.Path,
                tag1=tool.IsRelativePath.ToString(),
                tag2=tool.SortNo.ToString(),
                user_id=GlobalVariant.Instance.User.id,
                group="tool"
            };
        }

        public void AddBookRef(AppUserBookRef bookref)
        {
           AddConfig(ToolMaptoBookRef(bookref));
        }

        /// <summary>
        /// Overload taking a book reference, which is mapped by ToolMaptoBookRef and then passed to
        /// UpdateConfig.
        /// </summary>
        public void UpdateTool(AppUserBookRef bookref)
        {
            UpdateConfig(ToolMaptoBookRef(bookref));
        }

        public int UpdateBookrefSort(List<AppUserBookRef> tools)
        {
           var sb = new StringBuilder();
           for (int i = 0; i < tools.Count; i++)
            {
                sb.AppendLine(GetUpdateBookSortNoSql(tools[i]));
            }
            return ExecuteNonQuery(sb.ToString());
        }

        private string GetUpdateBookSortNoSql(AppUserBookRef book)
        {
            return "";
        }

        /// <summary>
        /// With no subject, removes every "bookref" row of the current user; otherwise only that
        /// user's rows whose name equals the subject, e.g. "Math".
        /// </summary>
        public void DeleteAppBook(string subject)
        {
           var sb = new StringBuilder();
            if(string.IsNullOrEmpty(subject))
            {
               sb.AppendFormat("delete from app_user_config where user_id='{0}' and [group]='{1}' ",EscapeSql(GlobalVariant.Instance.User.id),"bookref");
            }
            else
            {
                 sb.AppendFormat("delete from app_user_config where user_id='{0}' and name='{1}' and [group]='bookref' ",EscapeSql(GlobalVariant.Instance.User.id),EscapeSql(subject));
            }
            ExecuteNonQuery(sb.ToString());
        }
        public void DeleteBookRef(AppUserBookRef book)
        {
             DeleteConfig(ToolMaptoBookRef(book));
        }

        /// <summary>
        /// Filters on group "bookref" and, when a subject is given, on name; no user_id condition
        /// is added here.
        /// </summary>
        public IEnumerable<AppUserBookRef> GetAllBooks(string subject = "")
        {
              var predicate = PredicateBuilder.True<app_user_config>();
            predicate = 	predicate.And(p => p.group == "bookref");
           if(!string.IsNullOrEmpty(subject))
            {
                  predicate = predicate.And(p => p.name ==subject);
            }
            return GetConfigsByCriteria(predicate).Select(config => new AppUserBookRef
            {
                ID = config.id,
                Subject = config.name,
                BookID = config.value,
                BookTitle = config.tag1,
                Type=config.tag2
            });
        }

         /// <summary>
         /// Subject goes to name and BookID to value; BookTitle and Type go to tag1 and tag2,
         /// matching GetAllBooks' projection.
         /// </summary>
         private app_user_config ToolMaptoBookRef(AppUserBookRef book)
        {
            return new app_user_config
            {
                id=book.ID,
                name=book.Subject,
                value=book.BookID,
                tag1=book.BookTitle,
                tag2 = book.Type,
                user_id=GlobalVariant.Instance.User.id,
                group="bookref"
            };
        }

        /// <summary>
        /// Writes each public property as a row with an empty group and the current user's id;
        /// nothing is written when no user is logged in.
        /// </summary>
        public void SaveUserConfig(AppUserConfig configEntity)
        {
            if(GlobalVariant.Instance.User==null)
                return;
            var IdCore=new DBTools();
            var sb = new StringBuilder();

            // All rows are loaded once, and each property is then looked up in memory with the
            // compiled predicate instead of one query per property.
            var configs = Fetch();
     
            foreach (PropertyInfo pi in configEntity.GetType().GetProperties())
            {
                // A match needs the current user, the property name and the empty group, so tool
                // and bookref rows are never picked up here.
                app_user_config uc = configs.FirstOrDefault(GetUserConfigpredicate(pi.Name).Compile());
                if (configs == null || configs.Count() == 0 || uc==null)
                {
                     uc=new app_user_config();
                }
                uc.name = pi.Name;
                uc.value = pi.GetValueToString(configEntity);
                uc.user_id = GlobalVariant.Instance.User.id;
                uc.group = "";
                // A row without an id is new: it gets an id from DBTools.GetPid and an INSERT,
                // while an existing row keeps its id and gets an UPDATE.
                if (string.IsNullOrEmpty(uc.id))
                {
                    uc.id = IdCore.GetPid(typeof(app_user_config).Name);
                    sb.AppendLine(GetUpdateSQL(INSERINTOSQL,uc));
                }
                else
                    sb.AppendLine(GetUpdateSQL(UPDATESQL, uc));
            }
            ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Returns null without a logged-in user; otherwise sets MainViewBackColor from the product
        /// resources before stored rows are applied.
        /// </summary>
        public AppUserConfig GetDefaultUserConfig()
        {
            if(GlobalVariant.Instance.User==null)
                return null;
         
           AppUserConfig configEntity= new AppUserConfig();
            var configs = Fetch();
            configEntity.MainViewBackColor = GlobalVariant.Instance.ProductProject.Resource.BackColorMain_SIndex;
            if (configs == null || configs.Count() == 0)
                return configEntity;

            foreach (PropertyInfo pi in configEntity.GetType().GetProperties())
            {
                app_user_config uc = configs.FirstOrDefault(GetUserConfigpredicate(pi.Name).Compile());
                if (uc == null)
                {
                    // A property with no stored row keeps its default value, and reading
                    // continues with the next property.
                    continue;
                }
                // SetValueFromString converts the stored text back to the property's type, as the
                // counterpart of GetValueToString used when saving.
                pi.SetValueFromString(configEntity,uc.value);
            }
            return configEntity;
        }

       
        /// <summary>
        /// The user's id is read from GlobalVariant each time the compiled predicate runs, not when
        /// the predicate is built.
        /// </summary>
        private Expression<Func<app_user_config, bool>> GetUserConfigpredicate(string name)
        {
            return PredicateBuilder.True<app_user_config>().And(userConfig=>userConfig.user_id==GlobalVariant.Instance.User.id)
                                                            .And(userConfig=>userConfig.name==name).And(userConfig=>userConfig.group=="");
        }

        /// <summary>
        /// Same reflection save as SaveUserConfig, but rows get an empty user_id and no logged-in
        /// user is needed.
        /// </summary>
        public void SaveSystemConfig(AppSystemConfig configEntity)
        {
            var IdCore = new DBTools();
            var sb = new StringBuilder();
            var configs = Fetch();
            foreach (PropertyInfo pi in configEntity.GetType().GetProperties())
            {
                app_user_config uc = configs.FirstOrDefault(GetSystemConfigpredicate(pi.Name).Compile());
                if (configs == null || configs.Count() == 0 || uc == null)
                {
                    uc = new app_user_config();
                }
                uc.name = pi.Name;
                uc.value = pi.GetValueToString(configEntity);
                uc.user_id = "";
                uc.group = "";
                
                if (string.IsNullOrEmpty(uc.id))
                {
                    uc.id = IdCore.GetPid(typeof(app_user_config).Name);
                    sb.AppendLine(GetUpdateSQL(INSERINTOSQL, uc));
                }
                else
                    sb.AppendLine(GetUpdateSQL(UPDATESQL , uc));
            }
            ExecuteNonQuery(sb.ToString()); 
        }

        /// <summary>
        /// Properties without a stored row keep the values from AppSystemConfig's constructor.
        /// </summary>
        public AppSystemConfig GetDefaultSystemConfig()
        {
                 AppSystemConfig configEntity= new AppSystemConfig();   
                 var configs = Fetch();
                if (configs == null || configs.Count() == 0)
                    return configEntity;

                foreach (PropertyInfo pi in configEntity.GetType().GetProperties())
                {
                    app_user_config uc = configs.FirstOrDefault(GetSystemConfigpredicate(pi.Name).Compile());
                    if (uc == null)
                    {
                        continue;
                    }
                    pi.SetValueFromString(configEntity,uc.value);
                }
                return configEntity;
        }

            /// <summary>
            /// Matches by name and empty group only, with no user condition.
            /// </summary>
            private Expression<Func<app_user_config, bool>> GetSystemConfigpredicate(string name)
        {
            return PredicateBuilder.True<app_user_config>()
                                                            .And(sysConfig=>sysConfig.name==name).And(sysConfig=>sysConfig.group=="");
        }

        /// <summary>
        /// Every value is escaped before formatting; a null field is rendered by string.Format as
        /// empty text between the quotes.
        /// </summary>
        private string GetUpdateSQL(string sql,app_user_config config)
        {
            return  string.Format(sql
                , EscapeSql(config.name), EscapeSql(config.value), EscapeSql(config.group),
                                                EscapeSql(config.user_id), EscapeSql(config.tag1), EscapeSql(config.tag2),
                                                EscapeSql(config.tag3), EscapeSql(config.id));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal, e.g. it's
        /// becomes it''s; null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
		
    }
}
