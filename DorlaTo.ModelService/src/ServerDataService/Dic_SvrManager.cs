/*
 * Keeps the local data dictionary in step with the server. GetDic_SvrList first asks IsSameVersion
 * whether the version stored in db/DicVersion.dat matches the server's. Only when they differ does
 * it download sync_ClientMetaData, write the entries to SQLite and call SaveSvrver. IsSameVersion
 * leaves the server version in DicVer, and SaveSvrver writes that field, so the two must run in
 * this order on the same instance.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Model.ServerModel;
using DorlaTo.Common.CharHelper;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.Service;
using DorlaTo.DataAccess;
using DorlaTo.Platform.Core.App;
using RestSharp;
using log4net;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService.ServerDataService
{
    /// <summary>
    /// 应用服务器交互类
    /// </summary>
    public class Dic_SvrManager
    {

        private ILog _logger = LogManager.GetLogger("Dic_SvrManager");
        /// <summary>
        /// Server dictionary version as text, set by IsSameVersion and saved by SaveSvrver; it is
        /// "-1" when the server version was not read.
        /// </summary>
        private string DicVer = "-1";

        private bool IsSameVersion()
        {
            DicVer = "-1";
            bool result = false;
            // Stays -1 when the file is missing; when the file exists but does not parse, TryParse
            // sets it to 0.
            long LocalVer = -1;
            try
            {
                var fileName = GetFileName();
                if (File.Exists(fileName))
                {
                    var txt = File.ReadAllText(fileName);
                     long.TryParse(txt.Trim(),out LocalVer);
                }

                WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();//获取网络请求客户端
                WebRequest req = WebRequest.Create("isNeedUpdateDic", "appRequest", Method.POST);
                req.AddParameter("clientDicVersion",LocalVer);

                // The server answers with its current version in the body property version, and
                // equal numbers mean no download is needed.
                var svrVer = client.Execute<dynamic>(req).GetPropertieFromBody<long>("version");

                DicVer = svrVer.ToString();

                result = svrVer == LocalVer;
            }
            catch (Exception e)
            {
                // Any failure returns false, so a network or file error leads to a full dictionary
                // download rather than a skip.
                _logger.Debug(e);
            }
            return result;

        }

        private void SaveSvrver()
        {
            try
            {
                var fileName = GetFileName();
                if (File.Exists(fileName))
                {
                    // Deleting first makes AppendAllText write a new file that holds only the new
                    // version.
                    File.Delete(fileName);
                }
                File.AppendAllText(fileName, DicVer);
            }
            catch (Exception e)
            {
                _logger.Debug(e);
            }
        }

        private string GetFileName()
        {
            // The db folder under the application base directory is created on demand, so the
            // later write has a folder to go to.
            var dbPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db");
            if (!Directory.Exists(dbPath))
            {
                Directory.CreateDirectory(dbPath);
            }
            return System.IO.Path.Combine(dbPath, "DicVersion.dat");
        }

        public void GetDic_SvrList()
        {

            if (IsSameVersion())
            {
                _logger.Debug("数据字典没有新的版本");
                return;
            }

            _logger.Debug("更新数据字典");

            WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();

            WebRequest resouRequest = WebRequest.Create("sync_ClientMetaData", "appRequest", Method.POST);
            WebResponse<Dic_SvrList> resouResp = client.Execute<Dic_SvrList>(resouRequest);

            if (resouResp.AccessSccuessed)
            {
                Dic_SvrList dic_list = resouResp.Entity;
                DorlaTo.ICore.Dao.ISysdicDao dao = DaoFactory.CreateSysdicDao(RepositoryType.Sqlite);
                var date = DateTime.Now;
                List<sys_dic> sysdics = new List<sys_dic>();
                foreach (var dic in dic_list.result)
                {
                    sys_dic sysdic = new sys_dic();
                    sysdic.cascade_dic_ids = dic.cascadeDicIds;
                    sysdic.child_count = dic.childCount;
                    sysdic.dic_level = dic.dicLevel;
                    sysdic.dic_name = dic.dicName;
                    sysdic.dic_orderby = dic.dicOrderBy;
                    sysdic.dic_status = dic.dicStatus;
                    sysdic.@operator = dic.sysAdmin;
                    sysdic.parent_id = dic.parentId;
                    sysdic.id = dic.dicID;
                    sysdics.Add(sysdic);
                }

                // The version is saved only after the entries are written, so a failed response
                // leaves the old version in place and the next call tries again.
                dao.AddSys_dics(sysdics);
                SaveSvrver();
                _logger.DebugFormat("写入字典时长:{0}", (DateTime.Now - date));
            }

        }



    }
}
