/*
 * Handles multimedia-book commodities for the shared commodity action base. It keeps these books
 * in the singleton queue's MbookModelList and mirrors each book's extra commidity_book record
 * through a DAO whose record shares the commodity id. Import from an unpacked folder runs in a
 * fixed order: fetch server data, place or decrypt the files, write the database, then add the
 * book to the queue. Deletion runs the base deletion first, then removes the extra record,
 * resources and bookmarks. Opening checks the app network state, shows a loading dialog, and lets
 * a thread-pool callback close it on the dialog's UI thread.
 */
using Microsoft.Practices.Unity;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Common.Controls;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.ResAction;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DorlaTo.BookPack.Do;
using System.Net.NetworkInformation;
using log4net;
using System.Runtime.InteropServices;
using System.Threading;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using DorlaTo.ICore.Dao;

namespace DorlaTo.ModelService.BaseAction
{
    public class MbookAction : CommidityAction
    {
        private ILog _logger = LogManager.GetLogger("MbookAction");
        /// <summary>
        /// Instance state used by check: the Ping object is reused across calls, and res keeps the
        /// last reply.
        /// </summary>
        Ping ping = new Ping();
        private PingReply res;
        /// <summary>
        /// Created and shown on the UI thread in OpenCommidity, then closed from a pool thread only
        /// through Invoke.
        /// </summary>
        private OpenBookDlg _loading;


        /// <summary>
        /// WinINet call that reports whether the system has a connection; both arguments are passed
        /// as 0.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);

        public override void DeleteFromQueue(BookModel model)
        {
            MultimediaBookModel mbook = model as MultimediaBookModel;
            DorlaTo.ModelService.CommidityQueueImp.CommidityQueue.Instance.MbookModelList.Remove(mbook);
        }

        /// <summary>
        /// Base rows go first; the extra book record is found by the same commodity id and deleted
        /// only when the lookup returns non-null, then resources and bookmarks keyed by that id are
        /// cleaned.
        /// </summary>
        public override void DeleteFromDB(BookModel model)
        {
            base.DeleteFromDB(model);

            var file_content_code = FindCommidityEx(model.commidity.id) as commidity_book;

            if (file_content_code != null)
            {
                CommidityBookDao.DeleteCommidityBook(file_content_code);
            }

            new ResourceAction().CleanResource(model.commidity.id);

            new BookmarkAction().CleanBookmark(model.commidity.id);
        }

        public override void DeleteReleativeCommidity(BookModel model)
        {
            DeleteReleativeMemory(model);
        }

        public override void DeleteReleativeMemory(BookModel model)
        {
           
        }

        #region 判断是否连接网络

           /// <summary>
           /// 判断是否链接
           /// </summary>
           /// <returns></returns>
           public static bool IsConnectInternet() 
           {
               // True means WinINet reports some connection, which does not by itself show that a
               // remote host is reachable.
               return InternetGetConnectedState(0, 0);
           }

           /// <summary>
           /// 判断是否ping通
           /// </summary>
           /// <param name="url"></param>
           /// <returns></returns>
           public bool check(string url)
           {
               // Any exception from Ping.Send, such as an unresolvable or null host, is caught, so
               // false covers both an unreachable host and bad input.
               try
               {
                   res = ping.Send(url);
                   if (res.Status==IPStatus.Success)
                   {
                       return true;
                   }
                   else
                   {
                       return false;
                   }
               }
               catch
               {
                   return false;
               }

           }

        #endregion

        public override void OpenCommidity(BookModel model)
        {
            try
            {
                //判断网络连接
                IsConnectInternet();

                 // The decision rests on the app-wide network context; any state other than
                 // ConnectedInternet shows the warning and returns before the loading dialog
                 // exists.
                 if (DorlaTo.Platform.Core.App.MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.ConnectedInternet)
                {
                    using (MessageBoxDlg msg = new MessageBoxDlg())
                    {
                        msg.InitialData("打开失败!,请检查网络", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Warning);
                        msg.ShowDialog();
                        // Returning inside the using block still disposes the dialog.
                        return;
                    }
                }

                // Shown modelessly so the UI thread is not blocked while VailUserInfo runs on a
                // pool thread.
                _loading = new OpenBookDlg("正在加载");
                _loading.StartPosition = FormStartPosition.CenterScreen;
                _loading.Show();
                ThreadPool.QueueUserWorkItem(VailUserInfo);
            }
            catch (Exception ex)
            {
                 
                // A failure anywhere in the check or dialog setup shows the same network warning.
                using (MessageBoxDlg msg = new MessageBoxDlg())
                {
                    msg.InitialData("打开失败!,请检查网络", "", MessageBoxButtons.OK, MessageBoxDlgIcon.Warning);
                    msg.ShowDialog();
                }
            }

        }
        private void VailUserInfo(Object obj)
        {
            try
            {
                // Pool threads may not touch controls, so Close is marshalled through Invoke;
                // exceptions such as a disposed dialog are swallowed by the catch.
                _loading.Invoke(new MethodInvoker(() =>
                {
                    if (_loading != null)
                    {
                        _loading.Close();
                    }
                }));
            }    
            catch(Exception e)
            {
                
            }
        }

        private void NavtoPage()
        {
            // Called off the UI thread, the method re-invokes itself on the dialog's thread; there
            // it resolves the main view service through the Unity container and clicks the module
            // key.
            if (_loading .InvokeRequired)
            {
                NavtoPageDelegate d = new NavtoPageDelegate(NavtoPage);
                _loading .Invoke(d, null);
                return;
            }
            var res = @"moduleMbPack";
            var mainViewService = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();
            mainViewService.PerformClick(res);
        }

