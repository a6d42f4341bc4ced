/*
 * Animation object. Clone builds a new object over the same control meta, resource, page and param
 * list, then lets CloneTo apply the new resource and fill ids.
 */
using System.Collections.Generic;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel.Object
{
    /// <summary>
    /// 动画对象（swf 动画和仿真实验）
    /// </summary>
    public class MovieObject : TeachObjectBase
    {
        private List<object> param;

        public MovieObject(TeachControlMeta teachControlMeta, ResourceBase res, PageModel page, List<object> param)
            : base(teachControlMeta, res, page)
        {
            this.param = param;
        }

        public override TeachObjectBase Clone(string newResourceId, string newFillResourceId)
        {
            // The same param reference is passed on, so the clone and the original share one list.
            var result = new MovieObject(this.TeachControlMetaValue, this.ResourceModel, this.PageModel, this.param);
            CloneTo(result, newResourceId, newFillResourceId);
            return result;
        }
    }
}
