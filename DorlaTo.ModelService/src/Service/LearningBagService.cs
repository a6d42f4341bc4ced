/*
 * Calls the learning-bag HTTP endpoints under MyApp.HostUri, always identifying the caller by the
 * logged-in user's id from GlobalVariant. Each public method builds a GET URL with string.Format
 * and reads the whole body through GetResponseString. It then returns the raw text, parses it with
 * fastJSON, or treats the call as successful when the body contains the text "110". Every failure
 * is caught, logged at debug level and turned into false or null, so callers never see exceptions.
 * GetDeviceinfo instead uses the platform WebClient resolved from the Unity container.
 */
using System;
using System.Linq;
using System.Text;

using DorlaTo.Common.Global;
using DorlaTo.Common.CharHelper;
using fastJSON;
using System.IO;
using System.Net;

using DorlaTo.ICore.Bus;
using DorlaTo.Common;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Model.CommidityModel;
using System.ComponentModel.Composition;
using log4net;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using RestSharp;

namespace DorlaTo.ModelService.Service
{
    // 学习包服务
    public class LearningBagService : ILearningBag
    {
        #region Private members

        /// <summary>
        /// One named log4net logger shared by all methods, and only used to record caught exception
        /// messages.
        /// </summary>
        ILog _logger = LogManager.GetLogger("LearningBagService");

        #endregion

        #region Public members

        /// <summary>
        /// 删除学习资料
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public bool DeleteLearningBag(string fileID)
        {
            try
            {
                // Values are placed into the query string exactly as given by string.Format.
                HttpWebRequest hr = (HttpWebRequest)System.Net.WebRequest.Create(
                         string.Format("{0}lb/deletelearningBag.anys?user_id={1}&file_id={2}",
                         MyApp.HostUri, GlobalVariant.Instance.User.id, fileID)
                );
                // Success is a plain substring test, so the marker counts wherever it appears in
                // the body.
                return GetResponseString((HttpWebResponse)hr.GetResponse()).Contains("110");
            }
            catch (Exception ex)
            {
                // This also catches a missing current user and the WebException that GetResponse
                // throws for error status codes.
                _logger.DebugFormat("DeleteLearningBag:{0}", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 获取班级列表
        /// </summary>
        /// <returns></returns>
        public ClassList GetClassList()
        {
            try
            {
                // Only the user id is sent, so the server decides which classes belong to this
                // user.
                var hr = (HttpWebRequest)System.Net.WebRequest.Create(string.Format(
                    "{0}lb/getClassList.anys?user_id={1}",
                    MyApp.HostUri, GlobalVariant.Instance.User.id
                ));
                string s = GetResponseString((HttpWebResponse)hr.GetResponse());
                // If the body is not valid JSON for ClassList, the parse exception is caught below
                // and null is returned.
                return JSON.Instance.ToObject<ClassList>(s);
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("GetClassList:{0}", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取学习资料
        /// </summary>
        /// <param name="classID">班级id</param>
        /// <param name="cpage"></param>
        /// <param name="subjectID">科目类型(0-科目1-班级)</param>
        /// <param name="scoup">范围</param>
        /// <returns></returns>
        public string GetLearningBagData(string classID, int cpage, string subjectID, int scoup = 0)
        {
            try
            {
                var userId = GlobalVariant.Instance.User.id;
                // The scoup argument is sent as the scope parameter; it defaults to 0 when
                // omitted.
                HttpWebRequest hr = (HttpWebRequest)System.Net.WebRequest.Create(
                     string.Format("{0}lb/learningBagList.anys?user_id={1}&cpage={2}&subject_id={3}&scope={4}&class_id={5}",
                     MyApp.HostUri, userId, cpage, subjectID, scoup, classID)
                );
                // The body is returned unparsed, leaving interpretation of the listing to the
                // caller.
                return GetResponseString((HttpWebResponse)hr.GetResponse());
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("GetLearningBagData:{0}",ex.Message );
            }
            return null;
        }

        /// <summary>
        /// 保存学习资料
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public bool SaveLearningBag(string fileID)
        {
            try
            {
                // Unlike the delete call, the save call also sends the user's name alongside the
                // id.
                HttpWebRequest hr = (HttpWebRequest)System.Net.WebRequest.Create(
                     string.Format("{0}lb/savalearningBag.anys?user_id={1}&user_name={2}&file_id={3}",
                     MyApp.HostUri, GlobalVariant.Instance.User.id, GlobalVariant.Instance.User.name, fileID)
                );
                return GetResponseString((HttpWebResponse)hr.GetResponse()).Contains("110");
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("SaveLearningBag:{0}", ex.Message);
            }
            return false;
        }

        #endregion

        #region Private members

        /// <summary>
        /// 获取返回内容
        /// </summary>
        /// <param name="webresponse"></param>
        /// <returns></returns>
        private string GetResponseString(HttpWebResponse webresponse)
        {
            // The using block disposes only the response stream, after the body has been read
            // completely.
            using (Stream str = webresponse.GetResponseStream())
            {
                // The body is always decoded as UTF-8, whatever charset the server declares.
                return new StreamReader(str, Encoding.UTF8).ReadToEnd();
            }
        }

        #endregion


        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns></returns>
        public DeviceInfo GetDeviceinfo()
        {
            try
            {
                // The client comes from the service locator's Unity container, so its
                // configuration lives outside this class.
                var wc = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<DorlaTo.Platform.Core.App.WebClient>();
                var wr = DorlaTo.Platform.Core.App.WebRequest.Create("ali_deviceinfo", "appRequest", Method.POST);
                var rt = wc.Execute<DeviceInfo>(wr);
                // Only ResponseStatus.Error is treated as failure; any other status falls through
                // and returns whatever Entity holds.
                if (rt.ResponseStatus == ResponseStatus.Error) //请求出错
                    return null;
                return rt.Entity;
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("GetDeviceinfo:{0}", ex.Message);
            }
            return null;
        }
    }
}
