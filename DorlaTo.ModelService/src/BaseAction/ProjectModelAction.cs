/*
 * Handles course-project items (ProjectModel) within the commodity framework: the in-memory queue,
 * database rows, opening, and packaged export and import. Export writes commidity.xml,
 * commidity_book.xml, projectdb.xml and projectdbVersion.xml into a "database" folder under the
 * item's resource directory. projectdb.xml holds an XML-serialized DbDatasSerializer of fills,
 * flow nodes, pages, resources and object properties. That directory is then packed to a temp file
 * and encrypted into the target file. Import checks the version file, deserializes projectdb.xml,
 * gives the rows new ids, moves resource files into the user's resource folder, saves everything
 * through the repository and then queues the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.BookPack.Dao;
using System.Xml.Linq;
using DorlaTo.Model.Database;
using System.IO;
using DorlaTo.BookPack.Do;
using DorlaTo.BookPack.Service;
using DorlaTo.BookPack.Service.CustmBuild;
using Ionic.Zip;
using DorlaTo.ICore;
using DorlaTo.BookPack.Service.Crypt;
using DorlaTo.Platform.Core.Service;
using System.Windows.Forms;
using DorlaTo.ModelService.TeachAction;
using DorlaTo.ModelService.TeachAction.DaoAction;
using DorlaTo.DataAccess.AdoDotNet;

namespace DorlaTo.ModelService.BaseAction
{
    /// <summary>
    /// 课件的行为
    /// </summary>
    public class ProjectModelAction : CommidityAction
    {
        #region 删除相关的

        /// <summary>
        /// Only takes the model out of the singleton queue's project list; its database rows are
        /// left to DeleteFromDB.
        /// </summary>
        public override void DeleteFromQueue(BookModel model)
        {
            CommidityQueueImp.CommidityQueue.Instance.ProjectModelList.Remove(model as ProjectModel);
        }

        public override void DeleteFromDB(BookModel model)
        {
            // Finds the teach_project by the commidity id, which works because CreateInstance
            // gives the project the same id as its commidity; when no project matches, nothing is
            // deleted.
            teach_project prj = FindCommidityEx(model.commidity.id) as teach_project;
            if (prj != null)
            {

                MyApp.Facade.DaoLayer().CreateTeachProjectDao().DeleteProject(prj.id);
            }
        }


        //删除课件数据
        private void DeletProjectRes(ProjectModel model)
        {

            //删除所有的关联的资源
            TeachAction.DaoAction.FlowNodeDao flownodeDao = new FlowNodeDao();
            // Loads the project's flow nodes so that each node's object rows and pages can be
            // deleted before the node rows themselves are removed by project id.
            var nodemodels = flownodeDao.Load(model);
            FillDao fillDao = new FillDao();
            PageDao pageDao = new PageDao();
            ObjectBaseDao objbaseDao = new ObjectBaseDao();
            foreach (NodeModel item in nodemodels)
            {
                objbaseDao.DeletByNode(item.Teach_flow_node);
                pageDao.DeletByNode(item.Teach_flow_node);
            }
            flownodeDao.DeleByProject(model.commidity.id);
            // The default page fill is referenced by the project row, so it is deleted last by the
            // id stored there.
            fillDao.DeletById(model.Teach_project.def_page_fill_id);
        }
        #endregion

        public override void ImportData(BookModel model)
        {
            ProjectModel prjmodel = model as ProjectModel;
            // Adds the model only when no queued project has the same commidity id, so importing
            // twice does not duplicate the entry; nothing is written to the database here.
            if (CommidityQueueImp.CommidityQueue.Instance.ProjectModelList.Where(item => item.commidity.id == model.commidity.id).Count() == 0)
            {
                CommidityQueueImp.CommidityQueue.Instance.ProjectModelList.Add(prjmodel);
            }
        }

        public override void DeleteReleativeCommidity(BookModel model)
        {
            //无所谓
        }

        public override void DeleteReleativeMemory(BookModel model)
        {
            //无所谓
        }

        public override bool ShouldShow()
        {
            // Project items always answer false here.
            return false;
        }

        public override void OpenCommidity(BookModel model)
        {
            MyApp.Facade.BusLayer().TeachBus.OpenProject(model.commidity.id);
        }
        public override object FindCommidityEx(string id)
        {
            teach_project prj;
            // Whatever TryGetProject leaves in prj is returned, so callers must handle a missing
            // project as whatever that out value is.
            MyApp.Facade.DaoLayer().CreateTeachProjectDao().TryGetProject(p => p.id == id,out prj);
            return prj;
        }
        public override bool CanOpenCommity(BookModel model)
        {
            // Opening is refused while the model is being downloaded again.
            return !model.ReDownLoading;
        }

        public override void AddDB(BookModel model)
        {
            // The base class writes the shared record first, then the project row is added.
            base.AddDB(model);
            ProjectModel prjmodel = model as ProjectModel;
            MyApp.Facade.DaoLayer().CreateTeachProjectDao().AddProject(prjmodel.Teach_project);
        }

        public override void UpdateDB(BookModel model)
        {
            // Same order as AddDB: base record first, then the project row.
            base.UpdateDB(model);
            ProjectModel prjmodel = model as ProjectModel;
            MyApp.Facade.DaoLayer().CreateTeachProjectDao().UpdateProject(prjmodel.Teach_project);
            
        }

        public override void SetCurrentCommidity(CurrentCommidity com, BookModel model)
        {
        }

        public override BookModel CreateInstance(string com_name)
        {
            ProjectModel prjmodel = new ProjectModel();
            prjmodel.commidity = new commidity();
            // The teach_project receives the commidity's id below, which the lookups in
            // DeleteFromDB and FindCommidityEx depend on.
            prjmodel.commidity = CreateCommidity(com_name, prjmodel);
            prjmodel.Teach_project = new teach_project();
            prjmodel.Teach_project.id = prjmodel.commidity.id;
            return prjmodel;
        }

        #region 导出数据

        public void Save(DbDatasSerializer projectModel)
        {
            DbDatasSerializerRepository repository = new DbDatasSerializerRepository();
            // Stamps the modification time in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss)
            // before the repository saves the project.
            projectModel.commidity.modified_time = DateTime.Now.ToString("s");
            repository.SaveProject(projectModel);
        }

        public DbDatasSerializer Open(string prjID)
        {
            DbDatasSerializerRepository repository = new DbDatasSerializerRepository();
            DbDatasSerializer dbdataser = repository.OpenProject(prjID);
            return dbdataser;
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="bmodel"></param>
        /// <param name="fileName"></param>
        /// <param name="readProgress"></param>
        public override void ExportData(BookModel bmodel, string fileName, object readProgress)
        {
            // All export output goes under the item's resource directory; the old database folder
            // is removed first so files from an earlier export are not packed again, and any
            // delete failure is ignored.
            string prjid = bmodel.GetResurceCommidityIDDir();
            string rootpath = prjid + "\\database";
            string projectPath = string.Empty;
            try
            {
                if (Directory.Exists(rootpath))
                    Directory.Delete(rootpath, true);
            }
            catch { }

            projectPath = rootpath + "\\projectdb.xml";

            Directory.CreateDirectory(rootpath);

            ProjectModel model = bmodel as ProjectModel;


            PubRVariant prbManager = new PubRVariant();
            CommidityXml commidityXml = new CommidityXml();
            // commidity.xml and commidity_book.xml are written before GetProjectSer runs; if a
            // resource file is missing it throws, and these two files remain in the folder.
            commidityXml.ToXml(model.commidity, rootpath + "\\commidity.xml");

            new BuildProjectEx().BuildCommidityEx(model, rootpath + "\\commidity_book.xml");
            DbDatasSerializer projectModelSerlizer = GetProjectSer(model);
            projectPath = rootpath + "\\projectdb.xml";
            // Serialization failures are logged through DumpException and then rethrown to the
            // caller.
            try
            {
                //创建序列化对象
                XmlSerializer ser = new XmlSerializer(typeof(DbDatasSerializer));

                //创建文件对象
                FileStream ftStream = new FileStream(projectPath, FileMode.Create);

                //序列化
                ser.Serialize(ftStream, projectModelSerlizer);
                ftStream.Close();
            }
            catch (Exception ex)
            {
                DumpException(ex);
                throw ex;
            }

            #region 添加database版本到xml
            // The version sits in its own small file so ImportFromPath can reject a package before
            // deserializing the full projectdb.xml.
            XElement element = new XElement("ProjectVersion", projectModelSerlizer.ProjectVersion);
            projectPath = rootpath + "\\projectdbVersion.xml";
            element.Save(projectPath);
            #endregion

            EPubDiscripFileBuilder builder = new EPubDiscripFileBuilder(); 
            string temppath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "ubook");
            if(!Directory.Exists(temppath))
                Directory.CreateDirectory(temppath);
            string tmpfilename = string.Format("{0}\\{1}{2}", temppath, Guid.NewGuid().ToString(), ".tmp");
            // Packs the whole resource directory, including the database folder just written,
            // passing readProgress through for progress reporting.
            builder.BuildPath(bmodel.GetResurceCommidityIDDir(), tmpfilename, readProgress);
            new EncryptService().Excute(tmpfilename, fileName,bmodel);

            //删除文件
            try
            {
                // The database folder is only needed for packing, so it is removed afterwards;
                // errors are ignored.
                Directory.Delete(rootpath, true);
            }
            catch (Exception ){ }
        }


        /// <summary>
        /// Logs the outer exception and, if present, its direct inner exception; deeper inner
        /// exceptions are not written.
        /// </summary>
        public void DumpException(Exception ex)
        {
            _logger.Error("--------- Outer Exception Data ---------");

            WriteExceptionInfo(ex);
            ex = ex.InnerException;

            if (ex != null)
            {
                _logger.Error("--------- Inner Exception Data ---------");

                WriteExceptionInfo(ex);
                ex = ex.InnerException;
            }
        }

        public void  WriteExceptionInfo(Exception ex)
        {
            // Each field goes out as its own error-level log line.
            _logger.ErrorFormat("Message: {0}", ex.Message);
            _logger.ErrorFormat("Exception Type: {0}", ex.GetType().FullName);
            _logger.ErrorFormat("Source: {0}", ex.Source);
            _logger.ErrorFormat("StrackTrace: {0}", ex.StackTrace);
            _logger.ErrorFormat("TargetSite: {0}", ex.TargetSite);

   
        }

        /// <summary>
        /// Walks the model tree: default fill, then each flow node, then each node's pages with
        /// their back fills and fill resources, then each page's objects; PIDs are assigned on the
        /// way.
        /// </summary>
        private DbDatasSerializer GetProjectSer(ProjectModel model)
        {

            DbDatasSerializer dbdata = new DbDatasSerializer();
            dbdata.commidity = model.commidity;
            dbdata.teach_project = model.Teach_project;
            // Copies the fill ids onto the referencing rows before adding, so the serialized
            // references match the fill rows.
            dbdata.teach_project.def_page_fill_id = model.DefaultFillModel.Fill.id;
            dbdata.Addfill(model.DefaultFillModel);
            foreach (NodeModel node in model.FlowImpl.NodeList)
            {
                dbdata.Addteach_flow_node(GeneratePID(node));
                foreach (PageModel page in node.PageImpl.PageList)
                {
                    page.Teach_page.back_fill_id = page.FillModel.Fill.id;
                    dbdata.Addteach_page(GeneratePID(page));
                    dbdata.Addfill(page.FillModel);
                    FileExist(page.FillModel.Resource);
                    dbdata.Addresource(page.FillModel.Resource);
                    foreach (TeachObjectBase t in page.Objects)
                    {
                        FileExist(t.ResourceModel);
                        // An object's property row is added only when Addresource returns true for
                        // its resource.
                        if (dbdata.Addresource(t.ResourceModel))
                        {
                            dbdata.Addteach_object_property(GeneratePID(t));
                        }
                    }

                }
            }

            return dbdata; 
        }

        private void FileExist(ResourceModel resourceModel)
        {
            // A null resource is skipped; otherwise a missing file aborts the export with an
            // exception naming the full path.
            if (resourceModel == null) return;
            string resfile = resourceModel.GetFullFileName();
            if (!File.Exists(resfile)) throw new Exception(string.Format("文件:{0}不存在!",resfile));
        }

        private T GeneratePID<T>(T dp) where T : DependencyProperty
        {
            // A key is generated only when PID is empty, so objects that already have one keep it
            // across exports; the same instance is returned for inline use.
            if (string.IsNullOrEmpty(dp.PID))
                dp.PID = MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
            return dp;
        }

        #endregion

        #region 导入课件

        public override void ImportFromPath(PubRVariant rVariant)
        {

            string temppath = rVariant.BookModel.GetResurceCommidityIDDir();
            string projectPath = rVariant.TempUserPackingDatabaseDir;

            // The extracted package's version must equal the version of a freshly constructed
            // DbDatasSerializer; any difference throws before projectdb.xml is opened.
            XElement element = XElement.Load(projectPath + "\\projectdbVersion.xml");
            //获得ProjectVersion
            string projectversion = element.Value;

            DbDatasSerializer dbdataserverFromDb = new DbDatasSerializer();
            if (projectversion != dbdataserverFromDb.ProjectVersion)
            {
                throw new Exception("未知版本！");
            }

            projectPath = projectPath + "\\projectdb.xml";

            XmlSerializer ser = new XmlSerializer(typeof(DbDatasSerializer));
            try
            {
                DbDatasSerializer serDbDatas = new DbDatasSerializer();
                //创建文件对象
                FileStream ftStream = new FileStream(projectPath, FileMode.Open);

                //反序列化
                serDbDatas = ser.Deserialize(ftStream) as DbDatasSerializer;
                ftStream.Close();

                //将数据来暂时,存到DbDatasSerializer，帮助进行下一步操作。
                SaveDbData(serDbDatas, rVariant);

                // Only commidity and teach_project are filled in; after SaveDbData they carry the
                // receiving item's commidity and id.
                ProjectModel projectmodel = new ProjectModel();

                projectmodel.commidity = serDbDatas.commidity;
                projectmodel.Teach_project = serDbDatas.teach_project;
                ImportData(projectmodel);

            }
            catch (Exception ex)
            {
                DumpException(ex);
                throw ex;
            }

        }

        /// <summary>
        /// Rebinds the imported rows to the receiving BookModel, gives nodes, pages, fills,
        /// resources, properties and table_extension rows new ids, moves resource files out of the
        /// unpacked package, and saves the result.
        /// </summary>
        private void SaveDbData(DbDatasSerializer dbdata, PubRVariant rVariant)
        {
            MyApp.Facade.DaoLayer().CreateDataBaseTools();
            string resTableName = typeof(resource).Name;

            BookModel bmodel = rVariant.BookModel;
            string resourcePath = GlobalVariant.Instance.UserDir + "resource\\";
            // Only the platform_id (argument {1}) enters the directory name, e.g. platform_id "P1"
            // gives "ucl_P1\resource\".
            string commiditydir = string.Format(@"ucl_{1}\resource\", bmodel.commidity.id,
                                                    bmodel.commidity.platform_id);
            string respath = string.Format("{0}{1}", resourcePath, commiditydir);
            if (!System.IO.Directory.Exists(respath))
            {
                System.IO.Directory.CreateDirectory(respath);
            }
            // Every imported row ends up pointing at the receiving commidity and its id, not the
            // ones stored in the package.
            dbdata.commidity = bmodel.commidity;
            dbdata.teach_project.id = bmodel.commidity.id;
            var tableExtension = dbdata.table_extension;

            // The default page fill gets a new id and the project row is updated to match; if no
            // fill matches, the stored id is kept.
            var fileitems = dbdata.filllist.Where(item => item.id == dbdata.teach_project.def_page_fill_id);
            if (fileitems.Count() > 0)
            {
                var def_page_fill = fileitems.First();
                def_page_fill.id = GetGuidStr();
                dbdata.teach_project.def_page_fill_id = def_page_fill.id;
            }

            foreach (teach_flow_node item in dbdata.teach_flow_nodelist)
            {
                // The new node id is generated first, and pages are linked to it, while item.id
                // still holds the package id used to find its pages and objects; item.id is
                // replaced only at the end of the loop.
                string oldnodeid = GetGuidStr();
                item.project_id = bmodel.commidity.id;
                // ToArray takes a snapshot, because changing flow_node_id below would otherwise
                // drop pages from a lazily evaluated query.
                var teach_pages = dbdata.teach_pagelist.Where(page => page.flow_node_id == item.id).ToArray();
                for (int i = 0; i < teach_pages.Length; i++)
                {
                    var pageitem = teach_pages[i];
                    string oldpageid = GetGuidStr();
                    pageitem.flow_node_id = oldnodeid;
                    var fills = dbdata.filllist.Where(fillitem => fillitem.id == pageitem.back_fill_id);
                    if (fills.Count() > 0)
                    {
                        var pagefill = fills.First();
                        if (pagefill != null)
                        {
                            // The page's back fill and its resource get new ids, and the resource
                            // file is renamed to the new id with its old extension, e.g. "a.jpg"
                            // with new id "R9" becomes filename "R9.jpg" and path
                            // "ucl_P1\resource\R9.jpg".
                            pagefill.id = GetGuidStr();
                            pageitem.back_fill_id = pagefill.id;
                            var resources =
                                dbdata.resourcelist.Where(resourceitem => resourceitem.id == pagefill.resource_id);
                            if (resources.Count() > 0)
                            {
                                var resourceitem = resources.First();
                                string oldresid = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(resTableName);
                                resourceitem.id = oldresid;
                                resourceitem.commidity_id = dbdata.commidity.id;
                                resourceitem.commidity_platform_id = dbdata.commidity.platform_id;
                                resourceitem.user_platform_id = dbdata.commidity.user_platform_id;
                                pagefill.resource_id = oldresid;
                                string oldfilename = string.Format("{0}\\{1}", rVariant.TempUserPackingResourceDir,
                                                                   resourceitem.filename);
                                FileInfo fileinfo = new FileInfo(oldfilename);
                                string newfilename = string.Format("{0}{1}{2}{3}", resourcePath, commiditydir, oldresid,
                                                                   fileinfo.Extension);
                                // The file is moved only if the target path differs, the source
                                // resolves inside the package resource directory and the file
                                // exists; otherwise the pair is logged, but the row still gets the
                                // new name.
                                if (oldfilename != newfilename && IsInsideDirectory(rVariant.TempUserPackingResourceDir, oldfilename) && System.IO.File.Exists(oldfilename))
                                {
                                    System.IO.File.Move(oldfilename, newfilename);
                                }
                                else
                                {
                                    _logger.ErrorFormat("导入页的资源文件不存在:{0}-{1}", oldfilename, newfilename);
                                }
                                resourceitem.filename = string.Format("{0}{1}", oldresid, fileinfo.Extension);
                                resourceitem.path = string.Format("{0}{1}{2}", commiditydir, oldresid, fileinfo.Extension);
                            }
                        }
                    }


                    // The extension lookup matches on the package id, so it has to run before
                    // pageitem.id is overwritten.
                    UpdateTableExtension(tableExtension,typeof(teach_page).Name, pageitem.id, oldpageid, dbdata.teach_project.id);
                    pageitem.id = oldpageid;
                }
                // Object resources belong to this node when their chapter_id equals the node's
                // package id; each one, and every property that refers to it, gets a new id.
                var teachobjs = dbdata.resourcelist.Where(resourceitem => resourceitem.chapter_id == item.id).ToArray();
                for (int i = 0; i < teachobjs.Length; i++)
                {
                    var obj = teachobjs[i];
                    string oldresid = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(resTableName);

                    foreach (var property in
                        dbdata.teach_object_propertylist.Where(propertyitem => propertyitem.res_id == obj.id).ToArray())
                    {
                        property.res_id = oldresid;
                        property.id = GetGuidStr();
                    }
                    obj.commidity_id = dbdata.commidity.id;
                    obj.commidity_platform_id = dbdata.commidity.platform_id;
                    obj.user_platform_id = dbdata.commidity.user_platform_id;
                    obj.chapter_id = oldnodeid;
                    // As with pages, the extension entry is updated while obj.id still holds the
                    // package id.
                    UpdateTableExtension(tableExtension, typeof(resource).Name, obj.id, oldresid, dbdata.teach_project.id);
                    obj.id = oldresid;
                    string oldfilename = string.Format("{0}\\{1}", rVariant.TempUserPackingResourceDir, obj.filename);
                    FileInfo fileinfo = new FileInfo(oldfilename);
                    string newfilename = string.Format("{0}{1}{2}{3}", resourcePath, commiditydir, oldresid,
                                                       fileinfo.Extension);
                    if (oldfilename != newfilename && IsInsideDirectory(rVariant.TempUserPackingResourceDir, oldfilename) && System.IO.File.Exists(oldfilename))
                    {
                        System.IO.File.Move(oldfilename, newfilename);


                        //如果png存在，那么需要转换。
                        string pngold = System.IO.Path.ChangeExtension(oldfilename, ".png");
                        if (DorlaTo.Common.FileHelper.FileHelper.IsFileExist(pngold))
                        {
                            string pngnew = System.IO.Path.ChangeExtension(newfilename, ".png");
                            System.IO.File.Move(pngold, pngnew);
                        }
                    }
                    else
                    {
                        _logger.ErrorFormat("导入对象的资源文件不存在:{0}-{1}", oldfilename, newfilename);
                    }
                    obj.filename = string.Format("{0}{1}", oldresid, fileinfo.Extension);
                    obj.path = string.Format("{0}{1}{2}", commiditydir, oldresid, fileinfo.Extension);
                }

                // Extension entries for the node are switched while item.id is still the package
                // id; the new id is assigned after that.
                UpdateTableExtension(tableExtension, typeof(teach_flow_node).Name, item.id, oldnodeid, dbdata.teach_project.id);
                item.project_id = dbdata.teach_project.id;
                item.id = oldnodeid;

            }

            //修改扩展引用表ID
            foreach (table_extension tbe in tableExtension)
            {
                // Every table_extension row gets a fresh id, including rows that no update above
                // matched.
                tbe.id = GetGuidStr();
            }



            // The start time, end time and duration of the repository save are logged at debug
            // level.
            DateTime before = DateTime.Now;
            _logger.Debug(before);
            DbDatasSerializerRepository repository = new DbDatasSerializerRepository();
            repository.SaveProject(dbdata);

            _logger.Debug(DateTime.Now);
            _logger.Debug(DateTime.Now - before);
        }

        private void UpdateTableExtension(List<table_extension> extensions, string tableName, string oldValue, string newValue, string prjID)
        {
            // Only the first entry with this table name and old value is changed; with no match
            // the list stays as it is.
            var extension = extensions.FirstOrDefault(t=>t.tableName == tableName && t.tableValue == oldValue);
            if (extension != null)
            {
                extension.tableValue = newValue;
                // ext1 is set to the project id the entry now belongs to.
                extension.ext1 = prjID;
            }
        }

        private string GetGuidStr()
        {
            // Each call returns a new key from the database tools' GenerateEncKey.
            return MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // The trailing separator keeps sibling folders from matching by prefix: with base
            // "C:\pkg", the path "C:\pkg2\a.jpg" fails while "C:\pkg\a.jpg" passes; the comparison
            // ignores case and resolves ".." segments through GetFullPath.
            string basePath = Path.GetFullPath(baseDir + "\\");
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
        /// <summary>
        /// The shared logger used by the exception dump and by the import's missing-file and timing
        /// messages.
        /// </summary>
        private log4net.ILog _logger = log4net.LogManager.GetLogger("ProjectModelAction");
    }
}
