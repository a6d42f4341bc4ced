/*
 * Sends the ids of all books held by CommityService to the application server in one POST and
 * copies each returned SYS_VERSION_ENTITY onto the matching local BookModel's Sever_Version. Data
 * flows from a snapshot of the book list to a quoted id string, through a WebClient from
 * MyApp.ServiceLocator, and back over the response entries. The class keeps no state between
 * calls, and its only effect is on the shared BookModel objects.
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

namespace DorlaTo.ModelService.ServerDataService
{
    /// <summary>
    /// 应用服务器交互类
    /// </summary>
    public class Commidity_SvrManager
    {
        /// <summary>
        /// Only the catch at the end of the refresh writes to this logger.
        /// </summary>
        private ILog _logger = LogManager.GetLogger("Commidity_SvrManager");

        /// <summary>
        /// Refreshes Sever_Version of every known book in one batch request. Any error is logged
        /// and swallowed.
        /// </summary>
        public void UpdateCommidityVersionFromServer()
        {
            {
                {
                    // Any exception aborts the rest of the refresh, such as a book whose commidity
                    // is null or a failed request. Books updated before that point keep their new
                    // version.
                    try
                    {
                        List<BookModel> AllBook = new List<BookModel>();
                        // Works on a snapshot of the service's book list.
                        AllBook.AddRange(CommityService.Instance.BookModelList);
                        if (AllBook != null)
                        {
                            #region 获取所有要更新的pids
                            string pids = "";
                            AllBook.ForEach(item =>
                            {
                                // An ID_ENTITY that is empty but not null is still added, as ''.
                                if (item.commidity.ID_ENTITY != null)
                                {
                                    // Builds a quoted, comma-separated id list; ids 7 and 9 give
                                    // "'7','9'". Books without ID_ENTITY are skipped.
                                    pids += string.Format("'{0}',", item.commidity.ID_ENTITY);
                                }
                            });
                            // No ids means no request is sent.
                            if (pids != "")
                            {
                                //去掉最后的，号
                                pids = pids.Remove(pids.Length - 1);
                                // The client is taken from the service locator on every call
                                // rather than kept in a field.
                                WebClient client = MyApp.ServiceLocator.GetInstance<WebClient>();
                                //创建请求
                                WebRequest comiRequest = WebRequest.Create("sh_GetCommidityBookList", "appRequest", Method.POST);
                                //设置请求参数
                                comiRequest.AddWebParam("_APP_BOOK_IDS", pids);
                                //获取设置响应
                                WebResponse<List<commitySvr>> comiResp = client.Execute<List<commitySvr>>(comiRequest);
                                // When AccessSccuessed is false, the response is ignored, nothing
                                // is logged and every Sever_Version stays as it was.
                                if (comiResp.AccessSccuessed)
                                {
                                    //获取响应的对象
                                    List<commitySvr> comsvrlist = comiResp.Entity;
                                    if (comsvrlist != null && comsvrlist.Count>0)
                                    {
                                        // A server entry whose ID_ENTITY matches no local book
                                        // changes nothing. Local books the server does not return
                                        // keep their previous Sever_Version.
                                        comsvrlist.ForEach(comsvritem =>
                                        {
                                            // Several local books may share one entity id, and
                                            // each of them gets the server version.
                                            var bookCountRet = AllBook.Where(book=>book.commidity.ID_ENTITY==comsvritem.ID_ENTITY);
                                            foreach (var book in bookCountRet)
                                            {
                                                book.Sever_Version = comsvritem.SYS_VERSION_ENTITY;
                                            }
                                        });
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the message is logged, not the exception's stack trace.
                        _logger.Error(e.Message);
                    }
                }
            }


        }

    }
}
