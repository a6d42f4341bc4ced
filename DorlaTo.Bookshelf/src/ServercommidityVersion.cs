/*
 * Looks up, on a background thread, the server-side version of each book in the shared book list
 * and stores it on that book's model. GetServercommidityVersion starts the worker and subscribes
 * to the shell-loaded event. When the shell loads, the handler requests cancellation if the worker
 * is still busy, then unsubscribes itself. The worker copies the list first and sends one POST
 * request per book with a non-null entity ID. Exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorlaTo.Bookshelf
{
    using log4net;
    using Microsoft.Practices.Unity;
    using System.ComponentModel;
    using DorlaTo.ModelService.Service;
    using DorlaTo.Model.CommidityModel;
    using DorlaTo.Platform.Core.App;
    using DorlaTo.Model.ServerModel;
    public class ServercommidityVersion
    {
        /// <summary>
        /// Created anew on each GetServercommidityVersion call; the shell-loaded handler reads it
        /// to decide whether to request cancellation.
        /// </summary>
        private BackgroundWorker BackgroundWorker;
        public void GetServercommidityVersion()
        {
            // WorkerSupportsCancellation must be true, or CancelAsync in the shell-loaded handler
            // throws InvalidOperationException.
            BackgroundWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            BackgroundWorker.DoWork += BackgroundWorker_DoWork;
            BackgroundWorker.RunWorkerAsync();
            MyApp.Instance.ShellLoadedEvent += Instance_ShellLoadedEvent;

        }

        void Instance_ShellLoadedEvent()
        {
            try
            {
                if (BackgroundWorker != null && BackgroundWorker.IsBusy)
                {
                    BackgroundWorker.CancelAsync();
                }
                // Detaching here means the event stops holding a reference to this object after
                // the first shell load.
                MyApp.Instance.ShellLoadedEvent -= Instance_ShellLoadedEvent; ;
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("释放资源失败！-{0}", ex);
            }
        }
        void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                List<BookModel> _Porgm = new List<BookModel>();
                // Copies the entries into a local list, so the loop runs over a snapshot rather
                // than the shared service list.
                _Porgm.AddRange(CommityService.Instance.BookModelList);
                if (_Porgm != null)
                {
                    WebClient client = null;
                    // One WebClient, resolved from the Unity container, is reused for every book's
                    // request.
                    client = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<WebClient>();
                    _Porgm.ForEach(item =>
                    {
                        if (item.commidity.ID_ENTITY != null)
                        {

                            // The ID is wrapped in single quotes; for example, ID 42 is sent as
                            // '42' in _APP_BOOK_IDS.
                            string sK_ID = string.Format("'{0}'", item.commidity.ID_ENTITY);
                            WebRequest webRequest = WebRequest.Create("sh_GetCommidityBookList", "appRequest", RestSharp.Method.POST);
                            webRequest.AddWebParam("_APP_BOOK_IDS", sK_ID);

                            WebResponse<List<commitySvr>> response = client.Execute<List<commitySvr>>(webRequest);
                            // If the call fails or returns no rows, Sever_Version keeps its
                            // previous value.
                            if (response.AccessSccuessed)
                            {
                                List<commitySvr> commitylist = response.Entity;
                                if (commitylist != null && commitylist.Count > 0)
                                {
                                    // Only the first returned record is used.
                                    commitySvr commity = commitylist.First();
                                    item.Sever_Version = commity.SYS_VERSION_ENTITY;
                                }
                            }


                        }
                    });

                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole loop, so books not yet reached keep their previous
                // version.
                _logger.Debug(ex);
            }
        }
        private readonly ILog _logger = LogManager.GetLogger("ProjectModelAction");
    }
}
