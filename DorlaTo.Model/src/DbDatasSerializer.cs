using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorlaTo.Model.Database;
using System.Xml.Serialization;
using DorlaTo;
using DorlaTo.Model.ResModel;
using System.Reflection;
using DorlaTo.Common.Extension;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.Model
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    public class DbDatasSerializer
    {
        public DbDatasSerializer()
        {
            resourcelist = new List<DorlaTo.Model.Database.resource>();
            teach_object_propertylist = new List<DorlaTo.Model.Database.teach_object_property>();
            teach_pagelist = new List<DorlaTo.Model.Database.teach_page>();
            filllist = new List<DorlaTo.Model.Database.fill>();
            teach_flow_nodelist = new List<DorlaTo.Model.Database.teach_flow_node>();
            table_extension = new List<DorlaTo.Model.Database.table_extension>();
        }

        public commidity commidity;
        public teach_project teach_project;
        public string ProjectVersion = "1.0";
        public List<DorlaTo.Model.Database.resource> resourcelist { get; set; }
        public List<DorlaTo.Model.Database.teach_object_property> teach_object_propertylist { get; set; }
        public List<DorlaTo.Model.Database.teach_page> teach_pagelist { get; set; }
        public List<DorlaTo.Model.Database.fill> filllist { get; set; }
        public List<DorlaTo.Model.Database.teach_flow_node> teach_flow_nodelist { get; set; }
        public List<DorlaTo.Model.Database.table_extension> table_extension { get; set; }

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<DorlaTo.Model.TeachModel.ProjectModel, IEnumerable<DorlaTo.Model.Database.teach_flow_node>> GetFlowNodeCallback;

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<DorlaTo.Model.TeachModel.NodeModel, IEnumerable<DorlaTo.Model.Database.teach_page>> GetPagesCallback;

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<DorlaTo.Model.TeachModel.PageModel, IEnumerable<DorlaTo.Model.Database.resource>> GetResourcesCallback;

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<DorlaTo.Model.Database.resource, DorlaTo.Model.Database.teach_object_property> GetObjectCallback;

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<string, fill> GetFillCallback;

        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        public Func<string, DorlaTo.Model.Database.resource> GetResourceCallback;


        public Boolean Addresource(ResourceModel entity)
        {
            if (entity == null) { return false; };
            if (resourcelist.Where(item => item.id == entity.res.id).Count() == 0)
            {
                resourcelist.Add(entity.res);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Addteach_object_property(DorlaTo.Model.TeachModel.TeachObjectBase entity)
        {
            if (entity == null) { return; };
            if (teach_object_propertylist.Where(item => item.id == entity.ObjProptrey.id).Count() == 0)
            {
                teach_object_propertylist.Add(entity.ObjProptrey);
                FillExtensionFields<DorlaTo.Model.TeachModel.TeachObjectBase>(entity, e => e.ResourceModel.res.GetType().Name, e => e.ResourceModel.res.id, e => e.PID, table_extension);
            }
        }

        public void Addteach_page(DorlaTo.Model.TeachModel.PageModel entity)
        {
            if (entity == null) { return; };
            if (teach_pagelist.Where(item => item.id == entity.Teach_page.id).Count() == 0)
            {
                teach_pagelist.Add(entity.Teach_page);
                FillExtensionFields<PageModel>(entity, e => e.Teach_page.GetType().Name, e => e.Teach_page.id, e => e.PID, table_extension);
            }
        }

        public void Addfill(DorlaTo.Model.TeachModel.FillModel entity)
        {
            if (entity == null) { return; };
            if (filllist.Where(item => item.id == entity.Fill.id).Count() == 0)
            {
                filllist.Add(entity.Fill);
                FillExtensionFields<FillModel>(entity, e => e.Fill.GetType().Name, e => e.Fill.id, e => e.PID, table_extension);
            }
        }

        public void Addteach_flow_node(DorlaTo.Model.TeachModel.NodeModel entity)
        {
            if (entity == null) { return; };
            if (teach_flow_nodelist.Where(item => item.id == entity.Teach_flow_node.id).Count() == 0)
            {
                teach_flow_nodelist.Add(entity.Teach_flow_node);
                FillExtensionFields<NodeModel>(entity, e => e.Teach_flow_node.GetType().Name, e => e.Teach_flow_node.id, e => e.PID, table_extension);
            }
        }


        private void FillExtesionTable<Tobj>(IEnumerable<Tobj> lstEntity, Func<Tobj, string> getTableName, Func<Tobj, string> getTableID, Func<Tobj, string> getFieldID, List<DorlaTo.Model.Database.table_extension> extFields)
        {
            foreach (Tobj entity in lstEntity)
            {
                FillExtensionFields<Tobj>(entity, getTableName, getTableID, getFieldID, extFields);
            }
        }

        private void FillExtensionFields<Tobj>(Tobj instance, Func<Tobj, string> getTableName, Func<Tobj, string> getTableID, Func<Tobj, string> getFieldID, List<DorlaTo.Model.Database.table_extension> extFields)
        {
            if (instance == null)
            {
                throw new NullReferenceException("");
            }
            string strFull = ObjectPropertyToString(instance);

            if (strFull.Length == 0)
            {
                return;
            }

            DorlaTo.Model.Database.table_extension tableExt = new DorlaTo.Model.Database.table_extension();
            tableExt.id = getFieldID(instance);
            tableExt.tableName = getTableName(instance);
            tableExt.tableValue = getTableID(instance);
            tableExt.ext0 = strFull;
            tableExt.ext1 = teach_project.id;
            extFields.Add(tableExt);
        }

        public DorlaTo.Model.Database.table_extension FindTableExtension(Func<DorlaTo.Model.Database.table_extension, bool> predicate)
        {
            DorlaTo.Model.Database.table_extension ext = table_extension.FirstOrDefault(predicate);
            if (ext == null)
            {
                ext = new DorlaTo.Model.Database.table_extension { };
            }
            return ext;
        }

        //根据属性文本赋值到实例上
        public void ObjectPropertyFromString(object instance, string propText)
        {
            if (string.IsNullOrEmpty(propText))
            {
                return;
            }
            Dictionary<string, string> dicProps = new Dictionary<string, string>();
            using (System.IO.StringReader sReader = new System.IO.StringReader(propText))
            {
                string propLine = "";
                do
                {
                    propLine = sReader.ReadLine();
                    if (string.IsNullOrEmpty(propLine))
                    {
                        break;
                    }
                    int spitIndex = propLine.IndexOf(':');
                    dicProps.Add(propLine.Substring(0, spitIndex), propLine.Substring(spitIndex + 1));
                } while (propLine.Length > 0);
            }

            foreach (var property in instance.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Cast<PropertyInfo>()
                .Where(property => Attribute.IsDefined(property, typeof(FieldExtensionAttribute))))
            {
                if (dicProps.ContainsKey(property.Name))
                {
                    property.SetValueFromString(instance, dicProps[property.Name]);
                }
            }
        }

        //获取对象的属性文本
        private string ObjectPropertyToString(object instance)
        {
            var strPropValues = new StringBuilder();
            foreach (var property in instance.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Cast<PropertyInfo>()
                .Where(property => Attribute.IsDefined(property, typeof(FieldExtensionAttribute))))
            {
                strPropValues.AppendFormat("{0}:{1}", property.Name, property.GetValueToString(instance));
                strPropValues.AppendLine("");
            }
            return strPropValues.ToString();
        }
    }
}
