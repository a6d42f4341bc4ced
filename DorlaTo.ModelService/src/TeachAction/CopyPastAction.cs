/*
 * Holds a set of copied teach objects and makes fresh clones of them on request. Copy stores the
 * collection reference itself. Each Past call asks the action for each object's type, found by
 * ObjTypeID through the bus, to clone every stored object, so pasting twice gives two independent
 * sets.
 */
using DorlaTo.Model.ResModel;
using DorlaTo.Common;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;
using log4net;
using DorlaTo.Model.TeachModel.Object;

namespace DorlaTo.ModelService.TeachAction
{
    public class CopyPastAction
    {
        private ObjCollection copiedObjs;

        public ObjCollection CopiedObjs
        {
            get { return copiedObjs; }
            set { copiedObjs = value; }
        }


        public void Copy(ObjCollection objs)
        {
            copiedObjs = objs;

        }

        public ObjCollection Past()
        {
            ObjCollection list = new ObjCollection();

            // Copy must have run first, because with copiedObjs null this loop throws. Each clone
            // is placed on the same page as its source object.
            foreach (TeachObjectBase obj in copiedObjs)
            {
                var res = MyApp.ServiceLocator.GetInstance<DorlaTo.ICore.Bus.IBusFacade>("bus");
                var clonedObj = res.TeachBus.CreateObjectModelAction(obj.ObjTypeID).CloneObject(obj, obj.PageModel);
                list.Add(clonedObj);

            }


            return list;
        }
    }
}
