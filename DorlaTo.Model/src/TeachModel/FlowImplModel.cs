/*
 * Holds a project's ordered node list and exposes it through a thumbnail view that works on the
 * same List. Changes made through either are seen by both. Adding, inserting or setting through
 * the view stamps the owning ProjectModel on the node; changing NodeList directly does not.
 * ProjectModel should therefore be set before nodes go in through the view, otherwise they receive
 * null.
 */
using System.Collections.Generic;

namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 工程的结点列表（按顺序）
    /// </summary>
    public class FlowImplModel
    {
        public FlowImplModel()
        {
            NodeList = new List<NodeModel>();
            // The view keeps a back-reference to this object, not a copy of the list.
            ThumbsModelList = new NodeThumbsModelList(this);
        }

        /// <summary>
        /// 所属工程，加入的结点以它为 ProjectModelValue
        /// </summary>
        public ProjectModel ProjectModel { get; set; }

        /// <summary>
        /// The setter is private but the list is mutable; adding here directly skips the
        /// ProjectModelValue stamp.
        /// </summary>
        public List<NodeModel> NodeList { get; private set; }

        /// <summary>
        /// 同一结点列表的缩略图视图
        /// </summary>
        public IThumbsModelList ThumbsModelList { get; private set; }

        public int Count
        {
            get { return NodeList.Count; }
        }

        /// <summary>
        /// 结点列表的缩略图视图；加入的结点属于本工程。不是 NodeModel 的项抛出 InvalidCastException
        /// </summary>
        private class NodeThumbsModelList : IThumbsModelList
        {
            private readonly FlowImplModel flow;

            public NodeThumbsModelList(FlowImplModel flow)
            {
                this.flow = flow;
            }

            public void AddRange(params IThumbsModel[] models)
            {
                foreach (var m in models)
                {
                    // A non-NodeModel item throws InvalidCastException. Items earlier in the array
                    // stay added, so a failing call can leave a partial add.
                    var node = (NodeModel)m;
                    node.ProjectModelValue = flow.ProjectModel;
                    flow.NodeList.Add(node);
                }
            }

            public bool Remove(IThumbsModel item)
            {
                // Removal does not clear ProjectModelValue; the removed node's Index then falls
                // back to its stored node_index because IndexOf returns -1.
                return flow.NodeList.Remove((NodeModel)item);
            }

            public IThumbsModel this[int index]
            {
                get { return flow.NodeList[index]; }
                set
                {
                    var node = (NodeModel)value;
                    node.ProjectModelValue = flow.ProjectModel;
                    // The replaced node keeps whatever ProjectModelValue it had.
                    flow.NodeList[index] = node;
                }
            }

            public void Insert(int index, IThumbsModel item)
            {
                var node = (NodeModel)item;
                node.ProjectModelValue = flow.ProjectModel;
                // index must be 0 to Count, or List.Insert throws ArgumentOutOfRangeException.
                flow.NodeList.Insert(index, node);
            }

            public int Count
            {
                get { return flow.NodeList.Count; }
            }
        }
    }
}
