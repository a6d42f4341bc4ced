/*
 * Creates, stores, loads and deletes resource records and their files for a book. CreateResourceVo
 * is the central path: it gets a new id, fills a ResourceVo from the source file name and the
 * optional ResourceParam, and copies the file into the book's user resource directory under that
 * id. It then inserts the record and raises AfterAddResourceHandler, and CreateResourceModel wraps
 * it to return a ResourceBase. Callers may set Progress to receive copy progress, and HotzoneType
 * and HotzoneGuid to send along with the event. The other methods forward to resource DAOs for
 * saving, finding, deleting and batch importing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using log4net;
using DorlaTo.Common.Controls;
using DorlaTo.Common.DBHelper;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.DataAccess;
using DorlaTo.DataAccess.AdoDotNet;
using DorlaTo.DataAccess.RawSql;
using DorlaTo.ICore;
using DorlaTo.ICore.Dao;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.ModelService.TeachAction.DaoAction;
using DorlaTo.BookPack;
using DorlaTo.BookPack.Service.CustmRead;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Util;

namespace DorlaTo.ModelService.ResAction
{
    /// <summary>
    /// 资源相关操作类
    /// </summary>
    public class ResourceAction
    {
        private static ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region save/load/find/clean

        /// <summary>
        /// 保存资源
        /// </summary>
        /// <param name="res"></param>
        public void SaveResource(DorlaTo.Model.Database.resource res)
        {
            MyApp.Facade.DaoLayer().CreateResourceDao().AddResource(res);
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="resId"></param>
        /// <param name="comiditySignString"></param>
        /// <returns></returns>
        public ResourceBase LoadResource(string resId, string comiditySignString)
        {
            // Factory must be assigned before this call; a missing record returns null instead of
            // a model.
            DorlaTo.Model.Database.resource res = Factory.DbData.GetResourceCallback(resId);
            if (null == res)
            {
                return null;
            }
            return ResourceModelFactory.CreateResourceModel(res, comiditySignString);
        }

        /// <summary>
        /// 查找资源
        /// </summary>
        /// <param name="comId"></param>
        /// <returns></returns>
        public IEnumerable<DorlaTo.Model.Database.resource> FindResources(string comId)
        {
            // Returns every resource whose commidity_id equals comId.
            return MyApp.Facade.DaoLayer().CreateResourceDao().GetResourcesByCriteria(r => r.commidity_id == comId);
        }

        /// <summary>
        /// 根据资源集合清除资源数据
        /// </summary>
        /// <param name="resources"></param>
        public void CleanResource(IList resources)
        {
            // The foreach casts each element to resource, so an element of another type throws
            // InvalidCastException and any deletions made before it remain.
            foreach (DorlaTo.Model.Database.resource res in resources)
            {
                MyApp.Facade.DaoLayer().CreateResourceDao().DeleteResource(res);
            }
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        /// <param name="comId"></param>
        public void CleanResource(string comId)
        {
            MyApp.Facade.DaoLayer().CreateResourceDao().DeletResourcesByCommityId(comId);
        }

        /// <summary>
        /// 教学动作工厂
        /// </summary>
        public TeachActionFactory Factory { get; set; }

        #endregion

        /// <summary>
        /// 资源创建事件
        /// </summary>
        public event EventHandler<ResourceEventArgs> AfterAddResourceHandler;
        /// <summary>
        /// 复制进度
        /// </summary>
        public Func<long, long, bool> Progress { get; set; }

        /// <summary>
        /// 热区类型
        /// </summary>
        public string HotzoneType { get; set; }
        /// <summary>
        /// 热区Guid
        /// </summary>
        public string HotzoneGuid { get; set; }

        /// <summary>
        /// 创建资源model
        /// 有使用控件中
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="resourceParam">创建资源需要的参数</param>
        /// <returns></returns>
        public ResourceBase CreateResourceModel(string fileName, ResourceParam resourceParam)
        {
            // Needs resourceParam and its BookModel to be non-null; the vo is inserted and the
            // event raised inside CreateResourceVo before it is turned into an entity and wrapped
            // in a model.
            return ResourceModelFactory.CreateResourceModel(CreateResourceVo(fileName, resourceParam).ToEntity(), resourceParam.BookModel.SignString);
        }

        /// <summary>
        /// 创建资源Vo
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="resourceParam">创建资源参数 允许为空</param>
        /// <returns>创建资源Vo</returns>
        public ResourceVo CreateResourceVo(string fileName, ResourceParam resourceParam)
        {
            // The placeholder name is used only when both inputs are missing; an empty name with a
            // non-null resourceParam takes the DefExtName branches below instead.
            if (string.IsNullOrEmpty(fileName) && resourceParam == null)
            {
                _logger.Info("CreateResourceVo: fileName is IsNullOrEmpty and resourceParam == null");
                fileName = "unknown.unknown";
            }
            // The id is both the record key and the stored file name, for example "<id>.mp4".
            string id = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(typeof(resource).Name);
            ResourceVo vo = new ResourceVo();
            vo.id = id;
            if (string.IsNullOrEmpty(fileName))
            {
                vo.title = resourceParam.DefExtName;
                vo.resType = resourceParam.DefExtName;
            }
            else
            {
                vo.title = Path.GetFileName(fileName);
                vo.description = Path.GetFileNameWithoutExtension(fileName);
                // Example: "D:\media\Lesson.MP4" gives title "Lesson.MP4", description "Lesson"
                // and resType "mp4"; a name without an extension gives an empty resType.
                vo.resType = Path.GetExtension(fileName).ToLower().Replace(".", string.Empty);
            }
            vo.resTypeName = vo.resType;
            vo.resFormat = "resource";
            vo.formatName = "resource";
            // Measured from the source path, before any copy.
            vo.size = FileHelper.GetFileSize(fileName);
            vo.createTime = DateTime.Now.ToString("s");
            vo.lastChangeTime = vo.createTime;
            vo.userPlatformId = GlobalVariant.Instance.User.id;
            vo.resContentTypeName = vo.resType;

            if (null != resourceParam)
            {
                vo.x = resourceParam.X;
                vo.y = resourceParam.Y;
                vo.width = resourceParam.Width;
                vo.height = resourceParam.Height;
                // IsHotzone 1 maps to true, and any other value maps to false.
                vo.isHotzone = resourceParam.IsHotzone == 1 ? true : false;//这里是这个资源是否是act类型的热区ppt
                vo.indexId = resourceParam.PageIndex;
                vo.chapterId = resourceParam.ChapterId;
                vo.chapterName = resourceParam.ChapterName;
                vo.resMediaType = resourceParam.MediaTypeId;
                vo.resMediaTypeName = resourceParam.MediaTypeName;
            }

            // Without a BookModel no file is copied and the commodity, path and filename fields
            // stay unset, but the record is still inserted below.
            if (null != resourceParam && null != resourceParam.BookModel)
            {
                BookModel bookModel = resourceParam.BookModel;
               
                string resDstFile;//目标
                if (string.IsNullOrEmpty(fileName))
                {
                    resDstFile = Path.Combine(bookModel.GetUserResourceDir(), id + "." + resourceParam.DefExtName);
                }
                else
                {
                    // Keeps the source extension's original case, so "Lesson.MP4" becomes
                    // "<id>.MP4" while resType is "mp4".
                    resDstFile = Path.Combine(bookModel.GetUserResourceDir(), id + Path.GetExtension(fileName));

                }
                // A missing source skips the copy, but the record still points at resDstFile.
                if (FileHelper.IsFileExist(fileName))
                {
                    // With a Progress callback the copy goes through FileCopy.CopyFile, which
                    // receives the callback; otherwise FileHelper.CopyFile copies without
                    // reporting.
                    if (Progress != null)
                    {
                        FileCopy.CopyFile(fileName, resDstFile, 102400, Progress);
                    }
                    else
                    {
                        FileHelper.CopyFile(fileName, resDstFile);
                    }
                }

                //重置相关的数据
                vo.commidityId = bookModel.commidity.id;
                vo.commidityPlatformId = bookModel.commidity.platform_id;
                // Removes the UserDir\resource\ prefix, so the stored path is relative to that
                // folder.
                vo.path = resDstFile.Replace(Path.Combine(bookModel.UserDir, "resource\\"), "");
                vo.filename = Path.GetFileName(resDstFile);
                vo.bookName = bookModel.title;
            }

            #region 默认设置为原始资源
            // The first entry returned by GetChild(179), if there is one, overrides the content
            // type name that was copied from resType above.
            List<sys_dic> listForOriginalResource = DorlaTo.Common.SysDicHelper.SysDicHelper.GetChild(179);
            if (listForOriginalResource != null && listForOriginalResource.Count != 0)
            {
                vo.resContentType = listForOriginalResource[0].id.ToString();
                vo.resContentTypeName = listForOriginalResource[0].dic_name;
            }
            #endregion

            //保存数据
            new DalResource().InsertResourceData(vo);

            // Raised after the insert, so handlers see a record that is already saved; Type and
            // Guid are null unless the caller set HotzoneType and HotzoneGuid.
            if (AfterAddResourceHandler != null)
            {
                ResourceEventArgs args = new ResourceEventArgs();
                args.ResVo = vo;
                args.Type = HotzoneType;
                args.Guid = HotzoneGuid;
                AfterAddResourceHandler(this, args);
            }
            return vo;
        }
        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="resModel"></param>
        public void DeleteResource(ResourceBase resModel)
        {
            // Deletes the record through the RawSql DAO, then deletes the file at GetFullFileName.
            DaoFactory.CreateResourceDao(RepositoryType.RawSql).DeleteResource(resModel.res);
            FileHelper.DeleteFile(resModel.GetFullFileName());
        }

        /// <summary>
        /// 导入资源
        /// </summary>
        /// <param name="bookModel"></param>
        /// <param name="tempUnpackRootDir"></param>
        /// <returns></returns>
        public IList<ResourceBase> ImportResourcePackFile(BookModel bookModel, string tempUnpackRootDir)
        {
            //读取资源
            
            IList<ResourceBase > resList = new ReadResourceCore().ReadResource(bookModel, tempUnpackRootDir);

            //保存到新教材
            DorlaTo.ICore.Dao.IResourceDao rDao = DaoFactory.CreateResourceDao(RepositoryType.RawSql);

            //保存数据

            IEnumerable<resource> resIe = resList.Select(item=>item.res);
            // All records go in a single AddResources call; the returned list holds the models
            // whose res entities were just saved.
            rDao.AddResources(resIe.ToList ());            

            return resList;
        }

        /// <summary>
        /// Times two ways of inserting 100 copies of resOrg with new ids: first one batch
        /// AddResources call, then one SQL string built from GetAddSql for each record and run with
        /// a single ExecuteNonQuery.
        /// </summary>
        private void Test_Db(DorlaTo.Model.Database.resource resOrg)
        {
            //1 生成id
            int tickCount0 = System.Environment.TickCount;
            int recordCount = 100;
            string[] ids = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPids(typeof(resource).Name, recordCount);

            DorlaTo.ICore.Dao.IResourceDao rDao = DaoFactory.CreateResourceDao(RepositoryType.RawSql);
            //2 创建链表
            resource[] resList = new resource[recordCount];
            for (int i = 0; i < recordCount; i++)
            {
                resource res = new resource();
                // Each copy takes resOrg's fields and then its own id, so no two keys are the
                // same.
                res.Copy(resOrg);
                res.id = ids[i];
                resList[i] = res;
            }
            
            //3 批量添加
            rDao.AddResources(resList);
            
            TimeStatistic.DumpTimeSpan(tickCount0, 1);


            int tickCount = System.Environment.TickCount;

            int recordCount2 = 100;
            string[] ids3 = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPids(typeof(resource).Name, recordCount2);

            DorlaTo.ICore.Dao.IResourceDao rDao2 = DaoFactory.CreateResourceDao(RepositoryType.RawSql);

            string sqlStr = string.Empty;
            ResourceAdoRepositoryHelper resHelper = new ResourceAdoRepositoryHelper();
            for (int i = 0; i < recordCount2; i++)
            {
                resource res = new resource();
                res.Copy(resOrg);
                res.id = ids3[i];
                // The statements are joined into one string, so all 100 inserts are sent as one
                // command.
                sqlStr += resHelper.GetAddSql(res);
            }

            // Measured from tickCount, so the later "Rawsql" figure includes the string-building
            // time.
            TimeStatistic.DumpTimeSpan(tickCount, 4,"Rawsql准备字符串耗时");


            SqliteDBHelper.GetInstance.ExecuteNonQuery(sqlStr);

            TimeStatistic.DumpTimeSpan(tickCount, 5, "Rawsql");
        }
    }
}
