/*
 * Object action for shapes; CreateObject stores a command id as the shape's InitID.
 */
using System;
using DorlaTo.Model.TeachModel;
using TeachModels = DorlaTo.Model.TeachModel.Object;

namespace DorlaTo.ModelService.TeachAction.ObjectAction
{
  public class ShapeObjectAction : ObjectBaseAction
  {
    public ShapeObjectAction()
            : base()
    {
    }

    #region 方法
    /// <summary>
    /// teachobj must be a ShapeObject; for any other type the as-cast yields null and the
    /// assignment throws.
    /// </summary>
    public void CreateObject(TeachObjectBase teachobj,uint cmdid)
    {
      (teachobj as TeachModels.ShapeObject).InitID = cmdid;
    }
    #endregion
  }
}
