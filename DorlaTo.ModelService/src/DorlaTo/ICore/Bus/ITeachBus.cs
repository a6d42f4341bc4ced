using System;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 教学业务接口
    /// </summary>
    public interface ITeachBus
    {
        /// <summary>
        /// 教案工程上下文
        /// </summary>
        ITeachContext TeachContext { get; set; }

        /// <summary>
        /// 按控件类型创建教学对象
        /// </summary>
        TeachObjectBase CreateObjectModel(string controlTypeID, ResourceBase res, PageModel page, params object[] paramters);

        /// <summary>
        /// 教学对象的动作（保存、读取、删除、复制）
        /// </summary>
        IObjectBaseAction CreateObjectModelAction(string controlID);

        /// <summary>
        /// 打开工程
        /// </summary>
        ProjectModel OpenProject(string prjId);

        /// <summary>
        /// 工程动作通知
        /// </summary>
        event Action<ProjectModel, ProjectActionType> ProjectAction;
    }
}
