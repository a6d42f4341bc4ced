/*
 * Flow-node row of a teaching project, ordered within its project by node_index. Copy overwrites
 * this instance's properties from another node through EmitMapper.
 */
using EmitMapper;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 教学工程的流程结点表
    /// </summary>
    public class teach_flow_node : IEntity
    {
        /// <summary>
        /// 复制一个teach_flow_node对象的值到本对象
        /// </summary>
        public void Copy(teach_flow_node other)
        {
            // Maps into the existing object rather than creating a new one, so references held
            // elsewhere see the new values.
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<teach_flow_node, teach_flow_node>();
            maper.Map(other, this);
        }

        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 结点在工程中的序号
        /// </summary>
        public long node_index { get; set; }
        /// <summary>
        /// 所属工程(teach_project.id)
        /// </summary>
        public string project_id { get; set; }
    }
}
