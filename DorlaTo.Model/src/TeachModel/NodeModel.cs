/*
 * A flow node wrapping its teach_flow_node row and owning a page list. The page list's
 * back-reference to the node is set in the constructor. Index is taken from the node's live
 * position in its project's list, and the stored node_index is used only as a fallback.
 */
using DorlaTo.Common.Extension;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 教学工程中的流程结点：teach_flow_node 表行和结点下的页面
    /// </summary>
    public class NodeModel : DependencyProperty, IThumbsModel
    {
        public NodeModel()
        {
            Teach_flow_node = new teach_flow_node();
            PageImpl = new PageImplModel();
            // Set right after creation so the page list can reach its node from the start.
            PageImpl.NodeModel = this;
        }

        public teach_flow_node Teach_flow_node { get; set; }

        /// <summary>
        /// 所属工程
        /// </summary>
        public ProjectModel ProjectModelValue { get; set; }

        /// <summary>
        /// 结点下的页面
        /// </summary>
        public PageImplModel PageImpl { get; private set; }

        public string NodeId
        {
            get { return Teach_flow_node.id; }
        }

        public string NodeName
        {
            get { return Teach_flow_node.name; }
        }

        /// <summary>
        /// 结点在工程中的位置（从0开始）；不在工程的结点列表中时为保存的 node_index
        /// </summary>
        public int Index
        {
            get
            {
                if (ProjectModelValue != null && ProjectModelValue.FlowImpl != null)
                {
                    // The live list wins: a node at position 2 returns 2 even if node_index holds
                    // 5. If the node is missing, IndexOf gives -1 and the stored value is used.
                    int index = ProjectModelValue.FlowImpl.NodeList.IndexOf(this);
                    if (index >= 0)
                    {
                        return index;
                    }
                }
                return (int)Teach_flow_node.node_index;
            }
        }
    }
}
