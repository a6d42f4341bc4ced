/*
 * Fetches commodity records from the application server and converts them into local commidity
 * entities. GetcommiditySvr calls GetServerCommity, which posts the id to sh_GetCommidityBookList
 * and keeps only the first returned record, then maps that record with GetcomFormcomsvr. A null at
 * any step means the record was not found or the request failed. GetServerCommityEx looks a record
 * up by ISBN through book_BookInfoISBN instead. Each request gets its WebClient from the Unity
 * container held by MyApp.ServiceLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model.ServerModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using RestSharp;
using log4net;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Common.CharHelper;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService.ServerDataService
{
    /// <summary>
    /// 应用服务器交互类
    /// </summary>
    public class CommitySvrManager
    {
        /// <summary>
        /// 获取书本商品信息
        /// </summary>
        /// <param name="platform_id">商品ID</param>
        /// <returns>书本商品信息</returns>
        public commidity GetcommiditySvr(string platform_id)
        {
            // A null result from the server lookup passes straight through as null.
            commitySvr comSvr = GetServerCommity(platform_id);
            try
            {
                if (comSvr != null)
                {
                    return GetcomFormcomsvr(comSvr);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 获取商品详情
        /// </summary>
        /// <param name="comsvr">服务器上的商品信息</param>
        /// <returns>商品详情</returns>
        public commidity GetcomFormcomsvr(commitySvr comsvr)
        {
            // Maps a server record to a new local entity. Nullable numeric fields default to 0,
            // several nullable strings default to "", and both id and platform_id take com_id.
            // Local-only state, such as the download, import, read and licence fields, starts
            // empty or 0, and data_status is always 1.
            return new commidity()
            {
                book_edtion = comsvr.book_edtion,
                book_edtion_id = comsvr.book_edtion_id,
                book_in_time = comsvr.book_in_time,
                com_name = comsvr.com_name,
                com_order = comsvr.com_order,
                com_type = comsvr.com_type,
                com_type_name = comsvr.com_type_name,
                content_type = comsvr.content_type ?? 0,
                content_type_name = comsvr.content_type_name,
                contentgroup_type = comsvr.contentgroup_type ?? 0,
                contentgroup_type_name = comsvr.contentgroup_type_name,
                data_status = 1,
                download_time = "",
                download_times = comsvr.download_times,
                fascicule = comsvr.fascicule,
                fascicule_id = comsvr.fascicule_id,
                filename = comsvr.filename,
                format = comsvr.format ?? 0,
                format_name = comsvr.format_name,
                grade_level = comsvr.grade_level,
                grade_level_id = comsvr.grade_level_id,
                id = comsvr.com_id,
                platform_id = comsvr.com_id,
                imported_time = "",
                importer = comsvr.importer == null ? "" : comsvr.importer,
                keywords = comsvr.keywords,
                last_read_pageindex = 0,
                last_read_time = "",
                licensed_path = "",
                md5 = comsvr.md5,
                modified_time = comsvr.modified_time == null ? "" : comsvr.modified_time,
                modifier = comsvr.modifier == null ? "" : comsvr.modifier,
                phase = comsvr.phase,
                phase_id = comsvr.phase_id,
                praise_degree = comsvr.praise_degree,
                price = comsvr.price,
                publisher = comsvr.publisher,
                publisher_id = comsvr.publisher_id,
                recommend = comsvr.recommend,
                relation_com_id = string.IsNullOrEmpty(comsvr.relation_com_id) ? "" : comsvr.relation_com_id,
                remark = comsvr.remark,
                shelf_time = comsvr.shelf_time,
                shelf_type = comsvr.shelf_type,
                shelfer = comsvr.shelfer,
                size = comsvr.size,
                subject = comsvr.subject,
                subject_id = comsvr.subject_id,
                sys_version = comsvr.SYS_VERSION_ENTITY == null ? "" : comsvr.SYS_VERSION_ENTITY,
                update_time = "",
                user_platform_id = "",
                usergroup_name = comsvr.usergroup_name,
                usergroup_type = comsvr.usergroup_type,
                ID_ENTITY = comsvr.ID_ENTITY
            };
        }

        /// <summary>
        /// 从服务器获取商品信息
        /// </summary>
        /// <param name="platform_id">商品ID</param>
        /// <returns>服务器上的商品信息</returns>
        public commitySvr GetServerCommity(string platform_id)
        {
            // The id is wrapped in single quotes before it is sent, so abc becomes 'abc'.
            string pids = string.Format("'{0}'", platform_id);
            // The client is resolved from the Unity container on each call rather than kept in a
            // field.
            WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            //创建请求
            WebRequest comiRequest = WebRequest.Create("sh_GetCommidityBookList", "appRequest", Method.POST);
            //设置请求参数
            comiRequest.AddWebParam("_APP_BOOK_IDS", pids);
            //获取设置响应
            WebResponse<System.Collections.Generic.List<commitySvr>> comiResp = client.Execute<System.Collections.Generic.List<commitySvr>>(comiRequest);
            // A failed request, a null list and an empty list all end as null; when several
            // records come back, only the first is used.
            if (comiResp.AccessSccuessed)
            {
                //获取响应的对象
                System.Collections.Generic.List<commitySvr> comsvrlist = comiResp.Entity;
                if (comsvrlist != null && comsvrlist.Count > 0)
                {
                    return comsvrlist.First();
                }
            }
            return null;
        }

        /// <summary>
        /// Looks a record up by ISBN. The response is a wrapper whose result list holds the
        /// records, and only the first record is returned.
        /// </summary>
        public commityExSvr GetServerCommityEx(string isbn)
        {            
            WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            //创建请求
            WebRequest comiRequest = WebRequest.Create("book_BookInfoISBN", "appRequest", Method.POST);
            //设置请求参数
            comiRequest.AddWebParam("isbn", isbn);
            //获取设置响应
            WebResponse<commityExMsg> comiResp = client.Execute<commityExMsg>(comiRequest);
            if (comiResp.AccessSccuessed)
            {
                //获取响应的对象
                var comsvrlist = comiResp.Entity.result;
                if (comsvrlist != null && comsvrlist.Count > 0)
                {
                    return comsvrlist.First();
                }
            }
            // Returned when the request fails or when the result list is null or empty.
            return null;
        }
    }
}
