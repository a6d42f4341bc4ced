/*
 * Provides the class space window as the module named "moduleClassSpace" and keeps at most one
 * FrmClassSpace alive. GetFormView reuses the cached form and builds a new one only after the old
 * one is disposed.
 */
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.PersonalCenter.View;

namespace DorlaTo.PersonalCenter.Module
{
    /// <summary>
    /// 班级空间模块，一次一个窗体
    /// </summary>
    public class ClassSpaceModule : HostBase
    {
        private FrmClassSpace instance;

        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmClassSpace();
                instance.Disposed += new System.EventHandler(instance_Disposed);
            }
            return instance;
        }

        private void instance_Disposed(object sender, System.EventArgs e)
        {
            // Clearing the cache lets the next GetFormView create a fresh form.
            instance = null;
        }

        public override string Name
        {
            get { return "moduleClassSpace"; }
        }
    }
}
