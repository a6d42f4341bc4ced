/*
 * Asks the update server whether a newer package exists. GetUpdateInfo packs the version, product
 * type and project type into a parameter dictionary and passes it to GetWebClientResult. That
 * method posts them as an "appRequest" call to the URL in ConfigService and returns the reply's
 * deserialized Entity.
 */
using CheckUpdate.Core;
using CheckUpdate.ICore;
using System;
using CheckUpdate.Model;
using System.Collections.Generic;
using System.IO;
using DorlaTo.Platform.Core.App;
using Teacher.DorlaTo.Updater.Service;
using RestSharp;

namespace CheckUpdate.Core
{
    /// <summary>
    /// 操作数据前的一些前期准备工作属性和操作
    ///1.参数的组织(即相等于组织各个接口的参数)
    /// </summary>
    public class Network:INetwork
    {
        public CheckUpdateResult GetUpdateInfo(string version, string productType, string projectType)
        {
            //检查升级功能
            Dictionary<string, Object> result = new Dictionary<string, object>();
            result.Add("version", version);
            result.Add("productType",productType);
            result.Add("projectType", projectType);            
            // The dictionary keys are sent exactly as written, so their spelling and case become
            // the request's parameter names.
            return GetWebClientResult<CheckUpdateResult>("getUpdatePackInfo",result);
        }

       
        /// <summary>
        /// Any exception while building or executing the request is swallowed and becomes
        /// default(T), which is null for a class result. UpdateService treats that null as a failed
        /// connection.
        /// </summary>
        private T GetWebClientResult<T>(string interfaceID, Dictionary<string, Object> parameters)
        {
            try
            {
                DorlaTo.Platform.Core.App.WebClient _webclient = new DorlaTo.Platform.Core.App.WebClient(ConfigService.Instance.Url);
            DorlaTo.Platform.Core.App.WebRequest _request = DorlaTo.Platform.Core.App.WebRequest.Create(interfaceID, "appRequest", Method.POST);
            foreach (KeyValuePair<string, Object> param in parameters)
            {
                _request.AddWebParam(param.Key, param.Value);
            }
            WebResponse<T> _respone = _webclient.Execute<T>(_request);
            return _respone.Entity;
        }
            catch (Exception ex)
            {
                return default(T);
            }
        }
    }
}
