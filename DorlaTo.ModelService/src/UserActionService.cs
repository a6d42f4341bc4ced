/*
 * Collects user actions in memory, writes them to local XML files and uploads those files by FTP.
 * Each AddUserAction call turns the action's values into a string map and adds it to one shared
 * UserUseDataModel. SaveLocalFile writes the whole model into a new, uniquely named file under the
 * application's user\UserActionPath folder. UploadLocalFile later sends every such file to a dated
 * remote folder and deletes each local copy once its upload completes. Errors while saving or
 * uploading are only logged.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Model;
using DorlaTo.ICore.IUserAtionRec;
using DorlaTo.Common.Global;
using DorlaTo.Common;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.ICore;
using System.Collections;
using DorlaTo.ICore.ITransfer;
using System.Threading;
using System.IO;
using DorlaTo.Model.Database;
using Microsoft.Practices.Unity;
using log4net;
using Newtonsoft.Json;
using System.Xml.Linq;

namespace DorlaTo.ModelService
{
    public class UserActionService : IUserActionService
    {
        private string RemotePath;
        private string RemotePathName;
        private string fullFileName;
        private string FtpUser = "<FTP_USER>";
        private string FtpPwd = "<FTP_PASSWORD>";
        private string FileExt = ".xml";


        ILog _logger = log4net.LogManager.GetLogger("UserActionService");
        #region 构造函数
        public UserActionService()
        {
            UserUseDataModel = new UserUseDataModel();
            UserUseDataModel.AppName = "STUDENT";
            // Both remote folders are fixed when the object is built, so a long-running instance
            // keeps using its start date, e.g. Stat/Task/STUDENT/yyyy-MM-dd/.
            RemotePath = string.Format("Stat/Task/{0}/{1}/", UserUseDataModel.AppName, DateTime.Now.ToString("yyyy-MM-dd"));
            RemotePathName = string.Format("Stat/Name/{0}/{1}/", UserUseDataModel.AppName, DateTime.Now.ToString("yyyy-MM-dd"));
        }
        #endregion

        #region 属性
        private UserUseDataModel UserUseDataModel
        {
            get; set;
        }
        #endregion
        #region 实现 IUserActionService
        public void AddUserAction(string key, DateTime actTime, string actId, params ValueKeyPair[] value)
        {
            Dictionary<string, string> valueMap = new Dictionary<string, string>();
            foreach (var v in value)
            {
                // Dictionary.Add throws on a repeated ValueKey, so each key may appear only once
                // per action.
                valueMap.Add(v.ValueKey, v.ValueData);
            }
            // The time is kept as a current-culture string and SaveLocalFile parses it back with
            // DateTime.Parse, so both must run under the same culture.
            this.UserUseDataModel.AddUserAction(key, actTime.ToString(), actId, valueMap);
        }

        public void AddUserAction(string key, DateTime actTime, string actid, System.Collections.Hashtable value)
        {
            Dictionary<string, string> valueMap = new Dictionary<string, string>();
            if (null != value)
            {
                // Every key must be a string or the cast throws; a null table gives an empty map.
                foreach (string k in value.Keys)
                {
                    valueMap.Add(k, value[k].ToString());
                }
            }
            this.UserUseDataModel.AddUserAction(key, actTime.ToString(), actid, valueMap);


        }

        public void AddUserActionTime(string key)
        {
            // Records the action under the id ClickTime with no values.
            AddUserAction(key, DateTime.Now, "ClickTime");
        }

        public void SaveLocalFile()
        {
            try
            {
                // Without a signed-in user, the file keeps whatever UserId the model already
                // holds.
                if (GlobalVariant.Instance.User != null)
                {
                    UserUseDataModel.UserId = GlobalVariant.Instance.User.id;
                }
                // For user u1 this gives a name such as u1_yyyy-MM-dd_ followed by 32 hex digits
                // and .xml, so each save creates a new file.
                fullFileName = UserActionPath + UserUseDataModel.UserId + DateTime.Now.ToString("_yyyy-MM-dd_") + Guid.NewGuid().ToString().Replace("-", "") + FileExt;

                //已.xml为后缀名
                if (!Directory.Exists(UserActionPath))
                {
                    Directory.CreateDirectory(UserActionPath);
                }

                if (File.Exists(fullFileName))
                {
                    File.Delete(fullFileName);
                }

                UserUseDataModel.EndRecordTime = DateTime.Now;
                XElement root = new XElement("UserUseData");
                // AppName comes from the product project, not from the model's own AppName.
                root.Add(new XElement("AppName", GlobalVariant.Instance.ProductProject.Resource.AllTypes));
                root.Add(new XElement("CurrentVersion", UserUseDataModel.CurrentVersion));
                root.Add(new XElement("UserId", UserUseDataModel.UserId));
                root.Add(new XElement("Id", UserUseDataModel.Id));
                root.Add(new XElement("StartRecordTime", UserUseDataModel.StartRecordTime));
                root.Add(new XElement("EndRecordTime", UserUseDataModel.EndRecordTime));

                XElement ua = new XElement("UserActionList");
                root.Add(ua);
                foreach (var ual in UserUseDataModel.UserActionList)
                {
                    XElement uai = new XElement("UserActionItem");
                    // ActKey joins the id and the key, e.g. ClickTime_Open.
                    uai.Add(new XElement("ActKey", ual.ActId + "_" + (ual.Key)));
                    uai.Add(new XElement("ActTime", DateTime.Parse(ual.ActTime)));
                    // The value map is stored as JSON text, e.g. {"page":"3"}.
                    string JsonStr = JsonConvert.SerializeObject(ual.Value);
                    XElement ualValue = new XElement("UserActionData", JsonStr);
                    uai.Add(ualValue);
                    ua.Add(uai);
                }

                //写本地文件
                root.Save(fullFileName);
            }
            catch (System.Exception ex)
            {
                _logger.Debug("保存用户收集文件出错！");
                _logger.Debug(ex);
            }
        }

        public void UploadLocalFile()
        {

            //获得本地的用户动作文件
            //上传文件


            #region

            try
            {
                if (!Directory.Exists(UserActionPath))
                {
                    return;
                }

                //上传服务器
                string[] files = Directory.GetFiles(UserActionPath);

                // Host and port are read from this config file. A missing element or a non-numeric
                // port throws, and the error is logged below.
                string filepath = AppDomain.CurrentDomain.BaseDirectory + @"config\userdatasvrinf\userdatasvrinf.xml";
                XElement element = XElement.Load(filepath);
                string ftpserverip = element.Element("host").Value;
                string ftpport = element.Element("port").Value;

                FtpServerInf ftpsinf = new FtpServerInf();
                ftpsinf.FtpUsername = FtpUser;
                ftpsinf.FtpPassword = FtpPwd;
                ftpsinf.FtpHost = ftpserverip;
                ftpsinf.FtpHostPort = int.Parse(ftpport);

                foreach (string file in files)
                {
                    // Only .xml files are uploaded, but the pause below runs after every file in
                    // the folder.
                    if (file.EndsWith(FileExt))
                    {
                        string remotefilename = new FileInfo(file).Name;
                        string remotepath = RemotePath + remotefilename;

                        IResourceFileManager.StartftpUpload(ftpsinf, remotepath, file, ""
                            , new ResourceFileTaskComHandler((p) =>
                            {
                                // The handler treats p.Param as the local path, which is the same
                                // file passed as the last argument, and deletes that file once the
                                // upload completes.
                                string path = p.Param.ToString();
                                _logger.Debug("删除文件！" + path);
                                File.Delete(path);

                                string remotecoversionfile = new FileInfo(path).Name;
                                string remote = RemotePathName + remotecoversionfile;

                                // GetTempFileName creates an empty temporary file. That file is
                                // uploaded under the same name to the Name folder, next to the
                                // Task upload.
                                string localfilename = Path.GetTempFileName();
                                ftpsinf.Remotefilename = remote;
                                IResourceFileManager.StartftpUpload(ftpsinf, remote, localfilename, "");

                            }), file);

                    }
                    // Waits 60 seconds after each file and blocks the calling thread for the whole
                    // loop, so ten files take at least ten minutes.
                    Thread.Sleep(60000);
                }
            }
            catch (System.Exception ex)
            {
                _logger.Debug("上传用户收集文件出错！");
                _logger.Debug(ex);
            }
            #endregion


        }


        #endregion

        #region 私有属性

        /// <summary>
        /// Resolved by name from the Unity container on every access.
        /// </summary>
        private IResourceFileManager IResourceFileManager
        {
            get
            {
                var container = MyApp.ServiceLocator.GetInstance<IUnityContainer>();
                return container.Resolve<IResourceFileManager>("ResourceTaskManager");
            }
        }


        /// <summary>
        /// The path is relative to the application base directory and ends in a separator, so file
        /// names can be appended directly.
        /// </summary>
        private string UserActionPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + @"user\UserActionPath\"; }
        }


        #endregion

    }
}
