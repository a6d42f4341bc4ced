/*
 * Subject-tool object whose InitID holds the tool's initial content. Clone builds a new object
 * over the same meta, resource, page and param list, runs CloneTo with the new ids, then copies
 * InitID.
 */
using System.Collections.Generic;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel.Object
{
    /// <summary>
    /// 学科工具对象，InitID 为工具的初始化内容（保存在资源文件中）
    /// </summary>
    public class SubjectToolObject : TeachObjectBase
    {
        private List<object> param;

        public SubjectToolObject(TeachControlMeta teachControlMeta, ResourceBase res, PageModel page, List<object> param)
            : base(teachControlMeta, res, page)
        {
            this.param = param;
        }

        public string InitID { get; set; }

        /// <summary>
        /// 新建的对象（尚未从资源文件装载过）
        /// </summary>
        public bool NewObj { get; set; } = true;

        public override TeachObjectBase Clone(string newResourceId, string newFillResourceId)
        {
            var result = new SubjectToolObject(this.TeachControlMetaValue, this.ResourceModel, this.PageModel, this.param);
            CloneTo(result, newResourceId, newFillResourceId);
            // Clone itself does not copy NewObj, so it sets only InitID here.
            result.InitID = InitID;
            return result;
        }
    }
}
