/*
 * Shape object that also carries the command id it was created by. Clone builds a new object over
 * the same meta, resource, page and param list, runs CloneTo with the new ids, then copies InitID.
 */
using System.Collections.Generic;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel.Object
{
    /// <summary>
    /// 图形对象，InitID 为创建该图形的命令ID
    /// </summary>
    public class ShapeObject : TeachObjectBase
    {
        private List<object> param;

        public ShapeObject(TeachControlMeta teachControlMeta, ResourceBase res, PageModel page, List<object> param)
            : base(teachControlMeta, res, page)
        {
            this.param = param;
        }

        public uint InitID { get; set; }

        public override TeachObjectBase Clone(string newResourceId, string newFillResourceId)
        {
            // The param list is shared by reference with the clone, not copied.
            var result = new ShapeObject(this.TeachControlMetaValue, this.ResourceModel, this.PageModel, this.param);
            CloneTo(result, newResourceId, newFillResourceId);
            // Copied explicitly after CloneTo, which only receives the base type.
            result.InitID = InitID;
            return result;
        }
    }
}
