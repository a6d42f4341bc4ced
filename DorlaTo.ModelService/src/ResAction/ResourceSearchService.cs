/*
 * Wraps the resource platform's POST services. Each public method builds a WebRequest from a
 * service id and named parameters, sends it through Execute, and returns the entity or one JSON
 * field. The four library searches share CreateSearch for paging and filters, and add their own
 * parameters after it. Nothing is cached or retried, and a failed request shows up only as null or
 * false.
 */
using System.Collections.Generic;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;

namespace DorlaTo.ModelService.ResAction
{
    /// <summary>
    /// 资源平台：按库(公共3、私有4、其他厂商2、本机构共建共享)分页检索资源，购买状态，下载位置，
    /// 下载计数和上传登记。请求失败时返回null
    /// </summary>
    public static class ResourceSearchService
    {
        /// <summary>
        /// 公共资源
        /// </summary>
        public static ResourceSearchResult GetPublicResource(int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string contentType)
        {
            // Sends only the shared filters; no user id goes with this request.
            return Search("res_getPublicResource", pageNo, pageSize, orderBy, keyword, chapterIds, publisherId, gradeLevelId, subjectId, phaseId, mediaType, contentType);
        }

        /// <summary>
        /// 当前用户的私有资源
        /// </summary>
        public static ResourceSearchResult GetPrivateResource(int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string contentType)
        {
            WebRequest request = CreateSearch("res_getPrivateResource", pageNo, pageSize, orderBy, keyword, chapterIds, publisherId, gradeLevelId, subjectId, phaseId, mediaType, contentType);
            // The user id comes from the logged-in global user, so GlobalVariant.Instance.User
            // must be set before calling.
            request.AddWebParam("userId", GlobalVariant.Instance.User.id);
            return Execute<ResourceSearchResult>(request);
        }

        /// <summary>
        /// 其他厂商（第三方）资源
        /// </summary>
        public static ResourceSearchResult GetTeacherOtherResource(int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string contentType)
        {
            // Same shared filters as the public library, under another service id.
            return Search("res_getTeacherOtherResource", pageNo, pageSize, orderBy, keyword, chapterIds, publisherId, gradeLevelId, subjectId, phaseId, mediaType, contentType);
        }

        /// <summary>
        /// 机构内共建共享的资源
        /// </summary>
        public static ResourceSearchResult SearchShareResource(int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string orgId, ResourceSearchType type)
        {
            // contentType is always sent empty here. The organisation is added instead, and the
            // search type is sent as its enum member name through ToString.
            WebRequest request = CreateSearch("res_searchShareResource", pageNo, pageSize, orderBy, keyword, chapterIds, publisherId, gradeLevelId, subjectId, phaseId, mediaType, "");
            request.AddWebParam("orgId", orgId);
            request.AddWebParam("searchType", type.ToString());
            return Execute<ResourceSearchResult>(request);
        }

        /// <summary>
        /// 用户是否已购买该厂商的资源
        /// </summary>
        public static CheckResStatusResult CheckResrouceStatus(string userId, string resourceId, string shipperId)
        {
            // Builds its own request instead of using CreateSearch, since no paging or filters
            // apply; it returns CheckResStatusResult, or null on failure.
            WebRequest request = WebRequest.Create("res_checkResourceStatus", "appRequest", RestSharp.Method.POST);
            request.AddWebParam("userId", userId);
            request.AddWebParam("resourceId", resourceId);
            request.AddWebParam("shipperId", shipperId);
            return Execute<CheckResStatusResult>(request);
        }

        /// <summary>
        /// 资源文件的下载位置
        /// </summary>
        public static List<ResDownVo> DownloadResourceList(string resourceId, string libId, string userId, string orgId)
        {
            WebRequest request = WebRequest.Create("res_downloadResourceList", "appRequest", RestSharp.Method.POST);
            request.AddWebParam("resourceId", resourceId);
            request.AddWebParam("libId", libId);
            request.AddWebParam("userId", userId);
            request.AddWebParam("orgId", orgId);
            // The body is read as raw JSON, and only its "result" array is mapped to ResDownVo. A
            // failed call and a missing "result" both give null, so callers cannot tell them
            // apart.
            JObject result = Execute<JObject>(request);
            return result == null || result["result"] == null ? null : result["result"].ToObject<List<ResDownVo>>();
        }

