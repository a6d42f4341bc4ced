/*
 * Fetches homework data from the platform service. Each method builds a POST request named after
 * the service, targeting "appRequest", and adds its parameters. It then runs the request through a
 * WebClient resolved from the Unity container and returns the typed entity. When the response
 * reports no successful access, the caller gets null instead of an exception, so every caller must
 * check for null.
 */
using System;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using RestSharp;

namespace DorlaTo.DataAccess.Network
{
    /// <summary>
    /// 以平台服务(appRequest)读取作业数据
    /// </summary>
    public class NetworkDao : INetworkDao
    {
        /// <summary>
        /// 服务 hw_GetHomeWorkStudentList：参数 userId、startTime、endTime（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public StudentHomeworkConllectionNModel GetHomeWorkStudentList(DateTime start, DateTime end, string userId)
        {
            WebRequest request = WebRequest.Create("hw_GetHomeWorkStudentList", "appRequest", Method.POST);
            request.AddWebParam("userId", userId);
            // The format gives a 24-hour, zero-padded time. The DateTime is formatted as it is,
            // with no conversion between time zones.
            request.AddWebParam("startTime", start.ToString("yyyy-MM-dd HH:mm:ss"));
            request.AddWebParam("endTime", end.ToString("yyyy-MM-dd HH:mm:ss"));
            var response = CreateClient().Execute<StudentHomeworkConllectionNModel>(request);
            // Null is returned whenever AccessSccuessed is false, whatever the cause.
            return response.AccessSccuessed ? response.Entity : null;
        }

        /// <summary>
        /// 服务 hw_QueryHomeWorkComById：参数 completeId
        /// </summary>
        public HomeworkCompleteNModel QueryHomeWorkComById(string completeId)
        {
            WebRequest request = WebRequest.Create("hw_QueryHomeWorkComById", "appRequest", Method.POST);
            request.AddWebParam("completeId", completeId);
            var response = CreateClient().Execute<HomeworkCompleteNModel>(request);
            return response.AccessSccuessed ? response.Entity : null;
        }

        private static WebClient CreateClient()
        {
            // A client is resolved from the container on every call. Whether it is shared or new
            // depends on how WebClient is registered there.
            return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
        }
    }
}
