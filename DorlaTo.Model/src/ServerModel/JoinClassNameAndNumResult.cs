using System.Collections.Generic;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// cl_getJoinClassNameAndNum的应答：用户加入（或创建）的班级
    /// </summary>
    public class JoinClassNameAndNumResult
    {
        public List<JoinClassNameAndNum> result { get; set; }
    }

    /// <summary>
    /// 用户加入的一个班级
    /// </summary>
    public class JoinClassNameAndNum
    {
        /// <summary>
        /// 班级名称
        /// </summary>
        public string class_name { get; set; }

        /// <summary>
        /// 班级号
        /// </summary>
        public string class_num { get; set; }

        /// <summary>
        /// 创建者的用户id
        /// </summary>
        public string s_creator_id { get; set; }
    }
}
