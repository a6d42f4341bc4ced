/*
 * Removes teach objects from a page. Each object is first taken out of page.Objects, and then its
 * stored data is deleted through the action for its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.ResModel;
namespace DorlaTo.ModelService.TeachAction
{
    public class PageAction
    {
        public PageAction()
        {
        }
        public void RemoveObjectRange(PageModel page, params TeachObjectBase[] objs)
        {
            foreach (TeachObjectBase teachObj in objs)
            {
                page.Objects.Remove(teachObj);
                var res = MyApp.Facade.BusLayer();

                res.TeachBus.CreateObjectModelAction(teachObj.ObjTypeID).DeleteObject(teachObj);
            }
        }


        public void RemoveAllObjects(PageModel page)
        {
            // The objects are copied into an array first because RemoveObjectRange removes them
            // from page.Objects, which must not change while it is being enumerated.
            TeachObjectBase[] objs = new TeachObjectBase[page.Objects.Count()];
            int i = 0;
            foreach (TeachObjectBase teachObj in page.Objects)
            {
                objs[i++] = teachObj;
            }
            RemoveObjectRange(page, objs);
        }
    }
}
