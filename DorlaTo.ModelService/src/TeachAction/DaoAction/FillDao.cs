/*
 * Saves and restores a page fill record and the resource it may link to. Save writes the fill row
 * through the DAO layer. Load reads the row through Factory.DbData and, when resource_id is set,
 * also loads that resource. DeletById removes the linked resource before the fill row itself.
 * Factory must be assigned before Load is called.
 */
using System;
using DorlaTo.Model.TeachModel;
using DorlaTo.Model.ResModel;
using DorlaTo.ModelService.ResAction;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using Microsoft.Practices.Unity;
using DorlaTo.Common;
using DorlaTo.ICore;
using DorlaTo.ICore.Dao;
using System.Reflection;
using log4net;

namespace DorlaTo.ModelService.TeachAction.DaoAction
{
  public class FillDao
  {
    #region  TeachActionFactory
    public TeachActionFactory Factory { get; set; }
    #endregion
    #region 日志 
    private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion

    #region 方法
    /// <summary>
    /// 保存
    /// </summary>
    public void Save(FillModel f) 
    {
        //保存到数据库的
      var res = MyApp.Facade.DaoLayer();
      res.CreateFillDao().AddOrUpdateFill(f.Fill);
    }

    /// <summary>
    /// 装载
    /// </summary>
    public FillModel Load(string fillId)
    {
      FillModel fillModel = new FillModel();
     
      // A failure while loading discards the partial model: the method returns null and only logs
      // the message. When no row matches, it returns an empty FillModel instead.
      try
      {
        var db = Factory.DbData.GetFillCallback(fillId);
        if (db != null)
        {
          fillModel.Fill = db;
          if (!string.IsNullOrEmpty(db.resource_id))
          {
            fillModel.Resource = (ResourceModel)Factory.GetResourceDao.LoadResource(db.resource_id, "ucl");
          }
        }

      }
      catch (Exception ex)
      {
        fillModel = null;
        _logger.Info("装载页面填充失败!" + ex.Message);
      }

      return fillModel;
    }

    public void DeletById(string fillId) 
    {
      fill fill=null;
      IFillDao daoManager = MyApp.Facade.DaoLayer().CreateFillDao();
      daoManager.TryGetFill(tf => tf.id==fillId, out fill);
      // Nothing is deleted when no fill matches the id.
      if (null == fill)
      {
        return;
      }
      if (!string.IsNullOrEmpty(fill.resource_id)) 
      {
        resource res;
        MyApp.Facade.DaoLayer().CreateResourceDao().TryGetResource(r => r.id == fill.resource_id, out res);

        MyApp.Facade.DaoLayer().CreateResourceDao().DeleteResource(res); //删除资源
      }
      daoManager.DeleteFill(fill);//删除Object
      
      
    }
    #endregion
  }
}
