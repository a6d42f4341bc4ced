/*
 * Hosts the learning-bag module under the name "moduleXuexidai". One FrmLearningBags form is
 * reused until it is disposed, and a fresh one is built on the next request.
 */
using DorlaTo.LearningBags.View;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.LearningBags.Module
{
    /// <summary>
    /// 学习袋模块，一次一个窗体
    /// </summary>
    public class LearningBagsModule : HostBase
    {
        private FrmLearningBags instance;

        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmLearningBags();
                instance.Disposed += new System.EventHandler(instance_Disposed);
            }
            return instance;
        }

        private void instance_Disposed(object sender, System.EventArgs e)
        {
            // Cleared so the next GetFormView creates a new form instead of returning a disposed
            // one.
            instance = null;
        }

        public override string Name
        {
            get { return "moduleXuexidai"; }
        }
    }
}
