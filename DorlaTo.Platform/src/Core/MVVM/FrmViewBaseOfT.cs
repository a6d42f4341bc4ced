/*
 * Generic view form that stores a view model passed at construction; the parameterless constructor
 * leaves ViewModel null, and only a constructor can set it.
 */
namespace DorlaTo.Platform.Core.MVVM
{
    /// <summary>
    /// 带视图模型的视图基类
    /// </summary>
    public class FrmViewBase<TViewModel> : FrmViewBase where TViewModel : class
    {
        public FrmViewBase()
        {
        }

        public FrmViewBase(TViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        /// <summary>
        /// 视图模型；基类构造期间（早于子类构造）仍为null
        /// </summary>
        public TViewModel ViewModel { get; private set; }
    }
}
