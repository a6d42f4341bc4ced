using System;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件的属性窗口
    /// </summary>
    public interface ITeachToolWindow : IDisposable
    {
        void Close();
    }

    /// <summary>
    /// 教学控件的预览工具窗口
    /// </summary>
    public interface ITeachPreviewToolWindow : IDisposable
    {
    }

    /// <summary>
    /// 教学控件的上下文窗口
    /// </summary>
    public interface ITeachContextWindow : IDisposable
    {
    }
}
