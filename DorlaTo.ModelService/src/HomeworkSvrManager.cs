/*
 * Wraps homework and attachment calls to a remote service. Each public method resolves a WebClient
 * from the Unity container through MyApp.ServiceLocator, builds a POST WebRequest named after the
 * server action with the "appRequest" argument, adds form parameters and runs Execute<T>. The
 * response's AccessSccuessed flag decides the result. Publish, hw_Edit, DoHomework and hw_Mark
 * return true or false, and the other methods return the deserialized entity or null. No state is
 * kept between calls, so the methods can be called in any order. Only GetCourseHomeworkList checks
 * the network first, and only it and att_Down catch exceptions.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using DorlaTo.Model.ServerModel;
using DorlaTo.Model.ResModel;
using DorlaTo.Common;
using DorlaTo.DataAccess;
using DorlaTo.ICore.Dao;
using DorlaTo.ICore.UI;
using LinqKit;
using DorlaTo.Platform.Core.Service;
using RestSharp.Deserializers;
using DorlaTo.ICore.Bus;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ModelService
{
	/// <summary>
	/// 服务端作业
	/// </summary>
	public class HomeworkSvrManager:IDisposable
	{
		/// <summary>
		/// Empty because the class has no fields: every WebClient is resolved inside the call that
		/// uses it and is not stored.
		/// </summary>
		public void Dispose()
		{
			
		}
		/// <summary>
		/// 教师查询知识点范围 
		/// </summary>
		/// <param name="teacherId"></param>
		public List<Range> hw_Range(string teacherId)
		{
			// The client is resolved from the container on every call, so each request gets
			// whatever instance the container's registration hands out.
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_Range", "appRequest", Method.POST);
			webreq.AddWebParam("teacherId", teacherId);
			var ok = webclient.Execute<List<Range>>(webreq);
			// A null result means either an unsuccessful call or an entity that deserialized to
			// null; the caller cannot tell which.
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		/// 获取作业列表
		/// </summary>
		/// <param name="teacherId"></param>
		/// <returns></returns>
		public List<HomeWorkCourse> GetCourseHomeworkList(string teacherId, int cpage, int cpagesize)
		{
			// Returns null without sending anything unless the state is exactly Connected, so
			// offline and a failed request look the same to the caller.
			if (MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.Connected)
			{
				return null;
			}
			// Any exception is swallowed and becomes the null at the end, including one from
			// deserialization or from a null Entity at the unwrap below.
			try
			{
				WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
				WebRequest webreq = WebRequest.Create("hw_GetHomeWorkTeacherDisList", "appRequest", Method.POST);
				webreq.AddWebParam("userID", teacherId);
				// cpage and cpagesize are sent unchanged as cpage and pageSize, with no range
				// check here.
				webreq.AddWebParam("cpage", cpage);
				webreq.AddWebParam("pageSize", cpagesize);

				var ok = webclient.Execute<HomeWorkCourseList>(webreq);
				if (ok.AccessSccuessed)
				{
					// The server's HomeWorkCourseList wrapper is unwrapped to its result list. If
					// Entity is null this line throws, and the catch turns that into null.
					return ok.Entity.result;
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// 上传资料 s_org_id|s_create_id|s_mendian_id |s_title|s_description |s_resource_id |s_file_id |s_md5 |
		/// </summary>
		/// <returns>上传资料，返回value</returns>
		public att_UploadCollections att_Upload(string userID,string userType,string orgID)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("att_Upload", "appRequest", Method.POST);
			webreq.AddWebParam("userID", userID);
			webreq.AddWebParam("userType", userType);
			webreq.AddWebParam("orgID", orgID);

			// There is no try/catch here, unlike att_Down, so an exception from the client reaches
			// the caller instead of becoming null.
			var ok = webclient.Execute<att_UploadCollections>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
        /// <summary>
        /// 下载资料
        /// </summary>
        /// <param name="attID"></param>
        /// <param name="attType"></param>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <returns></returns>
		public att_DownCollections att_Down(string attID, string attType, string userID, string orgID)
		{
			// The whole request sits in a try with an empty catch, so both an exception and an
			// unsuccessful response end as null.
			try
			{
                WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
                WebRequest webreq = WebRequest.Create("att_Down", "appRequest", Method.POST);
                webreq.AddWebParam("attID", attID);
                webreq.AddWebParam("attType", attType);
                webreq.AddWebParam("userID", userID);
                webreq.AddWebParam("orgID", orgID);

                var ok = webclient.Execute<att_DownCollections>(webreq);
                if (ok.AccessSccuessed)
                {
                    return ok.Entity;
                }
			}
			catch
			{ }
			return null;
		}

		public bool Publish(HomeWork hwork, List<HomeWorkDisAtt> HomeWorkDisAttList, string deviceId, bool needhomework = false)
		{
			// Four strings are built in parallel from HomeWorkDisAttList with one ';'-terminated
			// entry per attachment, so the n-th entries of fileName, fileTitle, relativeUrl and
			// size describe the same attachment.
			string filename = "";
			string filetitle = "";
			string relativeUrl = "";
			string size = "";
			// A null list throws here. An empty list leaves all four strings empty, and they are
			// still sent as empty values.
			foreach (var item in HomeWorkDisAttList)
			{

				// Example: attachments a.doc and b.png give "a.doc;b.png;", which the TrimEnd
				// below turns into "a.doc;b.png".
				filename += string.Format("{0};", item.filename);
				filetitle += string.Format("{0};", item.title);
				relativeUrl += string.Format("{0};", item.relativeUrl);
				size += string.Format("{0};", item.size);
			}
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_SaveOrPublisth", "appRequest", Method.POST);
			webreq.AddWebParam("title", hwork.title);
			webreq.AddWebParam("deadLine", hwork.deadLine);
			webreq.AddWebParam("memo", hwork.memo);
			webreq.AddWebParam("owner", hwork.owner);
			webreq.AddWebParam("ownerId", hwork.ownerId);
			webreq.AddWebParam("sState", hwork.sState);
			webreq.AddWebParam("subject", hwork.subject);
			webreq.AddWebParam("subjectId", hwork.subjectId);
			// TrimEnd removes every trailing ';', so "c1;c2;" becomes "c1;c2". A null
			// targetClasses or targetClassIds throws before any request is sent.
			webreq.AddWebParam("targetClasses", hwork.targetClasses.TrimEnd(';'));
			webreq.AddWebParam("targetClassIds", hwork.targetClassIds.TrimEnd(';'));
			// Because all trailing separators are stripped, an empty value in the last attachment
			// leaves no slot: "a.doc;;" becomes "a.doc", one entry shorter than the other fields.
			webreq.AddWebParam("fileName", filename.TrimEnd(';'));
			webreq.AddWebParam("fileTitle", filetitle.TrimEnd(';'));
			webreq.AddWebParam("relativeUrl", relativeUrl.TrimEnd(';'));
			webreq.AddWebParam("size", size.TrimEnd(';'));
			webreq.AddWebParam("deviceId", deviceId);
			webreq.AddWebParam("topicCount", hwork.topicCount);
			// homeworkId is added only when needhomework is true. With the default false the
			// request carries no homeworkId at all.
			if (needhomework)
			{
				webreq.AddWebParam("homeworkId", hwork.homeworkId);
			}
			// The body is read as object and ignored, so success depends only on AccessSccuessed.
			var ok = webclient.Execute<object>(webreq);
			if (ok.AccessSccuessed)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Builds the same attachment strings as Publish and sends the same fields, but it always
		/// sends homeworkId, never sends topicCount and posts to hw_Edit.
		/// </summary>
		public bool hw_Edit(HomeWork hwork, List<HomeWorkDisAtt> HomeWorkDisAttList, string deviceId)
		{
			string filename = "";
			string filetitle = "";
			string relativeUrl = "";
			string size = "";
			foreach (var item in HomeWorkDisAttList)
			{

				filename += string.Format("{0};", item.filename);
				filetitle += string.Format("{0};", item.title);
				relativeUrl += string.Format("{0};", item.relativeUrl);
				size += string.Format("{0};", item.size);
			}
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_Edit", "appRequest", Method.POST);
			webreq.AddWebParam("homeworkId", hwork.homeworkId);
			webreq.AddWebParam("title", hwork.title);
			webreq.AddWebParam("deadLine", hwork.deadLine);
			webreq.AddWebParam("memo", hwork.memo);
			webreq.AddWebParam("owner", hwork.owner);
			webreq.AddWebParam("ownerId", hwork.ownerId);
			webreq.AddWebParam("sState", hwork.sState);
			webreq.AddWebParam("subject", hwork.subject);
			webreq.AddWebParam("subjectId", hwork.subjectId);
			webreq.AddWebParam("targetClasses", hwork.targetClasses.TrimEnd(';'));
			webreq.AddWebParam("targetClassIds", hwork.targetClassIds.TrimEnd(';'));
			webreq.AddWebParam("fileName", filename.TrimEnd(';'));
			webreq.AddWebParam("fileTitle", filetitle.TrimEnd(';'));
			webreq.AddWebParam("relativeUrl", relativeUrl.TrimEnd(';'));
			webreq.AddWebParam("size", size.TrimEnd(';'));
			webreq.AddWebParam("deviceId", deviceId);
			var ok = webclient.Execute<object>(webreq);
			if (ok.AccessSccuessed)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 学生完成作业
		/// </summary>
		/// <param name="hwork">完成作业信息 </param>
		/// <param name="HomeWorkDisAttList">作业附件路径</param>
		/// <param name="deviceId">设备编号</param>
		/// <returns></returns>
		public bool DoHomework(HomeWorkDistribute hwork, List<HomeWorkDisAtt> HomeWorkDisAttList, string deviceId)
		{
			// The attachment lists are built exactly as in Publish, so a null list throws and
			// trailing empty values collapse the same way.
			string filename = "";
			string filetitle = "";
			string relativeUrl = "";
			string size = "";
			foreach (var item in HomeWorkDisAttList)
			{

				filename += string.Format("{0};", item.filename);
				filetitle += string.Format("{0};", item.title);
				relativeUrl += string.Format("{0};", item.relativeUrl);
				size += string.Format("{0};", item.size);
			}
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_Do", "appRequest", Method.POST);
			webreq.AddWebParam("distributeId", hwork.distributeId);
			webreq.AddWebParam("homeworkId", hwork.homeworkId);
			webreq.AddWebParam("teacher", hwork.teacher);
			webreq.AddWebParam("teacherId", hwork.teacherId);
			webreq.AddWebParam("title", hwork.title);
			webreq.AddWebParam("subject", hwork.subject);
			webreq.AddWebParam("subjectId", hwork.subjectId);
			webreq.AddWebParam("deadLine", hwork.deadLine);
			webreq.AddWebParam("publishTime", hwork.publishTime);
			webreq.AddWebParam("studentId", hwork.studentId);
			webreq.AddWebParam("student", hwork.student);
			webreq.AddWebParam("classId", hwork.classId);
			webreq.AddWebParam("className", hwork.className);
			// completeStatus is always the literal "1", whatever the HomeWorkDistribute holds.
			webreq.AddWebParam("completeStatus", "1");
			webreq.AddWebParam("memo", hwork.memo);
			webreq.AddWebParam("fileName", filename.TrimEnd(';'));
			webreq.AddWebParam("fileTitle", filetitle.TrimEnd(';'));
			webreq.AddWebParam("relativeUrl", relativeUrl.TrimEnd(';'));
			webreq.AddWebParam("size", size.TrimEnd(';'));
			webreq.AddWebParam("deviceId", deviceId);
			var ok = webclient.Execute<object>(webreq);
			if (ok.AccessSccuessed)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		///查询作业的指定班级
		/// </summary>
		/// <param name="distributeId">作业分配Id</param>
		/// <returns>成功返回HomeWork ,失败返回null</returns>
		public HomeWorkDistributeResultCollections hw_QueryHomeWorkDisById(string distributeId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_QueryHomeWorkDisById", "appRequest", Method.POST);
			webreq.AddWebParam("distributeId", distributeId);
			var ok = webclient.Execute<HomeWorkDistributeResultCollections>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		///查询作业的指定班级
		/// </summary>
		/// <param name="distributeId">作业分配Id</param>
		/// <returns>成功返回HomeWork ,失败返回null</returns>
		public HomeWorkDistributeResultCollections hw_QueryHomeWorkDisByIdAndClass(string distributeId, string classid)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_QueryHomeWorkById", "appRequest", Method.POST);
			webreq.AddWebParam("distributeId", distributeId);
			var ok = webclient.Execute<HomeWorkDistributeResultCollections>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		///查询作业指定
		/// </summary>
		/// <param name="homeworkId"></param>
		/// <returns></returns>
		public GetComHomeWorkInfoByUserResult hw_QueryHomeWorkById(string homeworkId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_QueryHomeWorkById", "appRequest", Method.POST);
			// Both overloads post to hw_QueryHomeWorkById. This one sends only homeworkId.
			webreq.AddWebParam("homeworkId", homeworkId);
			var ok = webclient.Execute<GetComHomeWorkInfoByUserResult>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		/// 查询作业的指定班级
		/// </summary>
		/// <param name="homeworkId"></param>
		/// <param name="classid"></param>
		/// <returns></returns>
		public GetComHomeWorkInfoByUserResult hw_QueryHomeWorkById(string homeworkId, string classid)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_QueryHomeWorkById", "appRequest", Method.POST);
			webreq.AddWebParam("homeworkId", homeworkId);
			// This overload adds classId to the same request the one-argument overload sends.
			webreq.AddWebParam("classId", classid);
			var ok = webclient.Execute<GetComHomeWorkInfoByUserResult>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		public List<RelClassUser> hw_GetMemInfoList(string homeworkId, string classId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_GetMemInfoList", "appRequest", Method.POST);
			webreq.AddWebParam("homeworkId", homeworkId);
			webreq.AddWebParam("classId", classId);
			// markStatus is always sent as the literal "0"; callers cannot choose another value.
			webreq.AddWebParam("markStatus", "0");
			var ok = webclient.Execute<List<RelClassUser>>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		/// 批阅作业
		/// </summary>
		/// <param name="homeworkId"></param>
		/// <param name="classId"></param>
		/// <param name="studentId"></param>
		/// <returns></returns>
		public CheckHomeWork hw_GetComHomeWorkInfoByUser(string homeworkId, string classId, string studentId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_GetComHomeWorkInfoByUser", "appRequest", Method.POST);
			webreq.AddWebParam("homeworkId", homeworkId);
			webreq.AddWebParam("classId", classId);
			webreq.AddWebParam("studentId", studentId);
			var ok = webclient.Execute<CheckHomeWork>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
		/// <summary>
		/// 教师批阅
		/// </summary>
		/// <param name="rank">得分</param>
		/// <param name="comment">评语</param>
		/// <param name="hHomeWorkComplete">作业完成记录</param>
		/// <returns></returns>
		public bool hw_Mark(string rank, string comment, HomeWorkComplete hHomeWorkComplete)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();

			WebRequest webreq = WebRequest.Create("hw_Mark", "appRequest", Method.POST);
			webreq.AddWebParam("rank", rank);
			webreq.AddWebParam("comment", comment);
			// The three ids come from hHomeWorkComplete. A null record throws here before any
			// request is made, while rank and comment are sent as given.
			webreq.AddWebParam("completeId", hHomeWorkComplete.completeId);
			webreq.AddWebParam("homeworkId", hHomeWorkComplete.homeworkId);
			webreq.AddWebParam("studentId", hHomeWorkComplete.studentId);

			var ok = webclient.Execute<object>(webreq);
			if (ok.AccessSccuessed)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 查询作业的指定班级
		/// </summary>
		/// <param name="completeId"></param>
		/// <returns></returns>
		public HomeWorkCompleteColection hw_QueryHomeWorkComById(string completeId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_QueryHomeWorkComById", "appRequest", Method.POST);
			webreq.AddWebParam("completeId", completeId);
			var ok = webclient.Execute<HomeWorkCompleteColection>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}

		/// <summary>
		/// 班级统计
		/// </summary>
		/// <param name="homeworkId"></param>
		/// <param name="classId"></param>
		/// <returns></returns>
		public HomeWorkStaClass hw_GetClassStaInfo(string homeworkId, string classId)
		{
			WebClient webclient = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
			WebRequest webreq = WebRequest.Create("hw_GetClassStaInfo", "appRequest", Method.POST);
			webreq.AddWebParam("homeworkId", homeworkId);
			webreq.AddWebParam("classId", classId);
			
			var ok = webclient.Execute<HomeWorkStaClass>(webreq);
			if (ok.AccessSccuessed)
			{
				return ok.Entity;
			}
			return null;
		}
	}
}
