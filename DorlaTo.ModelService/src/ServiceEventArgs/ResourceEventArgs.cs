using System;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Model.ResModel;

namespace DorlaTo.ModelService.ServiceEventArgs
{
    /// <summary>
    /// 资源事件参数类
    /// </summary>
    public class ResourceEventArgs : EventArgs
    {
        #region 构造函数

        /// <summary>
        /// 资源事件参数类构造函数
        /// </summary>
        public ResourceEventArgs()
        { 

        }

        #endregion

        #region 属性
        /// <summary>
        /// 资源ValueObject
        /// </summary>
        public ResourceVo ResVo
        {
            // All three properties start null until the raiser fills them. Type tells whether a
            // resource was created or updated.
            set;get;
                        
        }

        /// <summary>
        /// 用户的交互方式
        /// </summary>
        /// <remarks>创建资源或更新资源</remarks>
        public string Type { set; get; }


        /// <summary>
        /// 用户要选择什么类型的资源文件的函数
        /// </summary>
        public string Guid { set; get; }
        #endregion
    }
}
