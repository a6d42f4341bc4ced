/*
 * Describes one kind of teaching control: its metadata, a check on which material it can show,
 * delegates that build the control, its model and the model's data action, and its tool, preview
 * and context windows.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件类型（MEF导出，元数据为IControlTypeID）：创建控件、模型和模型动作
    /// </summary>
    public interface ITeachControlType
    {
        TeachControlMeta TeachControlMetaValue { get; set; }

        bool CanShow(string material);

        Func<List<object>, ITeachControl> ControlNewMethod { get; }

        Func<ResourceBase, PageModel, List<object>, TeachObjectBase> ModelNewMethod { get; }

        Func<IObjectBaseAction> ModelActionNewMehtod { get; }

        ITeachToolWindow ToolWindow { get; }

        ITeachPreviewToolWindow PreviewToolWindow { get; }

        ITeachContextWindow ContextWindow { get; }

        void LoadTeachControlMetaData();

        void UnloadTeachControlMetaData();
    }
}
