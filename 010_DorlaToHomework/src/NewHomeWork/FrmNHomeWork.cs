using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.Homework.NewHomeWork
{
    /// <summary>
    /// 作业主窗体：学生作业、错题本、习题集三个模块共用，按HwModel显示
    /// </summary>
    public class FrmNHomeWork : FrmViewBase
    {
        private EnumHomeWork _hwModel;

        /// <summary>
        /// 作业模式，标题随之改变
        /// </summary>
        public EnumHomeWork HwModel
        {
            get { return _hwModel; }
            set
            {
                _hwModel = value;
                lblTitle.Text = GetTitle(value);
            }
        }

        private static string GetTitle(EnumHomeWork model)
        {
            switch (model)
            {
                case EnumHomeWork.errorXt:
                    return "错题本";
                case EnumHomeWork.Xt:
                    return "习题集";
                default:
                    return "学生作业";
            }
        }
    }
}
