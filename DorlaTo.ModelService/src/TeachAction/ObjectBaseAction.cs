/*
 * Base class for the type-specific object actions. Save and Load do nothing unless a subclass
 * overrides them. DeleteObject removes the object's resource and its tab-index property row.
 * CloneObject copies an object onto a page under two newly generated resource ids.
 */
using DorlaTo.Model.TeachModel;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.ResModel;
using DorlaTo.ICore;

namespace DorlaTo.ModelService.TeachAction
{
    public abstract class ObjectBaseAction : IObjectBaseAction
    {
      #region IObjectBaseAction Members

      public ObjectBaseAction()
      {
      }

        public TeachObjectBase ObjectBase { get; set; }


        public virtual void Save(TeachObjectBase obj)
        {
        }

        public virtual void Load(TeachObjectBase obj)
        {

        }

        public virtual void DeleteObject(TeachObjectBase obj)
        {
            new ResAction.ResourceAction().DeleteResource(obj.ResourceModel);
            MyApp.Facade.DaoLayer().CreateTeachObjectDao().DeleteObject(obj.ResourceModel.res.id, TeachObjectBase.TabIndexName);
           
        }

        public virtual TeachObjectBase CloneObject(TeachObjectBase obj, PageModel pageModel)
        {
            // Two separate ids are drawn so the clone does not share keys with its source object.
            string firstId = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(typeof(resource).Name);
            string secondId = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(typeof(resource).Name);
            TeachObjectBase clonedObj = obj.Clone(firstId, secondId);
            clonedObj.PageModel = pageModel;
            return clonedObj;
        }
        #endregion
    }
}
