/*
 * Gives the homework view a form base bound to HomeWorkViewModel; only the parameterless
 * constructor hides the inherited title label.
 */
using DorlaTo.Platform.Core.MVVM;
using System.Windows.Forms;

namespace DorlaTo.Homework.NewHomeWork
{
    /// <summary>
    /// 作业设计器窗体类
    /// </summary>
    public class HomeWorkDesign : FrmViewBase<HomeWorkViewModel>
    {

        public HomeWorkDesign()
        {
            lblTitle.Visible = false;
        }

        public HomeWorkDesign(HomeWorkViewModel viewModel)
            :base(viewModel)
        {
        }
    }
}