        public override void ImportData(BookModel model)
        {
            var m = model as MultimediaBookModel;

            // The parent is looked up by relation_com_id; Father is set only when that entry is a
            // TeachMatlModel, which also excludes a null result.
            var teach_matl = DorlaTo.ModelService.CommidityQueueImp.CommidityQueue.Instance.FindCommityByid(model.commidity.relation_com_id);

            if(teach_matl!=null && teach_matl is TeachMatlModel)
            {
                m.Father = teach_matl as TeachMatlModel;
            }

            DorlaTo.ModelService.CommidityQueueImp.CommidityQueue.Instance.MbookModelList.Add(m);
        }

        public override bool ShouldShow()
        {
            return true;
        }

        /// <summary>
        /// Looks up the book record whose id equals the commodity id; DeleteFromDB treats a null
        /// result as not found.
        /// </summary>
        public override object FindCommidityEx(string id)
        {
            commidity_book exc_code;
            CommidityBookDao.TryGetCommidityBook(r => r.id == id, out exc_code);
            return exc_code;
        }

        public override bool CanOpenCommity(BookModel model)
        {
            // Opening is allowed only while the book is not being re-downloaded.
            return !(model as MultimediaBookModel).ReDownLoading;
        }

        public override void AddDB(BookModel model)
        {
            base.AddDB(model);
            var m = model as MultimediaBookModel;
            // The DAO property builds a new DAO on each read, so one instance is kept for the
            // delete and the add.
            var dao = CommidityBookDao;

            // The book record is deleted before it is added, so an existing record for the same
            // book is cleared first.
            dao.DeleteCommidityBook(m.commidity_book);
            dao.AddCommidityBook(m.commidity_book);
        }

        public override void UpdateDB(BookModel model)
        {
            base.UpdateDB(model);
            var m = (MultimediaBookModel)model;
            CommidityBookDao.UpdateCommidityBook(m.commidity_book); 
        }

        public override void SetCurrentCommidity(CurrentCommidity currentCommidity, BookModel model)
        {
            var m = model as MultimediaBookModel;
            currentCommidity.MultimediaBookModel = m;
            // The parent teaching material set in ImportData becomes current with the book, and
            // the teaching-assistant slot is cleared.
            currentCommidity.TeachMatlModel = m.Father;
            currentCommidity.TeachAssModel = null;
        }

        /// <summary>
        /// 新建多媒体书模型：书籍信息与新商品同id
        /// </summary>
        public override BookModel CreateInstance(string com_name)
        {
            MultimediaBookModel book = new MultimediaBookModel();
            book.commidity_book = new commidity_book();
            book.commidity = CreateCommidity(com_name, book);
            // The book record copies the commodity's id and platform id, which is what
            // FindCommidityEx and DeleteFromDB later match on.
            book.commidity_book.id = book.commidity.id;
            book.commidity_book.platform_id = book.commidity.platform_id;
            book.commidity_book.title = com_name;
            return book;
        }

        public override void ImportFromPath(PubRVariant rVariant)
        {
            GetSvrCommidity(rVariant.BookModel);

            // Content type 1120 takes the file-moving path; every other type goes through resource
            // decryption.
            if (rVariant.BookModel.commidity.content_type == 1120)
            {

                // if d:/uuid/commidity_id/v1/
                var path = rVariant.BookModel.GetResurceCommidityIDDir();

                //move thumbs dir to d/uuid/commidity_id/v1/
                foreach (var dir_name in new string[] { @"thumbs" })
                {
                    // Paths are joined with a backslash: a temp dir T gives T\thumbs, moved to
                    // <resource dir>\thumbs only if it exists, whereas cover.png and chapter.xml
                    // are moved without an existence check.
                    var from_path = rVariant.TempUserPackingDir + @"\" + dir_name;
                    var to_path = path + @"\" + dir_name;

                    if (Directory.Exists(from_path))
                    {
                        FileHelper.MovePath_copy_delete(from_path, to_path);
                    }
                }

                //move cover.png
                FileHelper.MoveFile(Path.Combine(rVariant.TempUserPackingDir, "cover.png"), path + @"\" + "cover.png");

                //move chapter.xml
                FileHelper.MoveFile(Path.Combine(rVariant.TempUserPackingDir, @"database\chapter.xml"), path + @"\" + "chapter.xml");


            }
            else
            {
                CommidityDecrypt crypt = new CommidityDecrypt();
                crypt.DecryptExcresourceEntity(rVariant.BookModel, true);
            }

            // The database write and the queue add come only after the files are placed or
            // decrypted.
            AddDB(rVariant.BookModel);

            ImportData(rVariant.BookModel);
        }

        private void ReadRes(PubRVariant rVariant)
        {
            ResourceAction ra = new ResourceAction();
            // Hands the unpacked temp folder to ResourceAction, which imports the resource pack
            // for this book.
            ra.ImportResourcePackFile(rVariant.BookModel, rVariant.TempUserPackingDir);
        }

        private ICommidityBookDao CommidityBookDao
        {
            // Each read asks the facade's DAO layer for a new commodity-book DAO.
            get {return MyApp.Facade.DaoLayer().CreateCommidityBookDao();}
        }

        #region 
        /// <summary>
        /// Matches NavtoPage's signature so that it can be passed to Invoke.
        /// </summary>
        private delegate void NavtoPageDelegate();

        #endregion
    }
}
