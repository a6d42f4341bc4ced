using System;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件窗口显示、隐藏时的全局回调，由教学界面设置
    /// </summary>
    public static class TeachControlDelegate
    {
        /// <summary>
        /// 上下文窗口显示或隐藏
        /// </summary>
        public static Action<ITeachControl, ITeachContextWindow, WindowActionType> ContextActionInvoke;

        /// <summary>
        /// 预览工具窗口显示或隐藏
        /// </summary>
        public static Action<ITeachControl, ITeachPreviewToolWindow, WindowActionType> WindowActionInvoke;
    }
}
