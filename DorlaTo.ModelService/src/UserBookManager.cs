/*
 * Fetches the signed-in user's textbooks from the platform. DowloadBook builds the request filters
 * from GlobalVariant.Instance.Userinfo, and user_getUserBookcommidity sends them through
 * user_getUserBook. It then turns each returned commitySvr into a commidity with
 * CommitySvrManager, keeping only items whose com_type is 1. A missing user record gives an empty
 * list, and so does a failed request; neither case throws.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using DorlaTo.Common.CharHelper;
using DorlaTo.Model;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Parameters;
using DorlaTo.ICore;
using DorlaTo.Common;
using DorlaTo.ModelService.ServerDataService;
using DorlaTo.Model.ServerModel;
using DorlaTo.Model.Database;
using DorlaTo.Common.Global;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService
{
    public class UserBookManager
    {
        /// <summary>
        /// 请求服务
        /// </summary>
        /// <param name="orgAccount"></param>
        /// <param name="userType"></param>
        /// <param name="subjectIds"></param>
        /// <param name="gradeLevelIds"></param>
        /// <param name="semesterId"></param>
        /// <returns></returns>
        public  List<commitySvr> user_getUserBook(string orgAccount,long userType,string subjectIds,string gradeLevelIds,string semesterId)
        {
             // The WebClient is resolved from the Unity container on every call; this class caches
             // nothing.
             WebClient _webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
             WebRequest request = WebRequest.Create("scptBookPush", "appRequest", RestSharp.Method.POST);
            request.AddWebParam("orgAccount", orgAccount);
            request.AddWebParam("userType", userType);
            request.AddWebParam("subjectIds", subjectIds);
            request.AddWebParam("gradeLevelIds", gradeLevelIds);
            // A null semester is sent as an empty string.
            request.AddWebParam("semesterId", semesterId==null?"":semesterId);
            WebResponse<UserBookComResult> response = _webclient.Execute<UserBookComResult>(request);
            // A failed call returns null, not an empty list, so callers must check for null, as
            // user_getUserBookcommidity does.
            if (response.AccessSccuessed)
            {
                return response.Entity.result;
            }
            return null;
        }


        private List<commidity> user_getUserBookcommidity(string orgAccount, long userType, string subjectIds, string gradeLevelIds, string semesterId)
        {
            List<commidity> commiditys = new List<commidity>();
            // A null result from a failed request leaves the list empty, so this method never
            // returns null.
            List<commitySvr> commitySvrs = user_getUserBook(orgAccount, userType, subjectIds, gradeLevelIds, semesterId);
            if (commitySvrs != null)
            {
                CommitySvrManager comMgr = new CommitySvrManager();
                foreach (commitySvr comSvr in commitySvrs)
                {
                    if (comSvr.com_type == 1)//教材
                    {
                        commidity com = comMgr.GetcomFormcomsvr(comSvr);
                        commiditys.Add(com); 
                        
                    }

                }
            }
            return commiditys;
        }

        /// <summary>
        /// 下载教辅
        /// </summary>
        /// <returns></returns>
        public List<commidity> DowloadBook()
        {
            UserinfoSysResult userinfo = GlobalVariant.Instance.Userinfo;
            // Without a logged-in user there is nothing to filter by, so an empty list is returned
            // before any request is made.
            if (userinfo == null || userinfo.result == null || userinfo.result.sysUser == null)
            {
                return new List<commidity>();
            }
            string orgAccount = userinfo.result.sysUser.center_user_key;
            long userType = userinfo.result.sysUser.user_type;
            string subjectids = string.Empty;
            // Defaults for a user with no matching info: semester "0", with empty subject and
            // grade filters.
            string semeid = "0";
            string gradelevelids = string.Empty;
            if (userinfo != null && userinfo.result != null)
            {
                if (userinfo.result.teacherSubjectInfo != null)
                {
                    foreach (teacherSubject info in userinfo.result.teacherSubjectInfo)
                    {
                        // Subject ids are joined with commas. Ids 2 and 7 give "2,7,", which the
                        // TrimEnd below turns into "2,7"; an empty list leaves the empty string.
                        subjectids+=info.subject_id+","; 
                    }
                    subjectids = subjectids.TrimEnd(',');
                }
                if (userinfo.result.studentInfo != null)
                {
                    semeid = userinfo.result.studentInfo.semester_id;
                    gradelevelids = userinfo.result.studentInfo.grade_id;
                             
                }
                // This runs after the studentInfo check, so when both exist the teacher's semester
                // wins.
                if (userinfo.result.teacherInfo != null)
                {
                        semeid = userinfo.result.teacherInfo.semester_id;
                }
                if (userinfo.result.teacherClassInfo != null)
                {
                    foreach (teacherClassInfo info in userinfo.result.teacherClassInfo)
                    {
                        // Each teacher class adds its grade id and a comma to whatever
                        // gradelevelids already holds; the trailing comma is trimmed afterwards.
                        gradelevelids+=info.grade_id+",";                      
                    }
                        gradelevelids = gradelevelids.TrimEnd(',');
                }
                
            }
            return user_getUserBookcommidity(orgAccount,userType, subjectids, gradelevelids, semeid);

       }
    }
}
