/*
 * Links a view to its teach control by storing it in the view's Tag, replacing any earlier Tag;
 * readers of Tag cast it back to ITeachControl.
 */
using System.Windows.Forms;
using DorlaTo.ICore.ITeach;

namespace DorlaTo.Platform.Extensions
{
    /// <summary>
    /// 教学控件界面扩展
    /// </summary>
    public static class TeachControlExtension
    {
        /// <summary>
        /// 界面控件记下它所属的教学控件（Tag）
        /// </summary>
        public static void SetTeachControl(this Control view, ITeachControl teachControl)
        {
            view.Tag = teachControl;
        }
    }
}
