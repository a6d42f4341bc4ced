/*
 * Keeps the user's local commodities (books, teaching materials, multimedia books, extra
 * resources, teaching aids, projects) in step with the database and the file system, and tells
 * listeners through four events. The lists themselves live in the CommidityQueue singleton; each
 * operation picks a CommidityAction from ActionFactory by com_type and calls it to store, delete,
 * open or import a model. Opening or creating a model fills the shared currentCommidity and then
 * copies it into GlobalVariant. Imports run under one static lock because ImportFromFile,
 * ReadCommidity, ReadCommidityEx and MoveFiles pass data through the rVariant field, which each
 * import replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.Unity;
using DorlaTo.BookPack;
using DorlaTo.BookPack.Dao;
using DorlaTo.BookPack.Do;
using DorlaTo.BookPack.Interface;
using DorlaTo.BookPack.Service;
using DorlaTo.Common;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.ICore;
using DorlaTo.ICore.Bus;
using DorlaTo.ICore.IBookPack;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.ModelService.ServerDataService;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using log4net;
using System.Reflection;
using System.IO;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Crypto;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;

namespace DorlaTo.ModelService.Service
{
    public class CommityService:DorlaTo.ModelService.ICommityService, IDisposable
    {
        /// <summary>
        /// Backing field for Altered; OpenCommity and CreatNewMultimediaBook reset it to false, and
        /// callers set it through the property.
        /// </summary>
        private bool _altered;

        /// <summary>
        /// The one CurrentCommidity object that the actions fill through SetCurrentCommidity and
        /// that SetGlobalCurrentBook reads; the setter can swap it for another object.
        /// </summary>
        private DorlaTo.Model.CommidityModel.CurrentCommidity currentCommidity;
        private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lazily creates the single service under _objLocked, so two threads asking at once still
        /// get the same object; the constructor also initialises CommidityQueue.
        /// </summary>
        public static DorlaTo.ModelService.ICommityService Instance
        {
            get
            {
                lock (_objLocked)
                {
                    if (_Instance == null)
                    {
                        _Instance = new CommityService();
                    }
                    return _Instance;
                }
            }
        }

        /// <summary>
        /// Drops only the cached reference, so the next Instance call builds a new service and runs
        /// CommidityQueue.Instance.Init1 again; it neither disposes the queue nor unsubscribes from
        /// the bus.
        /// </summary>
        public static void DiposeInstance()
        {
            _Instance = null;
        }

        public bool Altered { 
            get { return _altered; }
            set { _altered = value;}
        }
        /// <summary>
        /// Import state handed from ImportFromFile to ReadCommidity, ReadCommidityEx and MoveFiles;
        /// ImportFromFile replaces it with the object returned by each import.
        /// </summary>
        private PubRVariant rVariant = new PubRVariant();

        /// <summary>
        /// Private, so instances come only through Instance; the queue is initialised before any
        /// list property reads from it.
        /// </summary>
        private CommityService()
        {
            CommidityQueue.Instance.Init1();
            currentCommidity = new DorlaTo.Model.CommidityModel.CurrentCommidity();
        }

        /// <summary>
        /// Subscribes to the given bus; Dispose removes the handler from
        /// MyApp.Facade.BusLayer().TeachBus, so removal matches only when that is the same bus
        /// object.
        /// </summary>
        public void SetTeachProjectAction(ITeachBus teachBus)
        {
            teachBus.ProjectAction += new Action<ProjectModel, ProjectActionType>(TeachBus_ProjectAction);
        }
        /// <summary>
        /// 安装或升级 教学资源或者教学辅助资源
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void TeachBus_ProjectAction(ProjectModel arg1, ProjectActionType arg2)
        {
            // Only ProjectActionType.AddNew is handled; other action types are ignored.
            if (arg2==ProjectActionType.AddNew)
            {
                ActionFactory.CreateCommidityAction(arg1.com_type).ImportData(arg1);
                if (AddCommityHandler !=null)
                {
                    AddCommityHandler(this, new CommityEventArgs(arg1));   
                }
            }
        }



        public DorlaTo.Model.CommidityModel.CurrentCommidity CurrentCommidity
        {
            get
            {
                return currentCommidity;
            }
            set
            {
                currentCommidity = value;
            }
        }
        /// <summary>
        /// This property and the five below return the queue's own lists, not copies, so changes
        /// made through them show up for every reader.
        /// </summary>
        public List<BookModel> BookModelList
        {
            get
            {
                return CommidityQueue.Instance.BookModelList;
            }
        }
        public List<TeachMatlModel> TeachMatlModelList
        {
            get
            {
                return CommidityQueue.Instance.TeachMatlModelList;
            }
        }
        public List<MultimediaBookModel> MbookModelList
        {
            get
            {
                return CommidityQueue.Instance.MbookModelList;
            }
        }
        public List<ExcResourceModel> ExcResourceModelList
        {
            get
            {
                return CommidityQueue.Instance.ExcResourceModelList;
            }
        }
        public List<TeachAssModel> TeachAssModelList
        {
            get
            {
                return CommidityQueue.Instance.TeachAssModelList;
            }
        }
        public List<ProjectModel> ProjectModelList
        {
            get
            {
                return CommidityQueue.Instance.ProjectModelList;
            }
        }
        /// <summary>
        /// Always returns false for any id.
        /// </summary>
        public bool IsNeedSaveMultimediaBook(string commityId)
        {
            return false;
        }

        /// <summary>
        /// Throws if the id is not in the queue; otherwise it sets the save-to-shelf status to 0,
        /// writes the model back to the database and raises AddCommityHandler, and it returns true
        /// whenever it does not throw.
        /// </summary>
        public bool SetSave2ShelfSignAndNotify(string commityId)
        {
            BookModel model = FindCommityByid(commityId);
            if (model == null)
            {
                throw new Exception(string.Format("商品 {0} 没有找到", commityId));
            }
            model.commidity.SetDataSave2ShelfStatus(0L);
            ActionFactory.CreateCommidityAction(model.commidity.com_type).UpdateDB(model);
            if (AddCommityHandler != null)
            {
                AddCommityHandler(this, new CommityEventArgs(model));
            }
            return true;
        }

        /// <summary>
        /// 取消保存商品
        /// 
        /// 原来，如果主动取消保存执行退回操作。
        /// 现在这个功能由另外的功能处理，所以，去掉退回功能。
        /// </summary>
        /// <param name="commityId"></param>
        /// <returns></returns>
        public bool CancelSaveCommidityBook(string commityId)
        {
            // An unknown id throws rather than returning false, so the method either returns true
            // or throws.
            BookModel localModel = FindCommityByid(commityId);
            if (localModel == null)
            {
                throw new Exception(String.Format("{0}:商品没有找到",commityId));
            }
            DeletCommity(localModel);
            return true;
        }

        public BookModel FindCommityByid(string id)
        {
            // Returns null rather than throwing when the queue singleton is unavailable.
            if (CommidityQueue.Instance == null)
                return null;
            return CommidityQueue.Instance.FindCommityByid(id);
        }

        public bool DeletCommity(BookModel model)
        {
            // The result is always true; a failure inside DeleteAll surfaces only as an exception.
            bool isSuccessed = true;
            ActionFactory.CreateCommidityAction(model.commidity.com_type).DeleteAll(model);
            if (DeletedCommityHandler != null)
            {
                DeletedCommityHandler(this, new CommityEventArgs(model));
            }
            return isSuccessed;
        }

        /// <summary>
        /// Calls the action's DeleteFalse and then raises UpdateCommityHandler, not
        /// DeletedCommityHandler, so listeners treat it as a change to the model rather than a
        /// removal.
        /// </summary>
        public void DeletCommityFalse(TeachMatlModel model)
        {
            ActionFactory.CreateCommidityAction(model.commidity.com_type).DeleteFalse(model);
            if (UpdateCommityHandler != null)
            {
                UpdateCommityHandler(this, new CommityEventArgs(model));
            }

        }

        public void OpenCommity(BookModel model)
        {
            // Opening starts a new editing session, so the altered flag is cleared first.
            Altered = false;
            CommidityAction commidityAction = ActionFactory.CreateCommidityAction(model.commidity.com_type);
            commidityAction.SetRelationShip(model);
            commidityAction.UpdateLastReadTime(model);
            // SetCurrentCommidity must run before SetGlobalCurrentBook, which copies the filled
            // currentCommidity into GlobalVariant.
            commidityAction.SetCurrentCommidity(currentCommidity, model);
            SetGlobalCurrentBook();
            // The action for this call is chosen by model.com_type, while the steps above use
            // model.commidity.com_type.
            ActionFactory.CreateCommidityAction(model.com_type).OpenCommidity(model);
            if (OpenCommityHandler != null)
            {
                OpenCommityHandler(this, new CommityEventArgs(model));
            }
        }
        public void DeletCommityFromRecentRead(BookModel model)
        {
            // Clearing last_read_time is what takes the model out of the recent-read set; the row
            // is updated, not deleted.
            model.commidity.last_read_time = null;
            ActionFactory.CreateCommidityAction(model.commidity.com_type).UpdateDB(model);
            if (UpdateCommityHandler != null)
            {
                UpdateCommityHandler(this, new CommityEventArgs(model));
            } 
        }

        public void UpdateCommity(BookModel model)
        {
            ActionFactory.CreateCommidityAction(model.commidity.com_type).UpdateDB(model);
        }



        public bool Save(BookModel model, string converFullFileName, string entityFileName,string destFileName,object saveProgress)
        {
            // Loads every resource row whose commidity_id equals this commodity's id, to pack with
            // the model.
            System.Collections.IList rs = DorlaTo.Platform.Core.App.MyApp.Facade.DaoLayer().CreateResourceDao().GetResourcesByCriteria(item => item.commidity_id == model.commidity.id).ToList();
            IBookExport exportService=new ExportService();
            // The export result b is returned, but the database update and shelf notification
            // below run whether or not b is true.
            bool b= exportService.Save(model, rs, converFullFileName, entityFileName, destFileName, saveProgress);//压缩数据
            ActionFactory.CreateCommidityAction(model.commidity.com_type).UpdateDB(model);//压缩完毕以后，修改数据库文件状态，支持浏览器更新
            // Looks the id up in the queue again, so this throws if the model is not in
            // CommidityQueue; it also writes the model a second time with status 0 and raises
            // AddCommityHandler.
            SetSave2ShelfSignAndNotify(model.commidity.id);
            return b;
        }
        /// <summary>
        ///  清除数据库中对应enityfile的商品
        /// </summary>
        /// <returns></returns>
        public DorlaTo.Common.Crypto.SignInfo ClearCommidityAccordEntityFile(string epubFileName)
        {
            // Reads the package signature through the "crypto" ICryptoService registered in the
            // Unity container.
            var cryptoService = DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ICryptoService>("crypto");
            SignInfo signInfo = new SignInfo();
            cryptoService.ReadSignInfo(epubFileName, signInfo);
            //先判断商品是否已经存在。将重复的进行删除操作
            string commityid = DorlaTo.Model.Database.commidity.MakeId(DorlaTo.Common.Global.GlobalVariant.Instance.User.id, signInfo.ResPlatformID);
            var model = ((DorlaTo.ModelService.ICommityService) this).FindCommityByid(commityid);
            if (model!=null)
            {
                ActionFactory.CreateCommidityAction(model.com_type).Delete(model); //这里需要删除，否则下次打开是老的文件
            }
            return signInfo;
        }
        /// <summary>
        /// 导入加密过的商品文件
        /// 现在加密过的商品文件从版本 4.0.0.1392开始，升级之前的是不用解密数据直接就入库。
        /// </summary>
        /// <param name="epubFileName"></param>
        /// <returns></returns>
        public bool ImportFile(string epubFileName,object readProgress)
        {
            // Serialises imports across all instances, because ImportFile and ImportFromFile both
            // delete and re-add rows for the same id.
            lock (ImportLocker)
            {
                _logger.Debug("ImportLocker");
                // Deletes any local commodity with the same id before the new copy is imported.
                ClearCommidityAccordEntityFile(epubFileName);
                IBookImport importService = new ImportService();
                if (importService.ImportFile(epubFileName, readProgress) == false)
                {
                    return false;
                }
                BookModel model = importService.GetCommidity() as  BookModel;
                IList<DorlaTo.Model.ResModel.ResourceBase> rs = importService.GetResources();
                CommidityAction action = ActionFactory.CreateCommidityAction(model.commidity.com_type);
                // A non-null record from CommitySvrManager replaces the commodity read from the
                // package, with its relation id and content settled for the current user.
                DorlaTo.Model.Database.commidity commidity = new CommitySvrManager().GetcommiditySvr(model.commidity.platform_id);
                //如果世界服务器有，就使用世界服务器的商品关系信息
                if (commidity != null)
                {
                    model.commidity = commidity;
                    model.commidity.SettleCommidity_ServerRelId(GlobalVariant.Instance.User.id, model.commidity.platform_id, model.commidity.relation_com_id);
                    model.commidity.SetCommidityContent(GlobalVariant.Instance.User.account, GlobalVariant.Instance.User.id);
                }
                // ImportData runs before AddDB, and the package's resources are written to the
                // local repository only after the commodity row exists.
                action.ImportData(model);
                action.AddDB(model);
                DaoFactory.CreateResourceDao(RepositoryType.Local).AddResources(rs);
                if (AddCommityHandler != null)
                {
                    AddCommityHandler(this, new CommityEventArgs(model));
                }
            }
            return true;
        }

        /// <summary>
        /// 导出书籍
        /// </summary>
        /// <param name="model"></param>
        /// <param name="fileName"></param>
        /// <param name="readProgress"></param>
        public void ExportData(BookModel  model, string fileName, object readProgress)
        {
            // Delegates entirely to the action chosen by the commodity's com_type.
            ActionFactory.CreateCommidityAction(model.commidity.com_type).ExportData(model, fileName, readProgress);
        }
        /// <summary>
        /// 仅用于导入01010101.txt
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="readProgress"></param>
        /// <param name="commidity"></param>
        /// <returns></returns>
        public BookModel ImportFromFile(string fileName, object readProgress, object commidity)
        {
            // Set to true here, so ClearCommidityAccordEntityFile always runs and MoveFiles always
            // copies the package file.
            bool IsGenRelationID = true;
            lock (ImportLocker)
            {
                _logger.Debug("ImportLocker");
                if (IsGenRelationID)
                {
                    ClearCommidityAccordEntityFile(fileName);
                }
                IBookImport importService = new ImportService();
                // A null result, or one that is not a PubRVariant, ends the import with null
                // before anything is read or moved.
                rVariant = importService.ImportFromFile(fileName, readProgress,IsGenRelationID) as PubRVariant;
                if (rVariant == null)
                {
                    return null;
                }
                // ReadCommidity must run first: it creates rVariant.BookModel, which
                // ReadCommidityEx then reads.
                ReadCommidity(commidity);
                ReadCommidityEx();
                //添加一个删除商品的方法，要不没办法修改
                BookModel model = ((DorlaTo.ModelService.ICommityService)this).FindCommityByid(rVariant.BookModel.commidity.id);
                if (model != null)
                {
                    ActionFactory.CreateCommidityAction(model.com_type).Delete(model);
                }
                MoveFiles(IsGenRelationID);
                FileInfo info = new FileInfo(fileName);
                // Size is the byte length of the imported file; HasLocalBook later compares it to
                // the stored file to tell whether a local copy is complete.
                rVariant.BookModel.commidity.size = info.Length;
                rVariant.BookModel.commidity.filename = rVariant.BookModel.commidity.platform_id + ".epub";
                ActionFactory.CreateCommidityAction(rVariant.BookModel.commidity.com_type).ImportFromPath(rVariant);//将book信息整理到commidity中
                // The temporary packing directory is deleted only after ImportFromPath; an
                // exception before this line leaves it in place.
                FileHelper.DeletePath(rVariant.TempUserPackingDir);
                if (AddCommityHandler != null)
                {
                    AddCommityHandler(this, new CommityEventArgs(rVariant.BookModel)); //导入完成后添加
                }
            }
            return rVariant.BookModel;
        }

        /// <summary>
        /// The cryptoed flag only decides whether the package file itself is copied; the unpacked
        /// folders are moved in every case.
        /// </summary>
        private void MoveFiles(bool cryptoed)
        {
            if (cryptoed)
            {
                string dest = rVariant.BookModel.GetCommidityDestFileName();
                // Compares the paths without regard to case so the file is not copied onto itself.
                if (rVariant.EpubFileName.ToLower() != dest.ToLower())
                {
                    FileHelper.CopyFile(rVariant.EpubFileName, dest);
                }
            }
            string commididyResourceDir = rVariant.BookModel.GetResurceCommidityIDDir();
            // Only these four subfolders are moved from the packing area; any other folder there
            // stays and is removed with the temporary directory.
            string[] operSubDirNames = new string[] { "entity", "pages", "thumbs", "file" };
            foreach (var name in operSubDirNames)
            {
                string operSubDir = rVariant.TempUserPackingOpsDirs + "\\" + name;
                string commiditySubDir = commididyResourceDir + "\\" + name;
                if (System.IO.Directory.Exists(operSubDir))
                {
                    FileHelper.MovePath_copy_delete(operSubDir, commiditySubDir);
                }
            }
            FileHelper.MoveFile(rVariant.TempUserPackingCover, commididyResourceDir + "\\cover.png");
            FileHelper.MoveFile(rVariant.TempUserPackingChapter, commididyResourceDir + "\\chapter.xml");
        }

        /// <summary>
        /// Contains uses the list's equality, so the exact model from TeachMatlModelList (or an
        /// equal one) must be passed or this throws.
        /// </summary>
        public MultimediaBookModel CreatNewMultimediaBook(DorlaTo.Model.CommidityModel.TeachMatlModel tmodel)
        {
            if (!CommidityQueue.Instance.TeachMatlModelList.Contains(tmodel)) {
                throw new Exception(string.Format("{0}不存在！", tmodel.commidity.id));
            }
            Altered = false;
            MultimediaBookModel model = ActionFactory.CreateCommidityAction(tmodel.commidity.com_type).CreatMultimediaBook(tmodel);
            // A second action is picked by the new model's com_type, which can differ from the
            // teaching material's type used to create it.
            CommidityAction commidityAction = ActionFactory.CreateCommidityAction(model.commidity.com_type);
            commidityAction.AddDB(model);
            commidityAction.UpdateLastReadTime(model);
            commidityAction.SetCurrentCommidity(currentCommidity, model);
            SetGlobalCurrentBook();
            return model;
        }

        public ExcResourceModel CreatNewExcResource()
        {
            // Builds a new extra-resource model from an empty string; it is stored, marked read
            // and made current the same way as in CreatNewMultimediaBook.
            BookModel model = new ExcresourceAction().CreateInstance(string.Empty);
            CommidityAction commidityAction = ActionFactory.CreateCommidityAction(model.commidity.com_type);
            commidityAction.ImportData(model);
            commidityAction.AddDB(model);
            commidityAction.UpdateLastReadTime(model);
            commidityAction.SetCurrentCommidity(currentCommidity, model);
            SetGlobalCurrentBook();
            // The as cast yields null if the created model is not an ExcResourceModel.
            return model as ExcResourceModel;
        }

        /// <summary>
        /// 如果打开了书籍，设置全局的book和bookattribute
        /// </summary>
        private void SetGlobalCurrentBook()
        {
            // Each branch copies only when its model is set; if both a teaching material and a
            // teaching aid are set, the teaching aid wins because it is written last.
            if (currentCommidity.TeachMatlModel != null)
            {
                GlobalVariant.Instance.BookAttribute = currentCommidity.TeachMatlModel.commidity;
                GlobalVariant.Instance.Book = currentCommidity.TeachMatlModel.commidity_book;
            }
            if (currentCommidity.MultimediaBookModel != null)
            {
                GlobalVariant.Instance.Mbook = currentCommidity.MultimediaBookModel.commidity_book;
                GlobalVariant.Instance.MbookAttribute = currentCommidity.MultimediaBookModel.commidity;
            }
            if (currentCommidity.TeachAssModel != null)
            {
                GlobalVariant.Instance.BookAttribute = currentCommidity.TeachAssModel.commidity;
                GlobalVariant.Instance.Book = currentCommidity.TeachAssModel.commidity_book;
            }
        }


        /// <summary>
        /// Delegates to the action chosen by the model's com_type.
        /// </summary>
        public bool CanOpenCommity(BookModel model)
        {
            return ActionFactory.CreateCommidityAction(model.com_type).CanOpenCommity(model);
        }

        public event EventHandler<CommityEventArgs> AddCommityHandler;

        public event EventHandler<CommityEventArgs> DeletedCommityHandler;

        public event EventHandler<CommityEventArgs> OpenCommityHandler;

        public event EventHandler<CommityEventArgs> UpdateCommityHandler;



        public string HasLocalBook(string platformid)
        {
            string filaPath = null;
            IEnumerable<DorlaTo.Model.Database.commidity> commidities = DorlaTo.Platform.Core.App.MyApp.Facade.DaoLayer().CreateCommidityDao().GetCommiditysByCriteria(item => item.platform_id == platformid);
            string basedir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (DorlaTo.Model.Database.commidity commidity in commidities)
            {
                // Rows with size 0 or less are skipped, so commodities never imported from a file
                // are never reported as local.
                if (commidity.size > 0)
                {
                    string bookFilePath = System.IO.Path.Combine(basedir, "user", commidity.user_platform_id, "book", commidity.platform_id+".epub");
                    if (System.IO.File.Exists(bookFilePath))
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(bookFilePath);
                        long l = fileInfo.Length;
                        if (l ==commidity.size)
                        {
                            filaPath = bookFilePath;
                            break;
                        }
                    }
                }
            }

            // Null means no matching rows, or no row with a file whose length matches.
            return filaPath;      
        }

        public void Dispose()
        {
            // Disposes the shared queue and clears the cached instance, so a later Instance call
            // builds a fresh service and queue.
            CommidityQueue.Instance.Dispose();
            _Instance = null;
            // A new delegate for the same method and target removes the earlier subscription; if
            // none exists, nothing changes.
            MyApp.Facade.BusLayer().TeachBus.ProjectAction -= new Action<ProjectModel, ProjectActionType>(TeachBus_ProjectAction);
        }

        private static object _objLocked = new object();
        private static object ImportLocker = new object();


        public bool ShouldShow(DorlaTo.Model.CommidityModel.BookModel model)
        {
            // Delegates to the action chosen by com_type; the model is used only to pick the
            // action.
            return ActionFactory.CreateCommidityAction(model.com_type).ShouldShow();
        }
        private static DorlaTo.ModelService.ICommityService _Instance = null;
        
        
        /// <summary>
        /// Returns true when the current material's or aid's UserCurrentChapter file does not
        /// exist, and false when it does; a null CurrentMatOrAssModel throws.
        /// </summary>
        public bool UseWhichReader()
        {
            bool flag = true;
            if (!System.IO.File.Exists(currentCommidity.CurrentMatOrAssModel.UserCurrentChapter))
            {
                flag =  true;
            }else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 读取commidity
        /// </summary>
        private void ReadCommidity(object commidityimport)
        {
            // Uses the passed object when it is a commidity, and otherwise reads the commodity XML
            // from the temporary packing folder.
            try
            {
                string commidityfile = rVariant.TempUserCommidity;
                DorlaTo.Model.Database.commidity commidity = null;
                if (commidityimport != null)
                {
                    commidity = commidityimport as DorlaTo.Model.Database.commidity;
                }
                DorlaTo.Model.Database.commidity commidityTemp = new DorlaTo.Model.Database.commidity();
                if (commidity == null)
                    new CommidityXml().FromXml(commidityfile, commidityTemp);
                else
                {
                    commidityTemp = commidity;
                }
                //处理新商品的关系商品信息
                commidityTemp.SettleCommidity_ServerRelId(GlobalVariant.Instance.User.id, commidityTemp.platform_id, commidityTemp.relation_com_id);
                //绑定数据库对象的公共信息
                rVariant.BookModel = DorlaTo.Model.CommidityModel.CommidityModelFactory.CreateCommidityModel(commidityTemp.com_type);
                rVariant.BookModel.commidity = commidityTemp;
                rVariant.BookModel.commidity.SetCommidityContent(GlobalVariant.Instance.User.account,GlobalVariant.Instance.User.id);
                // Prepares the commodity's resource folders before MoveFiles moves content into
                // them.
                ActionFactory.CreateCommidityAction(rVariant.BookModel.com_type).CreateOrClearPath(rVariant.BookModel);
            }
            catch (System.Exception ex)
            {
                // Logs at Info and rethrows, so ImportFromFile stops with the lock released and
                // the temporary folder left as it is.
                _logger.Info("ReadCommidity失败", ex);
                throw ex;
            }
        }
 
        private void ReadCommidityEx()
        {
            try
            {
                // Reads the type-specific data from the book file in the packing folder, using a
                // reader picked by the already-read com_type.
                string commidityfile = rVariant.TempUserCommidity_book;
                DorlaTo.Model.Database.commidity commidity = rVariant.BookModel.commidity;
                IReadCommidityEx readcommidityEx = DorlaTo.BookPack.Factory.Factory.Instance.CreateReadCommidityEx(commidity.com_type);
                rVariant.BookModel.CommidityEx = readcommidityEx.ReadCommidityEx(commidityfile, commidity);
            }
            catch (System.Exception ex)
            {
                _logger.Info("ReadCommidityEx 失败", ex);
                throw ex;
            }
        }

    }
}