        /// <summary>
        /// 报告下载成功（下载计数）
        /// </summary>
        public static bool DownloadResourceSucessed(string account, string resId, string userId, string orgId, string orgName, int libId, int count)
        {
            WebRequest request = WebRequest.Create("res_downloadResourceSucessed", "appRequest", RestSharp.Method.POST);
            request.AddWebParam("account", account);
            request.AddWebParam("resourceId", resId);
            request.AddWebParam("userId", userId);
            request.AddWebParam("orgId", orgId);
            request.AddWebParam("orgName", orgName);
            request.AddWebParam("libId", libId);
            request.AddWebParam("count", count);
            // Success means only that the request went through; the response body is not
            // inspected.
            return Execute<JObject>(request) != null;
        }

        /// <summary>
        /// 登记已传到文件服务器的资源，返回资源平台的资源ID
        /// </summary>
        public static string UploadResource(ResourceVo vo, int libId, string userId, string orgId, string gradeLevelId, string subjectId, string phaseId,
            string publisherId, string relativeURL, string deviceType)
        {
            // Field names are mapped to the platform's names: resType becomes formatName,
            // resContentTypeName becomes typeContent, and resContentType becomes typeContentId.
            WebRequest request = WebRequest.Create("res_uploadResource", "appRequest", RestSharp.Method.POST);
            request.AddWebParam("title", vo.title);
            request.AddWebParam("formatName", vo.resType);
            request.AddWebParam("typeContent", vo.resContentTypeName);
            request.AddWebParam("typeContentId", vo.resContentType);
            request.AddWebParam("mediaType", vo.resMediaType);
            request.AddWebParam("chapterId", vo.chapterId);
            request.AddWebParam("chapterName", vo.chapterName);
            request.AddWebParam("libId", libId);
            request.AddWebParam("userId", userId);
            request.AddWebParam("orgId", orgId);
            request.AddWebParam("gradeLevelId", gradeLevelId);
            request.AddWebParam("subjectId", subjectId);
            request.AddWebParam("phaseId", phaseId);
            request.AddWebParam("publisherId", publisherId);
            request.AddWebParam("relativeURL", relativeURL);
            request.AddWebParam("deviceType", deviceType);
            JObject result = Execute<JObject>(request);
            // The "result" token is cast to string; a missing token gives null, the same as a
            // failed request.
            return result == null ? null : (string)result["result"];
        }

        private static ResourceSearchResult Search(string serviceId, int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string contentType)
        {
            // Shared path for the searches that need no extra parameters.
            return Execute<ResourceSearchResult>(CreateSearch(serviceId, pageNo, pageSize, orderBy, keyword, chapterIds, publisherId, gradeLevelId, subjectId, phaseId, mediaType, contentType));
        }

        private static WebRequest CreateSearch(string serviceId, int pageNo, int pageSize, string orderBy, string keyword, string chapterIds,
            string publisherId, string gradeLevelId, string subjectId, string phaseId, string mediaType, string contentType)
        {
            // Builds a search request without sending it, so callers can add parameters before
            // Execute. _APP_P_NO and _APP_P_ROW_SIZE carry the page number and page size exactly
            // as given, with no checks.
            WebRequest request = WebRequest.Create(serviceId, "appRequest", RestSharp.Method.POST);
            request.AddWebParam("_APP_P_NO", pageNo);
            request.AddWebParam("_APP_P_ROW_SIZE", pageSize);
            request.AddWebParam("orderBy", orderBy);
            request.AddWebParam("keyword", keyword);
            request.AddWebParam("chapterIds", chapterIds);
            request.AddWebParam("publisherId", publisherId);
            request.AddWebParam("gradeLevelId", gradeLevelId);
            request.AddWebParam("subjectId", subjectId);
            request.AddWebParam("phaseId", phaseId);
            // "-1"（全部）与空串都表示不按媒体类型筛选
            request.AddWebParam("mediaType", mediaType == "-1" ? "" : mediaType);
            request.AddWebParam("contentType", contentType);
            return request;
        }

        private static T Execute<T>(WebRequest request) where T : class
        {
            // The WebClient is resolved from the Unity container on every call, so it follows
            // whatever lifetime the container registers for it.
            WebClient client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
            WebResponse<T> response = client.Execute<T>(request);
            // Only AccessSccuessed is checked. On failure the entity is dropped and null is
            // returned, which is how every caller here sees failure.
            return response.AccessSccuessed ? response.Entity : null;
        }
    }
}
