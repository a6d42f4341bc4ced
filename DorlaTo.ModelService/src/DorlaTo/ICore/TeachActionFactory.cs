/*
 * Builds the shared context that the DAO actions use while reading or writing one project. It
 * holds the data set and a ResourceAction that points back to this factory. Any lookup callback
 * the caller left null is filled with a query over the data set's own lists, while callbacks
 * already set are kept.
 */
using System.Linq;
using DorlaTo.Common.Extension;
using DorlaTo.Model;
using DorlaTo.Model.TeachModel;
using DorlaTo.ModelService.ResAction;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;

namespace DorlaTo.ICore
{
    /// <summary>
    /// 教学工程读写的上下文：正在读写的数据集、资源的读取和扩展行PID的生成，交给各DaoAction共用
    /// </summary>
    public class TeachActionFactory
    {
        public TeachActionFactory(DbDatasSerializer dbData)
        {
            DbData = dbData;
            // The action is given this factory so it reaches the same DbData and PID generation.
            GetResourceDao = new ResourceAction { Factory = this };
            // 没有给出读取方法时从数据集自己的各表读：结点按工程、页按结点、对象的资源按结点和页码（不含填充的资源）
            if (dbData.GetFlowNodeCallback == null)
            {
                dbData.GetFlowNodeCallback = project => dbData.teach_flow_nodelist.Where(n => n.project_id == project.Teach_project.id).OrderBy(n => n.node_index);
            }
            if (dbData.GetPagesCallback == null)
            {
                dbData.GetPagesCallback = node => dbData.teach_pagelist.Where(p => p.flow_node_id == node.NodeId).OrderBy(p => p.page_index);
            }
            if (dbData.GetResourcesCallback == null)
            {
                // Example: a page on node N with PageNumber 3 gets the resources with chapter_id N
                // and index_id 3, minus any whose id appears as the resource_id of a fill row.
                dbData.GetResourcesCallback = page => dbData.resourcelist.Where(r => r.chapter_id == page.NodeModelValue.NodeId && r.index_id == page.PageNumber
                    && !dbData.filllist.Any(f => f.resource_id == r.id));
            }
            if (dbData.GetObjectCallback == null)
            {
                // Matches each resource to its property row named TeachObjectBase.TabIndexName.
                // FirstOrDefault gives null when there is none, and the id lookups below return
                // null the same way.
                dbData.GetObjectCallback = res => dbData.teach_object_propertylist.FirstOrDefault(o => o.res_id == res.id && o.name == TeachObjectBase.TabIndexName);
            }
            if (dbData.GetFillCallback == null)
            {
                dbData.GetFillCallback = id => dbData.filllist.FirstOrDefault(f => f.id == id);
            }
            if (dbData.GetResourceCallback == null)
            {
                dbData.GetResourceCallback = id => dbData.resourcelist.FirstOrDefault(r => r.id == id);
            }
        }

        /// <summary>
        /// 读写中的工程数据
        /// </summary>
        public DbDatasSerializer DbData { get; private set; }

        /// <summary>
        /// 从DbData读资源的动作
        /// </summary>
        public ResourceAction GetResourceDao { get; private set; }

        /// <summary>
        /// 还没有PID的模型取一个新的
        /// </summary>
        public T GeneratePID<T>(T dp) where T : DependencyProperty
        {
            // Only an empty PID gets a key, so a second call keeps the first key; the same object
            // is returned so calls can be chained.
            if (string.IsNullOrEmpty(dp.PID))
            {
                dp.PID = MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
            }
            return dp;
        }
    }
}
