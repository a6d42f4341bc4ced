/*
 * Keeps an in-memory subject list loaded from sys_dic rows and looks subjects up by display name.
 * QuerySubjectData must run before QuerySubjectDataBy, which searches only that cached list. The
 * lookup passes the wanted name to the find predicate through the _strsubject field. GetInstance
 * hands out one lazily created shared object, though the public constructor allows others.
 * GetAppClassByUserID is a separate query for classes whose s_create_id matches the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;

using System.Data;
using LinqKit;
using DorlaTo.Platform.Core.App;
using DorlaTo.Model.Database;

using DorlaTo.DataAccess;
using DorlaTo.ICore.Dao;
using DorlaTo.Common;
using DorlaTo.Platform.Core.Service;


namespace DorlaTo.ModelService
{
    public class SubjectService
    {
       
        private List<Subject> _datasubjects;
        private static SubjectService m_instance;
        /// <summary>
        /// Created on first access and returned on every later access.
        /// </summary>
        public static SubjectService GetInstance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SubjectService();
                }
                return m_instance;
            }
        }
        private string _subjectconfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Subject.xml");
        private string _strsubject = "";
        public SubjectService()
        {
        }
        /// <summary>
        /// 从数据库中 科目配置
        /// </summary>
        /// <returns></returns>
        public List<Subject> QuerySubjectData()
        {
            _datasubjects = new List<Subject>();
            _datasubjects = new List<Subject>();
            Expression<Func<sys_dic, bool>> pred2 = LinqKit.PredicateBuilder.True<sys_dic>();
            pred2 = LinqKit.PredicateBuilder.And<sys_dic>(pred2, p => p.parent_id == 97);
            // Only rows whose dic_status equals "active" exactly are kept, in dic_orderby order.
            var sysdics = DaoFactory.CreateSysdicDao(RepositoryType.DorlaTo).GetSysdicsByCriteria(pred2).OrderBy(s => s.dic_orderby).Where(s => s.dic_status == "active");
            Subject sb = null;
            // Each row becomes a Subject with display = dic_name and name = the row id as text, so
            // id 12 gives name "12". Every call replaces the cache.
            sysdics.ForEach(s => { sb = new Subject(); sb.display = s.dic_name; sb.name = s.id.ToString(); _datasubjects.Add(sb); });
            return _datasubjects;
        }
        /// <summary>
        /// 只考虑创建人
        /// </summary>
        public List<app_class> GetAppClassByUserID(string userid)
        {
            var value = DaoFactory.CreateUserClassDao(RepositoryType.DorlaTo);
            Expression<Func<app_class, bool>> pred2 = LinqKit.PredicateBuilder.True<app_class>();
            pred2 = LinqKit.PredicateBuilder.And<app_class>(pred2, p => p.s_create_id == userid);
            return value.GetUserClassByCriteria(pred2).ToList();
        }
        public Subject QuerySubjectDataBy(string subject)
        {
            // Returns null until QuerySubjectData has filled the cache with at least one subject.
            if (_datasubjects == null || _datasubjects.Count == 0)
            {
                return null;
            }
            if (string.IsNullOrEmpty(subject))
            {
                return null;
            }
            _strsubject = subject;
            // List.Find returns the first subject whose display equals the name exactly
            // (case-sensitive), or null if none does.
            return _datasubjects.Find(find);
        }
        private bool find(Subject subject)
        {
            if (_strsubject == subject.display)
            {
                return true;
            }
            return false;
        }
    }

}
