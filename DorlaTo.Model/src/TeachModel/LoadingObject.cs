/*
 * Represents a loading-control teach object that keeps a caller-supplied parameter list and opts
 * out of scaling and dragging.
 */
using System.Collections.Generic;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel
{
    public class LoadingObject: TeachObjectBase
    {
        private List<object> param;

        public LoadingObject(
            TeachControlMeta teachControlMeta,
            ResourceBase res, PageModel page,
            List<object> param)
            : base(teachControlMeta, res, page)
        {
            this.param = param;
            UseScale = false;
            UseDrag = false;
        }

        public override TeachObjectBase Clone(string newResourceId, string newFillResourceId)
        {
            // The clone gets the same param list instance, not a copy, so later changes to that
            // list show in both objects.
            var result = new LoadingObject(this.TeachControlMetaValue, this.ResourceModel, this.PageModel, this.param);
            CloneTo(result, newResourceId, newFillResourceId);
            return result;
        }
    }
}
