/*
 * Stores and rebuilds the flow nodes of a project. Save stamps each node row with its project id
 * and position, then passes what Factory.GeneratePID returns to Factory.DbData. Load turns every
 * stored row back into a NodeModel and restores its PID and extra properties from the matching
 * table-extension row. DeleByProject removes every node row of one project.
 */
using System;
using System.Linq;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model.Database;
using DorlaTo.Common;
using DorlaTo.Common.Extension;
using DorlaTo.ICore.Dao;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ICore;
using WeifenLuo.WinFormsUI.Controls.ProgressBar;
namespace DorlaTo.ModelService.TeachAction.DaoAction
{
    public class FlowNodeDao
    {
        #region  TeachActionFactory
        public TeachActionFactory Factory { get; set; }
        #endregion

        public void Save(NodeModel node, IProgress progress)
        {
          // node_index keeps the node's order, so a node at Index 2 is stored with node_index 2.
          node.Teach_flow_node.project_id = node.ProjectModelValue.Teach_project.id;
          node.Teach_flow_node.node_index = node.Index;

          Factory.DbData.Addteach_flow_node(Factory.GeneratePID<NodeModel>(node));
        }

        public NodeModel[] Load(ProjectModel projectModel)
        {
            var nodeDaolist = Factory.DbData.GetFlowNodeCallback(projectModel);

            NodeModel[] nodeModels = new NodeModel[nodeDaolist.Count()];
            int i = 0;
            foreach (var nodeDao in nodeDaolist)
            {
                NodeModel nodeModel = new NodeModel();

                nodeModel.Teach_flow_node = nodeDao;
                nodeModel.ProjectModelValue = projectModel;

                // The extension row is matched by the record's type name and id. Its id becomes
                // the model's PID, and its ext0 text supplies the remaining property values.
                var extensions = Factory.DbData.FindTableExtension(t => { return t.tableName == nodeDao.GetType().Name && t.tableValue == nodeDao.id; });

                (nodeModel as DependencyProperty).PID =extensions.id;
                nodeModels[i++] = nodeModel;
                Factory.DbData.ObjectPropertyFromString(nodeModel, extensions.ext0);



            }

            return nodeModels;
        }

        public void DeleByProject(string projectId)
        {
            var res = MyApp.Facade.DaoLayer();
            var nodedao= res.CreateTeachFlownodeDao();
            foreach (var node in nodedao.GetFlownodesByCriteria(n=>n.project_id==projectId))
            {
                nodedao.DeleteFlownode(node);
            }
        }
    }
}
