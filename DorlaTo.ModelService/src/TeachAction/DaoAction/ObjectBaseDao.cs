/*
 * Saves, loads and deletes the teach objects placed on pages. Each object is stored as a resource
 * row plus a property row that holds its tab index. Save copies position, size, page, chapter and
 * project data into the resource row, makes sure the property row exists, runs the type-specific
 * Save, and adds the property row only after the resource write. Load rebuilds every object of a
 * page from its resource row, restores tab index, PID and extra properties, and then runs the
 * type-specific Load. Factory must be set before Save or Load is called.
 */
using System;
using System.Linq;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.Database;
using DorlaTo.Common.Extension;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.ResModel;
using DorlaTo.ICore.Dao;
using DorlaTo.Model;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ICore;
using DorlaTo.Model.TeachModel.Object;



using Newtonsoft.Json;

namespace DorlaTo.ModelService.TeachAction.DaoAction
{
    public class ObjectBaseDao
    {
      #region  TeachActionFactory
      public TeachActionFactory Factory { get; set; }
      #endregion

        //保存
        public void Save(TeachObjectBase obj)
        {
            SaveResource(obj);
            SaveExtProperty(obj);

            MyApp.Facade.BusLayer().TeachBus.CreateObjectModelAction(obj.ObjTypeID).Save(obj);

            // The property row is written only when Addresource returns true.
            if (Factory.DbData.Addresource(obj.ResourceModel))
            {
              Factory.DbData.Addteach_object_property(Factory.GeneratePID<TeachObjectBase>(obj));
            }

        }


        private void SaveResource(TeachObjectBase obj)
        {
            var resource = obj.ResourceModel.res;
            resource.commidity_id = obj.ProjectModelValue.Teach_project.id;
            resource.commidity_platform_id = obj.ProjectModelValue.commidity.platform_id;
            resource.book_name = obj.ProjectModelValue.commidity.com_name;
            resource.index_id = obj.PageIndex;
            resource.chapter_id = obj.PageModel.NodeModelValue.NodeId;
            resource.chapter_name = obj.PageModel.NodeModelValue.NodeName;
            resource.title = obj.Name;
            // The size is read from the resource file as it exists now, before the type-specific
            // Save runs.
            resource.size = FileHelper.GetFileSize(obj.ResourceModel.GetFullFileName());
            resource.x = obj.Location.X;
            resource.y = obj.Location.Y;
            resource.width = obj.Size.Width;
            resource.height = obj.Size.Height;
            resource.res_media_type = obj.TeachControlMetaValue.TypeID;
            resource.res_media_type_name = obj.TeachControlMetaValue.DisplayName;
        }

        private void SaveExtProperty(TeachObjectBase obj)
        {
            // The property row and its key are created only once; later saves reuse the same row
            // and only refresh its values.
            if(null==obj.ObjProptrey)
            {
              obj.ObjProptrey=new teach_object_property();
              obj.ObjProptrey.id=MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
            }
            obj.ObjProptrey.res_id = obj.ResourceModel.res.id;
            obj.ObjProptrey.name = TeachObjectBase.TabIndexName;
            // The tab index is stored as text, so 3 becomes "3"; Load turns it back into a number
            // with Convert.ToInt32.
            obj.ObjProptrey.the_value = obj.TabIndex.ToString();
        }

        //装载
        public TeachObjectBase[] Load(PageModel page)
        {
            var resourcesArr = Factory.DbData.GetResourcesCallback(page);

            TeachObjectBase[] ToPageTeachObjsArray = new TeachObjectBase[resourcesArr.Count()];

            ResourceAction action = new ResourceAction();
            var teachobjectdao = MyApp.Facade.DaoLayer().CreateTeachObjectDao();
            int i = 0;
            foreach (var resource in resourcesArr)
            {
                var resourceModel = (ResourceModel)Factory.GetResourceDao.LoadResource(resource.id, "ucl");//装载出表现层Object对象所需的ResourceModel               

                TeachObjectBase obj = MyApp.Facade.BusLayer().TeachBus.CreateObjectModel(resource.res_media_type, resourceModel, page);
                //装载出扩展属性
                teach_object_property objProp=Factory.DbData.GetObjectCallback(resource);


                // An object without a property row keeps its default tab index and PID.
                if (null != objProp)
                {
                  obj.TabIndex = Convert.ToInt32(objProp.the_value);
                  obj.ObjProptrey = objProp;

                  var extensions = Factory.DbData.FindTableExtension(t => { return t.tableName == resource.GetType().Name && t.tableValue == resource.id; });

                  (obj as DependencyProperty).PID = extensions.id;
                  Factory.DbData.ObjectPropertyFromString(obj, extensions.ext0);
                }



                // The page is assigned before the type-specific Load runs, so that action sees the
                // object already attached to its page.
                obj.PageModel = page;
                MyApp.Facade.BusLayer().TeachBus.CreateObjectModelAction(obj.ObjTypeID).Load(obj);
                ToPageTeachObjsArray[i++] = obj;

            }

            return ToPageTeachObjsArray;
        }

        public void DeletByNode(teach_flow_node node)
        {
            var res = MyApp.Facade.DaoLayer();
            var resdao = res.CreateResourceDao();
            var resources = resdao.GetResourcesByCriteria(r => r.chapter_id == node.id);
            var obdao = res.CreateTeachObjectDao();
            teach_object_property obj;
            foreach (var item in resources)
            {
              // The tab-index property row is removed before its resource row. Resources that have
              // no such row are still deleted.
              if (obdao.TryGetObject(o => o.res_id == item.id && o.name == TeachObjectBase.TabIndexName, out obj))
              {
                obdao.DeleteObject(obj);
              }
              resdao.DeleteResource(item);
            }
        }


    }
}
