/*
 * Asks the application server for its time through time_getServerTime. It returns null when the
 * request itself fails; otherwise it returns the parsed result, even when the result code is not
 * 110, and only logs that case.
 */
using DorlaTo.Model.ServerModel;
using DorlaTo.Platform.Core.App;
using RestSharp;
using log4net;
using System.Reflection;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService.ServerDataService
{
    public class ServerTimeService
    {
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static ServerTimeRet GetServerTime()
        {
            WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();

            WebRequest request = WebRequest.Create("time_getServerTime", "appRequest", Method.POST);
            
            var response = client.Execute<ServerTimeRet>(request);
            

            if (!response.AccessSccuessed)
            {
                _logger.ErrorFormat("time_getServerTime fail, {0}", response.ErrorMessage);
                return null;
            }

            ServerTimeRet timeRet = response.Entity;
            // A code other than 110 is logged as an error, but the entity is still returned, so
            // callers must check _APP_RESULT_OPT_CODE themselves.
            if (timeRet == null || timeRet._APP_RESULT_OPT_CODE != 110)
            {
                _logger.ErrorFormat("time_getServerTime fail, {0}", timeRet == null ? (object)"null" : timeRet._APP_RESULT_OPT_CODE);
            }
            return timeRet;
        }
    }
}
