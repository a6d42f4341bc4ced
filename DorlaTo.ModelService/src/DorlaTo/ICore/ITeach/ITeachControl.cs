using System.Windows.Forms;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件
    /// </summary>
    public interface ITeachControl
    {
        /// <summary>
        /// 控件的类型
        /// </summary>
        ITeachControlType ControlType { get; }

        /// <summary>
        /// 显示用的界面控件
        /// </summary>
        Control View { get; }
    }
}
