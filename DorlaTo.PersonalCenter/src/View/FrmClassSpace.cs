/*
 * A host form whose whole client area is a UCClassRoom; parameters given to the window are passed
 * to that control unchanged.
 */
using System.Windows.Forms;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.PersonalCenter.View
{
    /// <summary>
    /// 班级空间窗体：承载UCClassRoom，打开模块时的参数（createclass、joinclass）交给它
    /// </summary>
    public class FrmClassSpace : FrmViewBase
    {
        public FrmClassSpace()
        {
            // Created in the constructor, so ClassRoom is never null when SetParams runs.
            ClassRoom = new UCClassRoom { Dock = DockStyle.Fill };
            Controls.Add(ClassRoom);
            ClassRoom.BringToFront();
        }

        /// <summary>
        /// 班级空间控件
        /// </summary>
        public UCClassRoom ClassRoom { get; private set; }

        public override void SetParams(object param)
        {
            ClassRoom.SetParams(param);
        }
    }
}
