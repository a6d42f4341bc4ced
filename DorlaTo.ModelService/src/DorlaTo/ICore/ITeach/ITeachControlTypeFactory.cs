/*
 * Creates, for a control ID, a new teaching-object model (from a resource, its page and extra
 * arguments) or a model action, and finds the control type for a name.
 */
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件类型管理器
    /// </summary>
    public interface ITeachControlTypeFactory
    {
        TeachObjectBase ModelInstanceNew(string controlID, ResourceBase res, PageModel page, params object[] paramters);

        IObjectBaseAction ModelActionInstanceNew(string controlID);

        ITeachControlType ExtName2ITeachControlType(string name);
    }
}
